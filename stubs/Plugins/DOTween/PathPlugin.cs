// Stand-in for the DOTween asset (DG.Tweening.Plugins.PathPlugin): the curve maths of path tweens. Not DOTween itself.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    public static class PathPlugin
    {
        /// <summary>Catmull-Rom point between points[i] and points[i+1]; the end points stand in for the missing neighbours.</summary>
        public static Vector3 CatmullRom(List<Vector3> points, int i, float t)
        {
            var p0 = points[i > 0 ? i - 1 : i];
            var p1 = points[i];
            var p2 = points[i + 1];
            var p3 = points[i + 2 < points.Count ? i + 2 : i + 1];
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }
    }
}
