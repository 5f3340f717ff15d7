// Stand-in for the Unity engine (not the engine): the Android Java bridge. There is no device here: constructing
// never throws, every call logs one line and returns the default value (so nothing can confirm a purchase).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_ClassName;
        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; Note("new", args); }
        protected void Note(string what, object[] args) =>
            Debug.Log("AndroidJava (no device) " + m_ClassName + "." + what + "(" + string.Join(", ", args ?? new object[0]) + ")");

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { Note(methodName, args); return default(ReturnType); }
        public void CallStatic(string methodName, params object[] args) => Note(methodName, args);
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Note(methodName, args); return default(ReturnType); }
        public FieldType GetStatic<FieldType>(string fieldName) { Note(fieldName, null); return default(FieldType); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
