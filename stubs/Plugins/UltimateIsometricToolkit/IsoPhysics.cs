// Stand-in for the Ultimate Isometric Toolkit asset (Assets.UltimateIsometricToolkit.Scripts.physics.IsoPhysics and IsoRaycastHit): raycasts against the enabled iso colliders. Not the toolkit itself.
using UltimateIsometricToolkit.physics;
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.physics
{
    public struct IsoRaycastHit
    {
        public IsoCollider Collider;
        public float Distance;
        public Vector3 Point;
    }

    public static class IsoPhysics
    {
        /// <summary>The nearest enabled collider on active objects that the ray hits within maxDistance.</summary>
        public static bool Raycast(Ray ray, out IsoRaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new IsoRaycastHit();
            bool found = false;
            foreach (var collider in IsoCollider.All())
            {
                if (collider == null || !collider.enabled || !collider.gameObject.activeInHierarchy)
                    continue;
                float distance;
                if (!collider.Raycast(ray, out distance) || distance > maxDistance || (found && distance >= hitInfo.Distance))
                    continue;
                found = true;
                hitInfo = new IsoRaycastHit { Collider = collider, Distance = distance, Point = ray.GetPoint(distance) };
            }
            return found;
        }
    }
}
