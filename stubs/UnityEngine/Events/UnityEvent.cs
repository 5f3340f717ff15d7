// Stand-in for Unity's UnityEngine.Events (UnityAction delegates and UnityEvent with persistent and runtime listeners):
// not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener wired in the editor (a view file): serialized, so a copy calls the copied target.</summary>
    [Serializable]
    internal class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;
        public Object m_ObjectArgument;
    }

    /// <summary>Holds the persistent listeners (serialized) and the runtime ones (not serialized, so a copied object starts with none).</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<Delegate> m_Calls;

        internal void AddPersistentCall(Object target, string methodName, Object argument = null) { m_PersistentCalls.Add(new PersistentCall { m_Target = target, m_MethodName = methodName, m_ObjectArgument = argument }); }

        /// <summary>Persistent calls run first, as in Unity: the public method taking the event's arguments, else one taking none. A destroyed target is skipped.</summary>
        protected void InvokePersistent(Type[] types, object[] args)
        {
            foreach (var c in m_PersistentCalls.ToArray())
            {
                if (c.m_Target == null) continue;
                var t = c.m_Target.GetType();
                // Method(@object): a call with an object set in the editor as its argument.
                if (c.m_ObjectArgument != null)
                {
                    var mo = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public), x => x.Name == c.m_MethodName && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(c.m_ObjectArgument));
                    if (mo == null) { Debug.LogError("UnityEvent: no method " + t.Name + "." + c.m_MethodName); continue; }
                    try { mo.Invoke(c.m_Target, new object[] { c.m_ObjectArgument }); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
                    continue;
                }
                // Method(value): a call with the argument set in the editor (a number or a text).
                int open = c.m_MethodName.IndexOf('(');
                if (open > 0)
                {
                    string name = c.m_MethodName.Substring(0, open), arg = c.m_MethodName.Substring(open + 1).TrimEnd(')');
                    var m1 = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public), x => x.Name == name && x.GetParameters().Length == 1);
                    if (m1 == null) { Debug.LogError("UnityEvent: no method " + t.Name + "." + c.m_MethodName); continue; }
                    try { m1.Invoke(c.m_Target, new[] { Convert.ChangeType(arg, m1.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
                    continue;
                }
                var m = t.GetMethod(c.m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, types, null);
                var m0 = m ?? t.GetMethod(c.m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (m0 == null) { Debug.LogError("UnityEvent: no method " + t.Name + "." + c.m_MethodName); continue; }
                try { m0.Invoke(c.m_Target, m != null ? args : null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); }
            }
        }

        List<Delegate> Calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

        protected void AddCall(Delegate call) { if (call != null) Calls.Add(call); }

        protected void RemoveCall(Delegate call) { Calls.Remove(call); }

        /// <summary>Listeners added or removed while the event runs take effect from the next Invoke, as in Unity.</summary>
        protected Delegate[] Snapshot() { return Calls.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { InvokePersistent(Type.EmptyTypes, null); foreach (var d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0) { InvokePersistent(new[] { typeof(T0) }, new object[] { arg0 }); foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }
}
