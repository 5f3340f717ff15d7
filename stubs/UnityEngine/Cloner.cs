// Stand-in for the Unity engine (not the engine): Object.Instantiate, a deep copy of a hierarchy with its components and
// serialized field values; references into the copied hierarchy are re-pointed to the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool placed = false, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (srcGo == null)
            {
                var copy = (Object)CloneObject(original, map);
                copy.m_Name = original.name + "(Clone)";
                return copy;
            }
            var root = CloneTree(srcGo, map);
            root.m_Name = srcGo.m_Name + "(Clone)";
            var t = root.m_Transform;
            if (parent != null)
            {
                Vector3 wp = srcGo.m_Transform.position; Quaternion wr = srcGo.m_Transform.rotation;
                t.m_Parent = parent; parent.m_Children.Add(t);
                if (worldPositionStays) { t.position = wp; t.rotation = wr; }
            }
            else
            {
                EngineLoop.Roots.Add(root);
                if (srcGo.m_Transform.m_Parent != null) { t.m_LocalPosition = srcGo.m_Transform.position; t.m_LocalRotation = srcGo.m_Transform.rotation; }
            }
            if (placed) { t.position = pos; t.rotation = rot; }
            ActivateTree(root);
            return (Object)map[original];
        }

        /// <summary>Copies a hierarchy (not yet in any scene, no messages sent).</summary>
        internal static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneObjects(src, null, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            return root;
        }

        static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.m_Name, src.m_Transform is RectTransform, false)
            {
                m_IsTemplate = false, m_ActiveSelf = src.m_ActiveSelf, layer = src.layer, tag = src.tag, hideFlags = src.hideFlags
            };
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, dst.m_Transform));
            if (parent != null) { dst.m_Transform.m_Parent = parent; parent.m_Children.Add(dst.m_Transform); }
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = dst;
                dst.m_Components.Add(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var ch in src.m_Transform.m_Children)
                if (!ch.m_Destroyed) CloneObjects(ch.m_GameObject, dst.m_Transform, map, pairs);
            return dst;
        }

        /// <summary>Awake/OnEnable on the behaviours of the active objects of a fresh copy, parents first.</summary>
        internal static void ActivateTree(GameObject root)
        {
            foreach (var go in new List<GameObject>(root.Walk(false)))
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy) EngineLoop.Activate(mb);
                    else if (c is Animator animator && go.activeInHierarchy) animator.PlayEntry();
        }

        // Engine-side types (this stand-in and the plug-in stand-ins) keep all their state; game types follow Unity's rules:
        // public or [SerializeField] fields of serializable types.
        static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins";
        }

        internal static bool ShouldCopy(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (IsStandIn(f.DeclaringType)) return true;
            if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && IsStandIn(t)) return true;
            // A field of a closed generic [Serializable] type other than List<T> is not copied
            // here, while Unity's serializer does copy such fields.
            if (t.IsInterface || t.IsAbstract || t.IsGenericType || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || IsStandIn(t);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (ShouldCopy(f)) f.SetValue(dst, CloneValue(f.GetValue(src), map));
        }

        static object CloneObject(object v, Dictionary<object, object> map)
        {
            Type t = v.GetType();
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal || v is Delegate) return v is Delegate ? null : v;
            if (t.IsValueType)
            {
                if (IsStandIn(t)) return v;
                object box = RuntimeHelpers.GetObjectValue(v);
                CopyFields(v, box, map);
                return box;
            }
            // The map keeps shared and cyclic references, so two fields that hold one
            // [Serializable] object end up sharing one copy; Unity's plain field serialization,
            // without SerializeReference, gives each field its own copy.
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                Type et = t.GetElementType();
                if (a.Rank != 1) return a.Clone();
                var na = Array.CreateInstance(et, typeof(Delegate).IsAssignableFrom(et) ? 0 : a.Length);
                map[v] = na;
                for (int i = 0; i < na.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                if (!typeof(Delegate).IsAssignableFrom(t.GetGenericArguments()[0]))
                    foreach (var e in (IList)v) nl.Add(CloneValue(e, map));
                return nl;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>)) return map[v] = Activator.CreateInstance(t, v);
            if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                map[v] = nd;
                foreach (DictionaryEntry e in d) nd[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
                return nd;
            }
            if ((t.Namespace ?? "").StartsWith("System") || !(t.IsDefined(typeof(SerializableAttribute), false) || IsStandIn(t))) return v;
            return CloneObject(v, map);
        }
    }
}
