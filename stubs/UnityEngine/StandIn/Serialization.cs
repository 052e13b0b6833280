// Part of the stand-in engine: Unity's serialization rules. Which fields are serialized (public or
// [SerializeField], not static, readonly or [NonSerialized], of a serializable type), the defaults Unity's
// serializer gives them (never-null arrays, lists, strings and [Serializable] classes), and the deep copy
// that Instantiate makes, re-pointing references to objects inside the cloned tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    public static class Serialization
    {
        /// <summary>
        /// Nesting stops past depth 7 here, while Unity's serializer allows 10 levels.
        /// </summary>
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> allFieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly engineAssembly = typeof(Object).Assembly;

        /// <summary>The fields Unity serializes for a type, base classes included.</summary>
        public static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                FieldInfo[] cached;
                if (fieldCache.TryGetValue(type, out cached)) return cached;
                List<FieldInfo> result = new List<FieldInfo>();
                foreach (FieldInfo f in DeclaredFields(type))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    result.Add(f);
                }
                cached = result.ToArray();
                fieldCache[type] = cached;
                return cached;
            }
        }

        private static IEnumerable<FieldInfo> DeclaredFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        /// <summary>Fields an engine or plug-in stand-in copies on Instantiate: all but delegates and [NonSerialized].</summary>
        private static FieldInfo[] StandInFields(Type type)
        {
            lock (allFieldCache)
            {
                FieldInfo[] cached;
                if (allFieldCache.TryGetValue(type, out cached)) return cached;
                List<FieldInfo> result = new List<FieldInfo>();
                foreach (FieldInfo f in DeclaredFields(type))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    result.Add(f);
                }
                cached = result.ToArray();
                allFieldCache[type] = cached;
                return cached;
            }
        }

        public static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"))) return false;
            return t.IsSerializable || t.GetCustomAttributes(typeof(SerializableAttribute), false).Length > 0;
        }

        private static bool IsElementType(Type t)
        {
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) return false;
            return IsSerializableType(t);
        }

        /// <summary>A new instance the way Unity's serializer makes one: the parameterless constructor if any.</summary>
        public static object Create(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>Gives null serialized fields the values Unity's serializer gives them.</summary>
        public static void FillDefaults(object obj) { FillDefaults(obj, 0); }

        private static void FillDefaults(object obj, int depth)
        {
            if (obj == null || depth > MaxDepth) return;
            if (obj.GetType().Assembly == engineAssembly && obj is Component) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null || f.FieldType.IsValueType) continue;
                object value = DefaultFor(f.FieldType, depth);
                if (value != null) f.SetValue(obj, value);
            }
        }

        private static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (typeof(Object).IsAssignableFrom(t)) return null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (depth >= MaxDepth) return null;
            object value = Create(t);
            FillDefaults(value, depth + 1);
            return value;
        }

        /// <summary>Copies what Instantiate copies from one component (or ScriptableObject) to its clone.</summary>
        public static void CopyFields(object from, object to, Func<Object, Object> remap)
        {
            Type type = from.GetType();
            FieldInfo[] fields = type.Assembly == engineAssembly ? StandInFields(type) : SerializedFields(type);
            foreach (FieldInfo f in fields)
            {
                f.SetValue(to, CopyValue(f.GetValue(from), remap, 0, type.Assembly == engineAssembly));
            }
        }

        private static object CopyValue(object value, Func<Object, Object> remap, int depth, bool standIn)
        {
            // Null copies as null here, while Unity's clone goes through its serializer and gets
            // an empty string, array or list, or a new [Serializable] object, for such a field.
            if (value == null) return null;
            Object unityObject = value as Object;
            if (unityObject != null) return remap(unityObject);
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (depth > MaxDepth) return value;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), remap, depth + 1, standIn), i);
                return copy;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
            {
                object copy = Activator.CreateInstance(t);
                MethodInfo add = t.GetMethod("Add");
                foreach (object item in (IEnumerable)value) add.Invoke(copy, new[] { CopyValue(item, remap, depth + 1, standIn) });
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary source = (IDictionary)value;
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in source) copy[e.Key] = CopyValue(e.Value, remap, depth + 1, standIn);
                return copy;
            }
            UnityEventBase unityEvent = value as UnityEventBase;
            if (unityEvent != null) return unityEvent.CloneWith(remap);
            if (t.Assembly == typeof(object).Assembly) return value;
            if (!standIn && !IsSerializableType(t)) return null;
            // The copy is made of the value's runtime type, so a subclass instance in a field
            // stays a subclass; Unity's serializer, without [SerializeReference], stores the value
            // by the field's declared type and clones it as that type.
            object result = t.IsValueType ? value : Create(t);
            FieldInfo[] fields = t.Assembly == engineAssembly ? StandInFields(t) : SerializedFields(t);
            foreach (FieldInfo f in fields)
            {
                f.SetValue(result, CopyValue(f.GetValue(value), remap, depth + 1, standIn || t.Assembly == engineAssembly));
            }
            return result;
        }
    }

    /// <summary>Instantiate: clones a GameObject tree with its components, or a ScriptableObject.</summary>
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceObject = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null) sourceObject = sourceComponent.gameObject;
            if (sourceObject == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone;
            Engine.BeginDefer();
            try
            {
                clone = CloneTree(sourceObject, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    Component from = pair.Key as Component;
                    if (from == null || from is Transform) continue;
                    Serialization.CopyFields(from, pair.Value, o =>
                    {
                        Object mapped;
                        return o != null && map.TryGetValue(o, out mapped) ? mapped : o;
                    });
                }
                clone.name = sourceObject.name + "(Clone)";
                Transform t = clone.transform;
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                    if (parent != null) t.SetParent(parent, true);
                }
                else if (parent != null)
                {
                    if (worldSpace)
                    {
                        t.position = sourceObject.transform.position;
                        t.rotation = sourceObject.transform.rotation;
                    }
                    t.SetParent(parent, worldSpace);
                }
                else if (sourceObject.transform.parent != null)
                {
                    t.position = sourceObject.transform.position;
                    t.rotation = sourceObject.transform.rotation;
                }
            }
            finally
            {
                Engine.EndDefer();
            }
            return sourceComponent != null ? map[sourceComponent] : clone;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            RectTransform rect = source.transform as RectTransform;
            if (rect != null) ((RectTransform)clone.AddComponent(typeof(RectTransform))).CopyLayoutFrom(rect);
            clone.activeSelfFlag = source.activeSelfFlag;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = clone.AttachComponent(c.GetType());
                copy.isAssetFlag = clone.isAsset;
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
                Engine.ComponentAdded(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.destroyed) continue;
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(clone.transform, false);
            }
            return clone;
        }

        private static Object CloneAsset(Object original)
        {
            Object copy = (Object)Serialization.Create(original.GetType());
            Serialization.CopyFields(original, copy, o => o);
            copy.name = original.name + "(Clone)";
            ScriptableObject so = copy as ScriptableObject;
            if (so != null) so.WakeUp();
            return copy;
        }
    }
}
