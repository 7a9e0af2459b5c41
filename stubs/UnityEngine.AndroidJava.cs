// Stand-in for the Android device behind the engine's Java bridge (AndroidJavaClass, AndroidJavaObject):
// there is no device, so each call on the activity or an SDK class is logged as "class.method(args)"
// and kept in Calls, and does nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        protected void Record(string methodName, object[] args)
        {
            var call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log(call);
        }

        public void Dispose() { }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // The static fields the game reads are the activity's.
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
    }
}
