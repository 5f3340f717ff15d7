// Stand-in for the Unity engine (not the engine): animator, animation, curves and audio as state holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }
    public sealed class AnimatorOverrideController : RuntimeAnimatorController { }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_Time, m_Length;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash;
        public float length => m_Length;
        public bool loop => false;
        public float normalizedTime => m_Length > 0 ? m_Time / m_Length : 1f;
    }

    /// <summary>Tracks the state last played; a state lasts StateLength seconds (no clip data here) scaled by speed. The
    /// clips' animation events are given in the view as events=State:Method,...: when a played state reaches its end
    /// (still current, object active), Method is sent to the object's behaviours, as Unity's animation events do.
    /// An event may carry a parameter and a time into the state, State:Method(arg)@seconds (an int arg is sent as int).
    /// The view's entry=State is the default state, played when the object first becomes active.</summary>
    public sealed class Animator : Behaviour
    {
        public const float StateLength = 1f;
        int m_State, m_Plays;
        float m_StartTime;
        [SerializeField] string[] events = new string[0];
        [SerializeField] string entry = "";
        readonly List<int> m_Triggers = new List<int>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name ?? "") h = (h ^ c) * 16777619; return h; }
        }
        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer, float normalizedTime = 0f)
        {
            m_State = StringToHash(stateName);
            m_StartTime = Time.time - (float.IsInfinity(normalizedTime) ? 0 : normalizedTime) * StateLength / Math.Max(speed, 1e-6f);
            int play = ++m_Plays;
            foreach (var e in events)
            {
                int colon = e.IndexOf(':');
                if (colon < 0 || e.Substring(0, colon) != stateName) continue;
                string method = e.Substring(colon + 1);
                float at = StateLength;
                int timed = method.LastIndexOf('@');
                if (timed > 0) { at = float.Parse(method.Substring(timed + 1), System.Globalization.CultureInfo.InvariantCulture); method = method.Substring(0, timed); }
                object arg = null;
                int open = method.IndexOf('(');
                if (open > 0)
                {
                    string text = method.Substring(open + 1).TrimEnd(')');
                    arg = int.TryParse(text, out int number) ? (object)number : text;
                    method = method.Substring(0, open);
                }
                EngineLoop.At(m_StartTime + at / Math.Max(speed, 1e-6f), () =>
                {
                    if (this != null && play == m_Plays && isActiveAndEnabled) gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
                });
            }
        }
        internal void PlayEntry() { if (entry.Length > 0) Play(entry); }
        // The controller asset holds no state list here: any state of an assigned controller counts as present.
        public bool HasState(int layerIndex, int stateID) => runtimeAnimatorController != null;
        public void SetTrigger(string name) => m_Triggers.Add(StringToHash(name));
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { m_Hash = m_State, m_Length = StateLength, m_Time = (Time.time - m_StartTime) * speed };
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play(string animation) { isPlaying = true; return true; }
    }

    internal struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Piecewise linear through its keys; clamped outside them.</summary>
    [Serializable]
    public sealed class AnimationCurve
    {
        Keyframe[] keys;
        AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    float span = keys[i].time - keys[i - 1].time;
                    return span <= 0 ? keys[i].value : Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / span);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public sealed class AudioClip : Object { public float length { get; set; } }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip c) => isPlaying = c != null;
        public void Stop() => isPlaying = false;
    }

}
