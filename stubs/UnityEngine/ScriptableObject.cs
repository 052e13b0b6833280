// Stand-in for UnityEngine.ScriptableObject: CreateInstance gives the serializer's defaults and calls
// Awake and OnEnable, as Unity does.
using System;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Serialization.Create(type);
            Serialization.FillDefaults(so);
            so.WakeUp();
            return so;
        }

        internal void WakeUp()
        {
            CallMessage("Awake");
            CallMessage("OnEnable");
        }

        private void CallMessage(string name)
        {
            for (Type t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try
                {
                    m.Invoke(this, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
                return;
            }
        }
    }
}
