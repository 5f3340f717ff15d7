// Stand-in for the Unity engine (not the engine): the player loop (Start, FixedUpdate, Update, coroutines, LateUpdate,
// end of frame, destroys), Time, message dispatch by reflection and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Runs the engine's frames for a host (the stand-in player or a test).</summary>
    public static class EngineLoop
    {
        public const float FramesPerSecond = 30f;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<Object> DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> DelayedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly List<KeyValuePair<float, Action>> Timed = new List<KeyValuePair<float, Action>>();
        internal static readonly List<AsyncOperation> Operations = new List<AsyncOperation>();
        static bool s_InFrame;
        static float s_FixedTime;

        /// <summary>Set by Application.Quit(); the host then calls Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Runs one frame: Start of new behaviours, FixedUpdate (0.02 s steps of game time), Update, coroutines, LateUpdate, end of frame, pending destroys.</summary>
        public static void Frame()
        {
            if (s_InFrame) throw new InvalidOperationException("EngineLoop.Frame is not re-entrant");
            s_InFrame = true;
            try
            {
                Time.Advance();
                foreach (var op in Operations.ToArray()) op.Step();
                Operations.RemoveAll(o => o.isDone);
                foreach (var mb in Behaviours.ToArray())
                    if (!mb.m_Destroyed && !mb.m_Started && mb.isActiveAndEnabled) { mb.m_Started = true; Messages.Send(mb, "Start"); }
                for (; s_FixedTime + Time.FixedStep <= Time.time; s_FixedTime += Time.FixedStep)
                    foreach (var mb in Behaviours.ToArray())
                        if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) Messages.Send(mb, "FixedUpdate");
                foreach (var mb in Behaviours.ToArray())
                    if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) Messages.Send(mb, "Update");
                ResumeCoroutines(false);
                foreach (var a in Timed.ToArray())
                    if (a.Key <= Time.time) { Timed.Remove(a); a.Value(); }
                foreach (var mb in Behaviours.ToArray())
                    if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) Messages.Send(mb, "LateUpdate");
                foreach (var d in DelayedDestroys.ToArray())
                    if (d.Key <= Time.time) { DelayedDestroys.Remove(d); ScheduleDestroy(d.Value, 0); }
                ResumeCoroutines(true);
                FlushDestroys();
            }
            finally { s_InFrame = false; }
        }

        /// <summary>Runs frames at about 30 a second in real time for the given time (stops early when a quit is requested).</summary>
        public static void RunFor(float seconds) => RunUntil(() => false, seconds);

        /// <summary>Runs frames until the condition holds (true) or the timeout passes or a quit is requested (false).</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            var sw = Stopwatch.StartNew();
            double next = 0;
            while (!QuitRequested)
            {
                if (condition()) return true;
                if (sw.Elapsed.TotalSeconds >= timeoutSeconds) return false;
                Frame();
                next += 1.0 / FramesPerSecond;
                double wait = next - sw.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
                else if (wait < -0.5) next = sw.Elapsed.TotalSeconds;
            }
            return condition();
        }

        /// <summary>Shuts the game down: OnApplicationQuit to every behaviour, then every object is destroyed.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            foreach (var mb in Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnApplicationQuit");
            foreach (var go in Roots.ToArray()) DestroyNow(go);
            Coroutines.Clear();
        }

        /// <summary>Runs an engine action (an animation event) in the first frame at or after the given Time.time, after the coroutines.</summary>
        internal static void At(float time, Action action) => Timed.Add(new KeyValuePair<float, Action>(time, action));

        // ---- activation -------------------------------------------------------------------------------------------
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Behaviours.Add(mb);
                Messages.Send(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_EnableSent && mb.gameObject.activeInHierarchy)
            {
                mb.m_EnableSent = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            if (mb.m_EnableSent) { mb.m_EnableSent = false; Messages.Send(mb, "OnDisable"); }
        }

        /// <summary>Applies a change (active flag or parent) to a subtree and sends Awake/OnEnable/OnDisable where the hierarchy activity changed.</summary>
        internal static void ChangeActivation(GameObject top, Action change)
        {
            var objs = new List<GameObject>(top.Walk(true));
            var before = objs.ConvertAll(o => o.activeInHierarchy);
            change();
            for (int i = 0; i < objs.Count; i++)
            {
                var o = objs[i];
                if (o.m_Destroyed || o.activeInHierarchy == before[i]) continue;
                bool now = o.activeInHierarchy;
                foreach (var c in o.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && o.activeInHierarchy == now)
                    {
                        if (now) Activate(mb); else Deactivate(mb);
                    }
            }
        }

        // ---- destroy ----------------------------------------------------------------------------------------------
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0) { DelayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); return; }
            if (!DestroyQueue.Contains(obj)) DestroyQueue.Add(obj);
        }

        static void FlushDestroys()
        {
            while (DestroyQueue.Count > 0)
            {
                var o = DestroyQueue[0];
                DestroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Behaviours.RemoveAll(b => b.m_Destroyed);
            Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var objs = new List<GameObject>(go.Walk(true));
                foreach (var o in objs)
                    foreach (var c in o.m_Components.ToArray())
                        if (c is MonoBehaviour mb && !mb.m_Destroyed) Deactivate(mb);
                foreach (var o in objs)
                    foreach (var c in o.m_Components.ToArray())
                        if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken) Messages.Send(mb, "OnDestroy");
                var t = go.m_Transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t); else Roots.Remove(go);
                foreach (var o in objs)
                {
                    o.m_Destroyed = true;
                    foreach (var c in o.m_Components) c.m_Destroyed = true;
                }
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    if (mb.m_Awoken) Messages.Send(mb, "OnDestroy");
                }
                comp.m_GameObject?.m_Components.Remove(comp);
                comp.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        // ---- coroutines -------------------------------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine };
            Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in Coroutines) if (c.m_Owner == (object)owner && (routine == null || c.m_Routine == routine)) c.m_Done = true;
        }

        enum Wait { NextFrame, Seconds, EndOfFrame, Condition }

        static void Step(Coroutine c)
        {
            object cur;
            try
            {
                if (!c.m_Routine.MoveNext()) { c.m_Done = true; return; }
                cur = c.m_Routine.Current;
            }
            catch (Exception e) { c.m_Done = true; Debug.LogException(e); return; }
            c.m_YieldFrame = Time.frameCount;
            c.m_Until = null;
            switch (cur)
            {
                case WaitForSeconds w: c.m_Wait = (int)Wait.Seconds; c.m_ResumeAt = Time.time + w.m_Seconds; break;
                case WaitForEndOfFrame _: c.m_Wait = (int)Wait.EndOfFrame; break;
                case Coroutine child: c.m_Wait = (int)Wait.Condition; c.m_Until = () => child.m_Done; break;
                case AsyncOperation op: c.m_Wait = (int)Wait.Condition; c.m_Until = () => op.isDone; break;
                case CustomYieldInstruction y: c.m_Wait = (int)Wait.Condition; c.m_Until = () => !y.keepWaiting; break;
                case IEnumerator nested:
                    var n = StartCoroutine(c.m_Owner, nested);
                    c.m_Wait = (int)Wait.Condition; c.m_Until = () => n.m_Done; break;
                default: c.m_Wait = (int)Wait.NextFrame; break;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; continue; }
                bool due;
                if (endOfFrame) due = c.m_Wait == (int)Wait.EndOfFrame;
                else if (c.m_Wait == (int)Wait.EndOfFrame || c.m_YieldFrame >= Time.frameCount) due = false;
                else if (c.m_Wait == (int)Wait.Seconds) due = Time.time >= c.m_ResumeAt;
                else if (c.m_Wait == (int)Wait.Condition) { try { due = c.m_Until(); } catch (Exception e) { Debug.LogException(e); c.m_Done = true; continue; } }
                else due = true;
                if (due) Step(c);
            }
        }
    }

    /// <summary>Finds and calls Unity message methods (Awake, Start, Update, ...): the most-derived declaration along the base chain.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> Cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static MethodInfo Find(Type type, string name)
        {
            lock (Cache)
            {
                if (Cache.TryGetValue((type, name), out var m)) return m;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
                return Cache[(type, name)] = m;
            }
        }

        internal static MethodInfo FindWithArg(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1) return m;
            return null;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = Find(mb.GetType(), message);
            if (m == null) return;
            object r = Invoke(mb, m, null);
            // Here any message method that returns an IEnumerator is started as a coroutine,
            // Update included. Unity allows this for Start but not for Update.
            if (r is IEnumerator e && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }
    }

    public static class Time
    {
        static readonly Stopwatch Clock = Stopwatch.StartNew();
        static double s_LastFrame;
        static float s_TimeScale = 1f;
        /// <summary>
        /// This step is fixed at 0.02 s of game time. Unity exposes it as the settable
        /// Time.fixedDeltaTime, with the same default.
        /// </summary>
        internal const float FixedStep = 0.02f;

        public static float realtimeSinceStartup => (float)Clock.Elapsed.TotalSeconds;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Unity's Time.frameCount is public. Here only engine code can read it.
        /// </summary>
        internal static int frameCount { get; private set; }
        const float maximumDeltaTime = 1f / 3f;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0 ? 0 : value; }

        internal static void Advance()
        {
            double now = Clock.Elapsed.TotalSeconds;
            float raw = frameCount == 0 ? 1f / EngineLoop.FramesPerSecond : (float)(now - s_LastFrame);
            s_LastFrame = now;
            unscaledDeltaTime = Math.Min(raw, maximumDeltaTime);
            deltaTime = unscaledDeltaTime * s_TimeScale;
            time += deltaTime;
            frameCount++;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_Wait, m_YieldFrame;
        internal float m_ResumeAt;
        internal Func<bool> m_Until;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>A background operation (scene load); stepped once a frame by the loop.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Complete;
        internal int m_Frames;
        public bool isDone { get; private set; }
        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        
        // Loads over two frames: the first reaches 0.9 (Unity's "ready, waiting for activation"), then it completes when activation is allowed.
        internal void Step()
        {
            if (isDone) return;
            // Completion depends only on the number of frames stepped: progress is 0.5, then 0.9,
            // then 1 once activation is allowed. It does not depend on how long real loading
            // takes, as it does in Unity.
            if (++m_Frames < 2) { progress = 0.5f; return; }
            progress = 0.9f;
            if (!allowSceneActivation) return;
            m_Complete?.Invoke();
            progress = 1f;
            isDone = true;
        }
    }
}
