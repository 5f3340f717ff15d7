// Stand-in for the Spine runtime for Unity (Spine.Unity.SkeletonAnimation): an AnimationState advanced each frame by Time.deltaTime * timeScale. Not Spine itself.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized] public Spine.AnimationState state;

        [SerializeField] protected string _animationName;
        public bool loop;
        public float timeScale = 1f;

        public Spine.AnimationState AnimationState { get { return state; } }

        /// <summary>Setting a new name plays it on track 0 with the current loop flag; an empty name clears the track.</summary>
        public string AnimationName
        {
            get { return _animationName; }
            set
            {
                if (_animationName == value)
                    return;
                _animationName = value;
                if (!valid)
                    return;
                if (string.IsNullOrEmpty(value))
                    state.ClearTrack(0);
                else
                    state.SetAnimation(0, value, loop);
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
                return;
            base.Initialize(overwrite);
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(_animationName))
                state.SetAnimation(0, _animationName, loop);
        }

        void Update()
        {
            if (valid)
                state.Update(Time.deltaTime * timeScale);
        }
    }
}
