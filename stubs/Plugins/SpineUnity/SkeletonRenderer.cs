// Stand-in for the Spine runtime for Unity (Spine.Unity.SkeletonRenderer): holds the Skeleton; nothing is drawn. Not Spine itself.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);

        public event SkeletonRendererDelegate OnRebuild;

        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] public bool valid;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>Builds the skeleton (again with overwrite) and raises OnRebuild.</summary>
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            skeleton = new Skeleton();
            valid = true;
            if (OnRebuild != null)
                OnRebuild(this);
        }
    }
}
