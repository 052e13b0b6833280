// Stand-in for UnityEngine.AndroidJavaObject, AndroidJavaClass and AndroidJavaRunnable: there is no Java here, so
// calls do nothing and return defaults, except what a toast needs: runOnUiThread runs its runnable at once, and
// Toast.makeText(context, text, duration).show() writes "Toast: " and the text to the log.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        private readonly object[] values;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className ?? string.Empty;
            values = args ?? new object[0];
        }

        public void Call(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            foreach (object arg in args)
            {
                AndroidJavaRunnable runnable = arg as AndroidJavaRunnable;
                if (runnable != null && methodName == "runOnUiThread") runnable();
            }
            if (className == "android.widget.Toast" && methodName == "show")
            {
                Debug.Log("Toast: " + (values.Length > 0 ? TextOf(values[0]) : string.Empty));
            }
        }

        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName + "()"); }

        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            if (className == "android.widget.Toast" && methodName == "makeText" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("android.widget.Toast", args.Length > 1 ? TextOf(args[1]) : string.Empty);
            }
            return Answer<T>(methodName + "()");
        }

        public void Dispose() { }

        /// <summary>What a Java member gives back here: an opaque object for object types, the default otherwise.</summary>
        private T Answer<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }

        /// <summary>A java.lang.String made from a C# string gives that string back; other values their text.</summary>
        private static string TextOf(object value)
        {
            AndroidJavaObject javaObject = value as AndroidJavaObject;
            if (javaObject != null)
            {
                return javaObject.values.Length > 0 && javaObject.className == "java.lang.String" ? TextOf(javaObject.values[0]) : string.Empty;
            }
            return value == null ? string.Empty : value.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
