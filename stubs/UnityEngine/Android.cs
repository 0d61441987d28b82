// Stand-in for the Unity engine: AndroidJavaClass and AndroidJavaObject, the Java side of the ad SDKs. There is no
// Java here: each call prints one line and returns the default value.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string m_class;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_class = className;
            if (GetType() == typeof(AndroidJavaObject)) Print("new", args);
        }

        protected void Print(string call, object[] args)
        {
            string a = args == null ? "" : string.Join(", ", Array.ConvertAll(args, x => x == null ? "null" : x.ToString()));
            Console.WriteLine("[Java] " + m_class + " " + call + "(" + a + ")");
        }

        public T Call<T>(string methodName, params object[] args) { Print(methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
        public T GetStatic<T>(string fieldName) { Print("get " + fieldName, null); return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
