// Stand-in for Unity's UnityEngine.UI.MaskUtilities (finds the RectMask2D that clips an element): not the engine.
namespace UnityEngine.UI
{
    public static class MaskUtilities
    {
        /// <summary>The nearest active RectMask2D above the clippable (a mask on the clippable's own object does not count).</summary>
        public static RectMask2D GetRectMaskForClippable(IClippable clippable)
        {
            var own = clippable.rectTransform;
            for (var t = own == null ? null : own.parent; t != null; t = t.parent)
            {
                var mask = t.GetComponent<RectMask2D>();
                if (mask != null && mask.IsActive())
                    return mask;
            }
            return null;
        }
    }
}
