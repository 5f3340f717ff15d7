// Stand-in for the Unity engine (not the engine): GameObject with a real hierarchy, active flags, tags, layers and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsTemplate;   // root of a loaded asset: in no scene, never active
        [NonSerialized] internal bool m_DontDestroy;

        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored here. Unity throws when the tag is not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, true) { }
        internal GameObject(string name, bool rect, bool inScene)
        {
            m_Name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (inScene) EngineLoop.Roots.Add(this); else m_IsTemplate = true;
        }

        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        // Active and under a scene root (a loaded template is never active in the hierarchy).
        public bool activeInHierarchy => ActiveChain && !m_Transform.root.gameObject.m_IsTemplate;
        internal bool ActiveChain
        {
            get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            EngineLoop.ChangeActivation(this, () => m_ActiveSelf = value);
        }


        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform)) EnsureRectTransform();
                return m_Transform;
            }
            if (type.IsAbstract || type.IsInterface) throw new ArgumentException("Cannot add an abstract component " + type);
            if (NeedsRectTransform(type)) EnsureRectTransform();
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && !req.IsInterface && typeof(Component).IsAssignableFrom(req) && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Activate(mb);
            return c;
        }

        // A UI component (anything derived from a type of UnityEngine.UI or UnityEngine.EventSystems) lives on a RectTransform.
        internal static bool NeedsRectTransform(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.Namespace == "UnityEngine.UI" || t.Namespace == "UnityEngine.EventSystems") return true;
            return false;
        }

        internal void EnsureRectTransform()
        {
            if (m_Transform is RectTransform) return;
            var old = m_Transform;
            var rt = new RectTransform { m_GameObject = this, m_Parent = old.m_Parent, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
            rt.m_Children.AddRange(old.m_Children);
            foreach (var ch in rt.m_Children) ch.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            m_Components[0] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) results.Add(t);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var go in Walk(includeInactive)) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            foreach (var go in Walk(includeInactive)) foreach (var c in go.m_Components) if (c is T t && !c.m_Destroyed) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (t.m_GameObject.ActiveChain) { var c = t.m_GameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        // Depth-first, this object first; inactive branches skipped unless asked for.
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) yield break;
            var stack = new Stack<Transform>();
            stack.Push(m_Transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.m_Destroyed || (!includeInactive && !t.m_GameObject.m_ActiveSelf)) continue;
                yield return t.m_GameObject;
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        MethodInfo m = Messages.FindWithArg(mb.GetType(), methodName);
                        if (m == null) continue;
                        received = true;
                        Messages.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
                    }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var root in EngineLoop.Roots.ToArray())
                foreach (var go in rooted ? new[] { root } : root.Walk(false))
                {
                    if (go.m_Name != parts[0]) continue;
                    if (parts.Length == 1) { if (go.activeInHierarchy) return go; continue; }
                    var t = go.m_Transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that matches no object gives null here. Unity throws a UnityException when the tag
        /// is not defined at all.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var root in EngineLoop.Roots.ToArray())
                foreach (var go in root.Walk(false)) if (go.tag == tag) return go;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class UnityException : Exception { public UnityException(string m) : base(m) { } }
    public class MissingReferenceException : Exception { public MissingReferenceException(string m) : base(m) { } }
}
