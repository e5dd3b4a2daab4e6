// Stand-in for Unity's AndroidJavaObject: the Android device, a plain stand-in. There is no Java here: each call is printed
// to the log, an object asked for (the activity, its package manager) is another such object, any other answer is the
// type's default, no other app is installed on this device (a launch intent is null), and the device allows the app's
// notifications (IsLocalPushNotificationEnabled).
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Answer<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName, null);
        }

        public void Dispose()
        {
        }

        private T Answer<T>(string member, object[] args)
        {
            Debug.Log(string.Format("Android: {0}.{1}({2})", className, member,
                args == null ? "" : string.Join(", ", args.Select(a => a == null ? "null" : a.ToString()))));
            if (typeof(T) == typeof(AndroidJavaObject) && member != "getLaunchIntentForPackage")
            {
                return (T)(object)new AndroidJavaObject(className + "." + member);
            }
            if (member == "IsLocalPushNotificationEnabled")
            {
                return (T)(object)true;
            }
            return default(T);
        }
    }
}
