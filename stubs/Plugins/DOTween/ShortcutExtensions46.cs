// Stand-in for the DOTween asset's uGUI module (DG.Tweening.ShortcutExtensions46): RectTransform and CanvasGroup tweens. Not DOTween itself.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenerCore<Vector2, Vector2, VectorOptions>.Create(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration,
                (a, b, t) =>
                {
                    var v = Vector2.LerpUnclamped(a, b, t);
                    return snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v;
                });
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenerCore<float, float, FloatOptions>.Create(target, () => target.alpha, x => target.alpha = x, endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }
}
