// Stand-in for the DOTween asset (DG.Tweening.Tween, Tweener, Sequence): timing, loops, easing and callbacks. Not DOTween itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType;
        internal AnimationCurve easeCurve;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool active = true;
        internal bool isComplete;
        internal bool startedUp;
        internal object target;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        float m_DelayElapsed;
        float m_Position;

        /// <summary>Length of delay plus all loops; infinite with loops = -1.</summary>
        internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

        /// <summary>Reads the start values the first time the tween plays.</summary>
        internal abstract void Startup();

        /// <summary>Sets the animated values for a position inside one loop (0..duration).</summary>
        internal abstract void ApplyLoopTime(float loopTime);

        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying)
                return;
            var o = target as UnityEngine.Object;
            if (!ReferenceEquals(o, null) && o == null)
            {
                Kill(false);
                return;
            }
            if (m_DelayElapsed < delay)
            {
                m_DelayElapsed += deltaTime;
                if (m_DelayElapsed < delay)
                    return;
                deltaTime = m_DelayElapsed - delay;
            }
            Goto(m_Position + deltaTime, true);
        }

        /// <summary>Moves to a time after the delay; reaching the end stops the tween, calls OnComplete and auto-kills.</summary>
        internal void Goto(float position, bool withCallbacks)
        {
            if (!startedUp)
            {
                startedUp = true;
                Startup();
            }
            m_Position = position;
            bool completes = loops >= 0 && position >= duration * loops;
            int loopIndex;
            float loopTime;
            if (completes)
            {
                loopIndex = Math.Max(loops - 1, 0);
                loopTime = duration;
            }
            else if (duration <= 0)
            {
                loopIndex = 0;
                loopTime = 0;
            }
            else
            {
                loopIndex = (int)(position / duration);
                loopTime = position - loopIndex * duration;
            }
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
                loopTime = duration - loopTime;
            ApplyLoopTime(loopTime);
            if (!completes)
            {
                isComplete = false;
                return;
            }
            if (isComplete || !withCallbacks)
                return;
            isComplete = true;
            isPlaying = false;
            if (onComplete != null)
                onComplete();
            if (autoKill)
                Kill(false);
        }

        /// <summary>The eased fraction of a loop, with this tween's ease or curve.</summary>
        internal float EasedFraction(float loopTime)
        {
            float t = duration > 0 ? Mathf.Clamp01(loopTime / duration) : 1f;
            if (easeCurve != null)
                return easeCurve.Evaluate(t);
            switch (easeType)
            {
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI * 0.5);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI * 0.5);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                // Eases not listed above run linear in this stub, whereas DOTween gives every Ease
                // value its own curve.
                default: return t;
            }
        }

        internal void Restart(bool includeDelay, float changeDelayTo)
        {
            if (!active)
                return;
            if (changeDelayTo >= 0)
                delay = changeDelayTo;
            m_DelayElapsed = includeDelay ? 0 : delay;
            if (startedUp)
                Goto(0, false);
            isComplete = false;
            m_Position = 0;
            isPlaying = true;
        }

        internal void Kill(bool complete)
        {
            if (!active)
                return;
            if (complete && loops >= 0)
            {
                Goto(duration * loops, true);
                if (!active)
                    return;
            }
            active = false;
            isPlaying = false;
            DOTween.Remove(this);
            if (onKill != null)
                onKill();
        }
    }

    public abstract class Tweener : Tween
    {
        protected Tweener() { easeType = Ease.OutQuad; }
    }

    /// <summary>Plays its tweens on one timeline: Append puts a tween after the others, Join at the start of the last one added.</summary>
    public sealed class Sequence : Tween
    {
        struct Item
        {
            public float start;
            public Tween tween;
        }

        readonly List<Item> m_Items = new List<Item>();
        float m_LastStart;

        internal Sequence() { easeType = Ease.Linear; }

        internal void Insert(float start, Tween t)
        {
            if (t == null || !t.active)
                return;
            DOTween.Remove(t);
            t.isPlaying = false;
            t.autoKill = false;
            m_Items.Add(new Item { start = start, tween = t });
            m_LastStart = start;
            duration = Math.Max(duration, start + t.fullDuration);
        }

        internal float LastStart { get { return m_LastStart; } }

        internal override void Startup() { }

        internal override void ApplyLoopTime(float loopTime)
        {
            float time = EasedFraction(loopTime) * duration;
            foreach (var item in m_Items)
            {
                var t = item.tween;
                float local = time - item.start - t.delay;
                if (local < 0 && !t.startedUp)
                    continue;
                t.Goto(Mathf.Clamp(local, 0, t.fullDuration - t.delay), true);
            }
        }
    }
}
