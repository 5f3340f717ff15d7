// Stand-in for Unity's UnityEngine.UI.RectMask2D (hands its rectangle, in canvas space, to the registered clippables): not the engine.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
        readonly List<IClippable> m_ClipTargets = new List<IClippable>();
        readonly Vector3[] m_Corners = new Vector3[4];
        Rect m_LastClipRect;
        bool m_ShouldRecalculateClipRects = true;

        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        public void AddClippable(IClippable clippable)
        {
            if (clippable == null || m_ClipTargets.Contains(clippable))
                return;
            m_ClipTargets.Add(clippable);
            m_ShouldRecalculateClipRects = true;
        }

        public void RemoveClippable(IClippable clippable)
        {
            if (clippable == null)
                return;
            m_ClipTargets.Remove(clippable);
            clippable.SetClipRect(new Rect(), false);
        }

        /// <summary>The mask's rectangle in its canvas's space (its own space without a canvas).</summary>
        Rect CanvasRect()
        {
            var rt = rectTransform;
            if (rt == null)
                return new Rect();
            rt.GetWorldCorners(m_Corners);
            var canvas = GetComponentInParent<Canvas>();
            float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
            foreach (var corner in m_Corners)
            {
                var p = canvas != null ? canvas.transform.InverseTransformPoint(corner) : corner;
                xMin = Math.Min(xMin, p.x); yMin = Math.Min(yMin, p.y);
                xMax = Math.Max(xMax, p.x); yMax = Math.Max(yMax, p.y);
            }
            return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
        }

        /// <summary>Sends the rectangle to every clippable when it or the set of clippables changed.</summary>
        public virtual void PerformClipping()
        {
            // Unlike Unity, which intersects this rectangle with those of enclosing RectMask2D
            // components, this stub clips to this mask's own rectangle alone.
            var clipRect = CanvasRect();
            bool validRect = clipRect.width > 0 && clipRect.height > 0;
            if (!m_ShouldRecalculateClipRects && clipRect.Equals(m_LastClipRect))
                return;
            m_LastClipRect = clipRect;
            m_ShouldRecalculateClipRects = false;
            foreach (var clipTarget in m_ClipTargets.ToArray())
            {
                clipTarget.SetClipRect(clipRect, validRect);
                clipTarget.Cull(clipRect, validRect);
            }
        }

        /// <summary>Unity clips just before the canvas draws, which is after LateUpdate.</summary>
        void LateUpdate()
        {
            PerformClipping();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            m_ShouldRecalculateClipRects = true;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            var targets = m_ClipTargets.ToArray();
            m_ClipTargets.Clear();
            foreach (var clipTarget in targets)
                clipTarget.RecalculateClipping();
        }
    }
}
