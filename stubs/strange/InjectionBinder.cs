// Stand-in for StrangeIoC's injection binder (strange.extensions.injector.impl): a map from a type to the one
// instance injected wherever [Inject] asks for that type. The game's context fills it; Engine.Reset empties it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace strange.extensions.injector.impl
{
    public static class InjectionBinder
    {
        private static readonly Dictionary<Type, object> bindings = new Dictionary<Type, object>();

        static InjectionBinder()
        {
            Engine.ResetHooks.Add(Clear);
        }

        /// <summary>Injects this very instance wherever [Inject] asks for T.</summary>
        public static void Bind<T>(T instance)
        {
            Bind(typeof(T), instance);
        }

        /// <summary>Injects this very instance wherever [Inject] asks for the type.</summary>
        public static void Bind(Type type, object instance)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (instance == null || !type.IsInstanceOfType(instance))
            {
                throw new ArgumentException("InjectionBinder: the value bound to " + type.Name + " must be an instance of it");
            }
            bindings[type] = instance;
        }

        /// <summary>Forgets every binding.</summary>
        public static void Clear()
        {
            bindings.Clear();
        }

        /// <summary>
        /// Fills the [Inject] members of the target: a member whose type the view is gets the view, any other gets
        /// the instance bound to its type. A member with nothing bound is reported and left as it is.
        /// </summary>
        internal static void Inject(object target, object view)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (PropertyInfo p in t.GetProperties(flags))
                {
                    if (p.IsDefined(typeof(InjectAttribute), true) && p.CanWrite)
                    {
                        object value;
                        if (Resolve(p.PropertyType, view, target, p.Name, out value)) p.SetValue(target, value);
                    }
                }
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(InjectAttribute), true) && !f.IsInitOnly)
                    {
                        object value;
                        if (Resolve(f.FieldType, view, target, f.Name, out value)) f.SetValue(target, value);
                    }
                }
            }
        }

        private static bool Resolve(Type type, object view, object target, string member, out object value)
        {
            if (view != null && type.IsInstanceOfType(view))
            {
                value = view;
                return true;
            }
            if (bindings.TryGetValue(type, out value))
            {
                return true;
            }
            Debug.LogError("InjectionBinder: nothing is bound to " + type.FullName + " for " + target.GetType().Name + "." + member);
            return false;
        }
    }
}
