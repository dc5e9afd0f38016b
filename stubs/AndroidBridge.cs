// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no device.
// The activity prints each call and keeps it in calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Console.WriteLine("Android: " + call);
            calls.Add(call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return (T)(object)currentActivity; }
    }
}
