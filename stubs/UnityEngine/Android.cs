// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for Social, the
// sign-in service. The phone's native plugins are a device and a store that are not here: each
// call is written to the log, nothing calls back, nobody is signed in. Not the Unity engine.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Report("new", args);
        }

        void Report(string method, object[] args)
        {
            Debug.Log("Android: " + className + "." + method + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
        }

        static T Stand<T>(string name)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaClass(name) : default;
        }

        public T GetStatic<T>(string fieldName)
        {
            Report(fieldName, new object[0]);
            return Stand<T>(className + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Report(methodName, args);
            return Stand<T>(className + "." + methodName + "()");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Report(methodName, args);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social: nobody is signed in");
            callback(false);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard shown");
        }
    }
}
