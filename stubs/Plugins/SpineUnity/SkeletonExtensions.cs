// Stand-in for the Spine runtime for Unity (Spine.Unity.SkeletonExtensions): Unity Color helpers for slots. Not Spine itself.
using UnityEngine;

namespace Spine.Unity
{
    public static class SkeletonExtensions
    {
        public static void SetColor(this Slot slot, Color color)
        {
            slot.R = color.r;
            slot.G = color.g;
            slot.B = color.b;
            slot.A = color.a;
        }
    }
}
