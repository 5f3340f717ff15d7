// Stand-in for the Unity engine (not the engine): UnityEngine.Object with Unity's "fake null" for destroyed objects.
using System;
using System.Threading;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int s_NextId;
        [NonSerialized] readonly int m_InstanceID = Interlocked.Increment(ref s_NextId);
        [NonSerialized] internal bool m_Destroyed;
        internal string m_Name = "";

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get => this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name;
            set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }


        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => m_InstanceID;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Destroys at the end of the current frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (obj != null) EngineLoop.ScheduleDestroy(obj, t); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored, so anything is destroyed at once; Unity
        /// refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (obj != null) EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false);
    }
}
