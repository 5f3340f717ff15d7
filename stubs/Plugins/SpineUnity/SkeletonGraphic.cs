// Stand-in for the Spine runtime for Unity (Spine.Unity.SkeletonGraphic): a UI Graphic whose AnimationState advances each frame unless frozen. Not Spine itself.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;

        [NonSerialized] Spine.AnimationState state;

        public Spine.AnimationState AnimationState
        {
            get
            {
                if (state == null)
                    Initialize();
                return state;
            }
        }

        void Initialize()
        {
            // Unlike Spine's SkeletonGraphic, which builds no state without a skeleton data asset,
            // this stub always creates one.
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation))
                state.SetAnimation(0, startingAnimation, startingLoop);
        }

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        void Update()
        {
            if (!freeze)
                AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}
