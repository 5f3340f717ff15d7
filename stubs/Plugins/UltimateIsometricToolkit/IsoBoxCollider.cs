// Stand-in for the Ultimate Isometric Toolkit asset (UltimateIsometricToolkit.physics.IsoBoxCollider): a box in iso space around the object's IsoTransform. Not the toolkit itself.
using System;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;

namespace UltimateIsometricToolkit.physics
{
    public class IsoBoxCollider : IsoCollider
    {
        [SerializeField] Vector3 _center;
        [SerializeField] Vector3 _size = Vector3.one;

        /// <summary>Offset from the IsoTransform's position.</summary>
        public Vector3 Center { get { return _center; } set { _center = value; } }
        public Vector3 Size { get { return _size; } set { _size = value; } }

        /// <summary>Slab test of the ray against the box.</summary>
        public override bool Raycast(Ray ray, out float distance)
        {
            var iso = GetComponent<IsoTransform>();
            var center = (iso != null ? iso.Position : Vector3.zero) + _center;
            float tMin = 0f, tMax = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis];
                float lo = center[axis] - _size[axis] * 0.5f, hi = center[axis] + _size[axis] * 0.5f;
                if (Math.Abs(d) < 1e-6f)
                {
                    if (o < lo || o > hi)
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            distance = tMin;
            return tMin <= tMax;
        }
    }
}
