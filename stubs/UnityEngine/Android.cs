// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass and AndroidJavaObject. There is no Java side:
// every call is logged through Debug.Log and answers nothing; a plugin's answer only ever comes from a
// GameObject.SendMessage made by the host or a test.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Log(methodName, args); }

        // Hands back an object standing for that Java class; any other return type answers its default.
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log(methodName, args);
            if (typeof(ReturnType) == typeof(AndroidJavaObject)) return (ReturnType)(object)new AndroidJavaObject(className);
            return default(ReturnType);
        }

        void Log(string methodName, object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args, arg => arg == null ? "null" : arg.ToString())) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
