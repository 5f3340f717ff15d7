// Stand-in for the DOTween asset (DG.Tweening.Core.TweenerCore): a tweener that moves a value from its start to an end value. Not DOTween itself.
using System;

namespace DG.Tweening.Core
{
    /// <summary>
    /// TPlugOptions only names the type here and holds no options, unlike DOTween's TweenerCore,
    /// whose plugOptions field carries them.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T1 startValue;
        public T2 endValue;

        DOGetter<T1> m_Getter;
        DOSetter<T1> m_Setter;
        Func<T1, T2, float, T1> m_Evaluate;

        internal static TweenerCore<T1, T2, TPlugOptions> Create(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> evaluate)
        {
            var t = new TweenerCore<T1, T2, TPlugOptions>
            {
                target = target,
                m_Getter = getter,
                m_Setter = setter,
                endValue = endValue,
                duration = duration,
                m_Evaluate = evaluate
            };
            DOTween.Add(t);
            return t;
        }

        internal override void Startup() { startValue = m_Getter(); }

        internal override void ApplyLoopTime(float loopTime)
        {
            m_Setter(m_Evaluate(startValue, endValue, EasedFraction(loopTime)));
        }
    }
}
