// Stand-in for the Unity engine (not the engine): the asset loader. Reads plain prefab/scene view files (one line per
// GameObject: path from the root ('.' = root) and component type names; 'Type.field=value' lines set serialized fields)
// from the folder the code's asset paths name, under 002_SkyWarProto/. Art with no file loads as a blank placeholder.
// A space in an object name is written %20; a value of a [Serializable] class (a field or a list element) is
// {field=value ...} (';' between elements); an event field set to @path:Type.Method (or Type.Method(value), with the
// argument set in the editor) gets a persistent listener (as wired in the editor). The word `inactive` among an
// object's components marks it saved inactive (a template or a panel that the code shows on demand).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class AssetLoader
    {
        static string s_Root;
        static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();

        /// <summary>The repository root: env SKYWAR_ROOT, else the first folder upwards (from the current folder, then the app folder) that holds 002_SkyWarProto.</summary>
        public static string ProjectRoot
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("SKYWAR_ROOT");
                if (!string.IsNullOrEmpty(env)) return s_Root = Path.GetFullPath(env);
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "002_SkyWarProto"))) return s_Root = d.FullName;
                return s_Root = Directory.GetCurrentDirectory();
            }
            set => s_Root = value;
        }

        internal static string FullPath(string assetPath) => Path.Combine(ProjectRoot, "002_SkyWarProto", assetPath.Replace('\\', '/').TrimStart('/'));

        /// <summary>Loads an asset by its path relative to 002_SkyWarProto/. A prefab gives an inactive template (to Instantiate); art with no file gives a placeholder; a missing prefab gives null.</summary>
        public static Object Load(string assetPath, Type type)
        {
            if (string.IsNullOrEmpty(assetPath)) return null;
            if (type == null) type = typeof(Object);
            string key = type.FullName + "|" + assetPath;
            lock (Cache)
            {
                if (Cache.TryGetValue(key, out var hit) && hit != null) return hit;
                var result = LoadUncached(assetPath, type);
                if (result != null) Cache[key] = result;
                return result;
            }
        }

        static Object LoadUncached(string assetPath, Type type)
        {
            string full = FullPath(assetPath);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                string file = File.Exists(full) ? full : File.Exists(full + ".prefab") ? full + ".prefab" : null;
                if (file == null || !(file.EndsWith(".prefab") || file.EndsWith(".scene"))) return null;
                var go = ReadView(file, Path.GetFileNameWithoutExtension(file));
                return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            if (type == typeof(TextAsset))
                return File.Exists(full) ? new TextAsset(File.ReadAllBytes(full)) { name = Path.GetFileNameWithoutExtension(full) } : null;
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            var placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileNameWithoutExtension(assetPath);
            return placeholder;
        }

        /// <summary>Builds an inactive template hierarchy from a view file.</summary>
        internal static GameObject ReadView(string file, string rootName)
        {
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#") && !l.StartsWith("//")).ToList();
            var objLines = new List<(string path, List<Type> types)>();
            var fieldLines = new List<(string path, string assign, int no)>();
            var inactive = new HashSet<string>();
            foreach (var line in lines)
            {
                int sp = line.IndexOf(' ');
                string path = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                int eq = rest.IndexOf('='), sp2 = rest.IndexOf(' ');
                if (eq > 0 && (sp2 < 0 || eq < sp2) && rest.Substring(0, eq).Contains('.')) { fieldLines.Add((path, rest, objLines.Count)); objLines.Add((path, new List<Type>())); continue; }
                var types = new List<Type>();
                foreach (var name in rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (name == "inactive") { inactive.Add(Norm(path)); continue; }
                    var t = ResolveType(name);
                    if (t == null) Debug.LogWarning($"{file}: unknown component type '{name}'");
                    else types.Add(t);
                }
                objLines.Add((path, types));
            }
            // A UI component or a RectTransform parent gives an object a RectTransform.
            var rectPaths = new HashSet<string>(objLines.Where(o => o.types.Any(t => t == typeof(RectTransform) || GameObject.NeedsRectTransform(t))).Select(o => Norm(o.path)));
            var root = new GameObject(rootName, rectPaths.Contains("."), false);
            var objects = new Dictionary<string, GameObject> { ["."] = root };
            foreach (var (path, types) in objLines)
            {
                var go = GetOrCreate(objects, Norm(path), rectPaths);
                foreach (var t in types)
                    if (t != typeof(RectTransform) && t != typeof(Transform)) go.AddComponent(t);
            }
            foreach (var path in inactive) objects[path].m_ActiveSelf = false;
            foreach (var (path, assign, _) in fieldLines)
            {
                try { Assign(objects[Norm(path)], assign, root); }
                catch (Exception e) { Debug.LogWarning($"{file}: cannot set '{path} {assign}': {e.Message}"); }
            }
            return root;
        }

        static string Norm(string p) { p = p.Replace("%20", " ").Trim('/'); return p.Length == 0 || p == "." ? "." : p.StartsWith("./") ? p.Substring(2) : p; }

        static GameObject GetOrCreate(Dictionary<string, GameObject> objects, string path, HashSet<string> rectPaths)
        {
            if (objects.TryGetValue(path, out var go)) return go;
            int slash = path.LastIndexOf('/');
            var parent = GetOrCreate(objects, slash < 0 ? "." : path.Substring(0, slash), rectPaths);
            go = new GameObject(path.Substring(slash + 1), rectPaths.Contains(path) || parent.m_Transform is RectTransform, false) { m_IsTemplate = false };
            go.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(go.m_Transform);
            return objects[path] = go;
        }

        static void Assign(GameObject go, string assign, GameObject root)
        {
            int eq = assign.IndexOf('=');
            string lhs = assign.Substring(0, eq), value = assign.Substring(eq + 1);
            int dot = lhs.LastIndexOf('.');
            string typeName = lhs.Substring(0, dot), member = lhs.Substring(dot + 1);
            Type type = ResolveType(typeName) ?? throw new Exception("unknown type " + typeName);
            object target = typeName == "GameObject" ? go : (object)go.GetComponent(type) ?? throw new Exception("no " + typeName + " on the object");
            SetMember(target, member, value, root);
        }

        static void SetMember(object target, string member, string value, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    if (!Cloner.ShouldCopy(f)) Debug.LogWarning($"{t.Name}.{member} is not a serialized field: copies will not keep it");
                    // A serialized event field the code leaves null is made by the serializer, as in Unity.
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(target) == null) f.SetValue(target, Activator.CreateInstance(f.FieldType));
                    if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType)) { AddListener((UnityEventBase)f.GetValue(target), value, root); return; }
                    f.SetValue(target, Convert(value, f.FieldType, root)); return;
                }
                var p = t.GetProperty(member, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (p != null && typeof(UnityEventBase).IsAssignableFrom(p.PropertyType)) { AddListener((UnityEventBase)p.GetValue(target), value, root); return; }
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, root)); return; }
            }
            throw new Exception("no member " + member);
        }

        // @path:Type.Method: a persistent call to that component's method (serialized, so Instantiate re-points it to the copy);
        // Method(@path:Type) passes that object as the argument.
        static void AddListener(UnityEventBase ev, string v, GameObject root)
        {
            Object argument = null;
            int paren = v.IndexOf("(@");
            if (paren > 0 && v.EndsWith(")"))
            {
                argument = Convert(v.Substring(paren + 1, v.Length - paren - 2), typeof(Object), root) as Object ?? throw new Exception("no " + v.Substring(paren + 1));
                v = v.Substring(0, paren);
            }
            int dot = v.LastIndexOf('.');
            if (!v.StartsWith("@") || v.IndexOf(':') < 0 || dot < v.IndexOf(':')) throw new Exception("a listener is written @path:Type.Method");
            var target = Convert(v.Substring(0, dot), typeof(Object), root) as Object ?? throw new Exception("no " + v.Substring(0, dot));
            ev.AddPersistentCall(target, v.Substring(dot + 1), argument);
        }

        // Splits at sep outside {...}.
        static List<string> SplitTop(string s, char sep)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i < s.Length && s[i] == '{') depth++;
                else if (i < s.Length && s[i] == '}') depth--;
                else if (i == s.Length || (s[i] == sep && depth == 0))
                {
                    string part = s.Substring(start, i - start).Trim();
                    if (part.Length > 0) parts.Add(part);
                    start = i + 1;
                }
            }
            return parts;
        }

        static object Convert(string v, Type t, GameObject root)
        {
            var inv = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return v.Replace("\\n", "\n");
            if (t.IsEnum) return Enum.Parse(t, v.Replace('|', ','), true);
            if (t == typeof(bool)) return bool.Parse(v);
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v, t, inv);
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var parts = v.StartsWith("{") ? SplitTop(v, ';').ToArray() : v.Length == 0 ? new string[0] : v.Split(v.Contains(';') ? ';' : ',');
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var p in parts) list.Add(Convert(p.Trim(), et, root));
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            if (v.StartsWith("{") && v.EndsWith("}") && !typeof(Object).IsAssignableFrom(t))
            {
                object o = Activator.CreateInstance(t, true);
                foreach (var pair in SplitTop(v.Substring(1, v.Length - 2), ' '))
                {
                    int eq = pair.IndexOf('=');
                    if (eq <= 0) throw new Exception("an element field is written name=value: '" + pair + "'");
                    SetMember(o, pair.Substring(0, eq), pair.Substring(eq + 1), root);
                }
                return o;
            }
            if (v.StartsWith("@"))
            {
                string[] ref_ = v.Substring(1).Split(':');
                string path = Norm(ref_[0]);
                var tr = path == "." ? root.m_Transform : root.m_Transform.Find(path) ?? throw new Exception("no object at " + path);
                if (ref_.Length > 1) return tr.gameObject.GetComponent(ResolveType(ref_[1]) ?? throw new Exception("unknown type " + ref_[1]));
                if (t == typeof(GameObject) || t == typeof(Object)) return tr.gameObject;
                return tr.gameObject.GetComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t)) return v.Length == 0 || v == "null" ? null : Load(v, t);
            float[] f = v.Split(',').Select(x => float.Parse(x.Trim(), inv)).ToArray();
            float F(int i) => i < f.Length ? f[i] : 0;
            if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
            if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
            if (t == typeof(Vector4)) return new Vector4(F(0), F(1), F(2), F(3));
            if (t == typeof(Color)) return new Color(F(0), F(1), F(2), f.Length > 3 ? f[3] : 1);
            if (t == typeof(Color32)) return new Color32((byte)F(0), (byte)F(1), (byte)F(2), (byte)(f.Length > 3 ? f[3] : 255));
            if (t == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(0), F(1), F(2));
            throw new Exception("cannot read a " + t.Name + " from '" + v + "'");
        }

        /// <summary>A component type by full or simple name across the loaded assemblies (the game's, Plugins, this one).</summary>
        internal static Type ResolveType(string name)
        {
            lock (TypeCache)
            {
                if (TypeCache.TryGetValue(name, out var t)) return t;
                foreach (var an in new[] { "SkyWar", "Plugins" })
                    try { AppDomain.CurrentDomain.Load(an); } catch { }
                var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } });
                var matches = all.Where(x => x.FullName == name || x.Name == name).Where(x => typeof(Component).IsAssignableFrom(x) || x == typeof(GameObject) || x.IsInterface)
                                 .OrderBy(x => x.FullName == name ? 0 : x.Namespace == null ? 1 : x.Namespace.StartsWith("UnityEngine") ? 2 : 3).ToList();
                if (matches.Count > 1 && matches[0].FullName != name) Debug.LogWarning($"component type '{name}' is ambiguous; using {matches[0].FullName}");
                return TypeCache[name] = matches.FirstOrDefault();
            }
        }
    }

    /// <summary>
    /// Unity's TextAsset can be built from a string and exposes its content through text and bytes;
    /// this stub takes only bytes and gives no way to read them back.
    /// </summary>
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(byte[] bytes) { m_Bytes = bytes; }
    }
}
