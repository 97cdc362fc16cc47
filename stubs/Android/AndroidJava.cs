// Stand-in for the Unity engine's Android Java bridge (not the real engine): there is no Java side here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A Java object off-device. Every call and field read goes through handlers by its name (the
    /// native plug-ins' behaviour, Phone.cs, is there). Each is logged; an unhandled one answers default
    /// (a fresh AndroidJavaObject where an object is asked, so chained calls never throw).
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly Dictionary<string, Func<AndroidJavaObject, object[], object>> handlers = Phone.Plugins();
        public readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) { return answer<T>(fieldName, new object[0]); }

        public T CallStatic<T>(string methodName, params object[] args) { return answer<T>(methodName, args); }

        public void Call(string methodName, params object[] args) { answer<object>(methodName, args); }

        public void Dispose() { }

        T answer<T>(string name, object[] args)
        {
            object r = null;
            Debug.Log("AndroidJava " + className + "." + name + "(" + string.Join(", ", args ?? new object[0]) + ")");
            if (handlers.TryGetValue(name, out Func<AndroidJavaObject, object[], object> h)) r = h(this, args);
            if (r == null && typeof(T) == typeof(AndroidJavaObject)) r = new AndroidJavaObject(name);
            return r == null ? default(T) : (T)r;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
