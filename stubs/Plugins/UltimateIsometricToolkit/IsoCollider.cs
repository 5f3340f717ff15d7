// Stand-in for the Ultimate Isometric Toolkit asset (UltimateIsometricToolkit.physics.IsoCollider): base of the iso-space colliders that IsoPhysics raycasts. Not the toolkit itself.
using System.Collections.Generic;
using UnityEngine;

namespace UltimateIsometricToolkit.physics
{
    public abstract class IsoCollider : MonoBehaviour
    {
        static readonly List<IsoCollider> s_Enabled = new List<IsoCollider>();

        internal static IsoCollider[] All() { return s_Enabled.ToArray(); }

        /// <summary>Distance along the iso-space ray to the collider, or false when missed.</summary>
        public abstract bool Raycast(Ray ray, out float distance);

        protected virtual void OnEnable() { s_Enabled.Add(this); }

        protected virtual void OnDisable() { s_Enabled.Remove(this); }
    }
}
