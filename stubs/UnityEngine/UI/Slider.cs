// Stand-in for Unity's UnityEngine.UI.Slider (clamped value; the fill rect's anchors follow it): not the engine.
using System;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] RectTransform m_FillRect;
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] protected float m_Value;

        public RectTransform fillRect { get { return m_FillRect; } set { m_FillRect = value; UpdateVisuals(); } }

        public float value
        {
            get { return m_WholeNumbers ? (float)Math.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0 : Mathf.Clamp01((value - m_MinValue) / (m_MaxValue - m_MinValue)); }
        }

        void Set(float input)
        {
            float newValue = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers)
                newValue = (float)Math.Round(newValue);
            if (m_Value == newValue)
                return;
            // Unity's Slider also invokes onValueChanged here; this stub has no such event, so a
            // change shows only through the fill.
            m_Value = newValue;
            UpdateVisuals();
        }

        /// <summary>Left to right fill: the fill spans the anchors from 0 to the normalized value.</summary>
        void UpdateVisuals()
        {
            if (m_FillRect == null)
                return;
            m_FillRect.anchorMin = Vector2.zero;
            m_FillRect.anchorMax = new Vector2(normalizedValue, 1f);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateVisuals();
        }
    }
}
