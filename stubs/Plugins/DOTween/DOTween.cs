// Stand-in for the DOTween asset (DG.Tweening): tweens really run over time on the player loop. Not DOTween itself.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D }
    public enum RotateMode { Fast, FastBeyond360 }

    /// <summary>Owns the playing tweens; a hidden DontDestroyOnLoad runner advances them every frame by Time.deltaTime.</summary>
    public class DOTween
    {
        static readonly List<Tween> s_Active = new List<Tween>();
        static DOTweenComponent s_Runner;

        internal static void Add(Tween t)
        {
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
            }
            s_Active.Add(t);
        }

        internal static void Remove(Tween t) { s_Active.Remove(t); }

        /// <summary>Kills the playing tweens of one target and tells how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            var tweens = s_Active.FindAll(t => t.target == target);
            foreach (var t in tweens)
                t.Kill(complete);
            return tweens.Count;
        }

        /// <summary>Advances every playing tween that is not inside a Sequence. A tween that throws (e.g. its target is gone) is killed, the others go on.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var t in s_Active.ToArray())
            {
                if (!t.active)
                    continue;
                try
                {
                    t.Update(deltaTime);
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning("DOTween: a tween was killed after an error: " + e.Message);
                    t.active = false;
                    Remove(t);
                }
            }
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return TweenerCore<Color, Color, ColorOptions>.Create(null, getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
        }
    }
}
