// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvents. Runtime listeners come from
// AddListener; persistent listeners (the inspector's target object and method name) are set by the host's
// scene builders with AddPersistentListener and are copied, re-pointed, by Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        private List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();

        /// <summary>What the inspector would wire: a method, by name, of a component or object.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new KeyValuePair<Object, string>(target, methodName));
        }

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (KeyValuePair<Object, string> call in persistentCalls)
            {
                copy.persistentCalls.Add(new KeyValuePair<Object, string>(remap(call.Key), call.Value));
            }
            return copy;
        }

        protected void InvokePersistent(object[] args)
        {
            foreach (KeyValuePair<Object, string> call in persistentCalls.ToArray())
            {
                Object target = call.Key;
                if (target == null) continue;
                Behaviour behaviour = target as Behaviour;
                GameObject go = target as GameObject;
                MethodInfo method = FindMethod(target.GetType(), call.Value, args.Length);
                if (method == null)
                {
                    // On a missing method the call falls back to SendMessage for a GameObject
                    // target, which Unity's persistent calls do not do.
                    if (go != null) go.SendMessage(call.Value, SendMessageOptions.DontRequireReceiver);
                    continue;
                }
                try
                {
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e, target);
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            MethodInfo fallback = null;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount) return m;
                    if (n == 0) fallback = m;
                }
            }
            return fallback;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
