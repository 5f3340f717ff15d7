// Stand-in for the DOTween asset (DG.Tweening.ShortcutExtensions): Transform tweens and killing a target's tweens. Not DOTween itself.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenerCore<Vector3, Vector3, VectorOptions>.Create(target, () => target.localPosition, x => target.localPosition = x, endValue, duration,
                (a, b, t) => Snap(a + (b - a) * t, snapping));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenerCore<Vector3, Vector3, VectorOptions>.Create(target, () => target.localScale, x => target.localScale = x, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        /// <summary>Fast turns each axis the short way; FastBeyond360 goes from the start angles to the given ones, full turns included.</summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenerCore<Quaternion, Vector3, QuaternionOptions>.Create(target, () => target.localRotation, x => target.localRotation = x, endValue, duration,
                (a, b, t) =>
                {
                    var from = a.eulerAngles;
                    var to = mode == RotateMode.Fast ? new Vector3(Near(from.x, b.x), Near(from.y, b.y), Near(from.z, b.z)) : b;
                    var e = from + (to - from) * t;
                    return Quaternion.Euler(e.x, e.y, e.z);
                });
        }

        static float Near(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return from + d;
        }

        /// <summary>Moves along the waypoints, starting from the current local position.</summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode and gizmoColor are ignored in this stub, while DOTween uses pathMode to
            // orient along the path and gizmoColor to draw the path in the editor.
            var p = new Path(pathType, path, resolution);
            return TweenerCore<Vector3, Path, PathOptions>.Create(target, () => target.localPosition, x => target.localPosition = x, p, duration,
                (a, b, t) => b.GetPoint(a, t));
        }
    }
}
