// Stand-in for UnityEngine.JsonUtility, handed on to Newtonsoft.Json with Unity's rules: only the fields Unity
// serializes (public or [SerializeField], of [Serializable] types; no properties, no dictionaries), enums as
// numbers, [NonSerialized] skipped, null strings, arrays and classes written as empty values, references to
// engine objects written as {"instanceID":n}, and FromJsonOverwrite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            FloatParseHandling = FloatParseHandling.Double,
            Converters = { new UnityObjectConverter() }
        };

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            if (obj is Object)
            {
                // an engine object at the root is written by its fields; below the root it is a reference
                ISerializationCallbackReceiver receiver = obj as ISerializationCallbackReceiver;
                if (receiver != null) receiver.OnBeforeSerialize();
                JsonSerializer serializer = JsonSerializer.Create(settings);
                JObject fields = new JObject();
                foreach (FieldInfo f in Serialization.SerializedFields(obj.GetType()))
                {
                    object value = new UnityValueProvider(f).GetValue(obj);
                    fields[f.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
                }
                return fields.ToString(prettyPrint ? Formatting.Indented : Formatting.None);
            }
            // Any value that is not an engine object goes to Newtonsoft as it stands, so in this
            // stub a top-level array or list is written as a JSON array, unlike Unity's
            // JsonUtility, which writes {} for them.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            object result = Serialization.Create(type);
            JsonConvert.PopulateObject(json, result, settings);
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                contract.DefaultCreator = () => Serialization.Create(objectType);
                contract.DefaultCreatorNonPublic = false;
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    contract.OnSerializingCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    contract.OnDeserializedCallbacks.Add((o, context) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return contract;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (!objectType.IsPrimitive && !objectType.IsEnum && objectType != typeof(string) && !objectType.IsArray
                    && !typeof(IList).IsAssignableFrom(objectType) && !typeof(Object).IsAssignableFrom(objectType)
                    && objectType.Assembly != typeof(object).Assembly)
                {
                    return CreateObjectContract(objectType);
                }
                return base.CreateContract(objectType);
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                List<JsonProperty> result = new List<JsonProperty>();
                foreach (FieldInfo f in Serialization.SerializedFields(type))
                {
                    JsonProperty p = base.CreateProperty(f, memberSerialization);
                    p.PropertyName = f.Name;
                    p.Readable = true;
                    p.Writable = true;
                    p.ValueProvider = new UnityValueProvider(f);
                    p.ObjectCreationHandling = ObjectCreationHandling.Replace;
                    result.Add(p);
                }
                return result;
            }
        }

        /// <summary>Writes what Unity writes for nulls: "" for strings, [] for arrays and lists, a default object for classes.</summary>
        private sealed class UnityValueProvider : IValueProvider
        {
            private readonly FieldInfo field;

            public UnityValueProvider(FieldInfo field) { this.field = field; }

            public object GetValue(object target)
            {
                object value = field.GetValue(target);
                if (value != null) return value;
                Type t = field.FieldType;
                if (t == typeof(string)) return string.Empty;
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (typeof(Object).IsAssignableFrom(t)) return null;
                if (typeof(IList).IsAssignableFrom(t)) return Activator.CreateInstance(t);
                object created = Serialization.Create(t);
                Serialization.FillDefaults(created);
                return created;
            }

            public void SetValue(object target, object value) { field.SetValue(target, value); }
        }

        private sealed class UnityObjectConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                Object o = value as Object;
                writer.WriteStartObject();
                writer.WritePropertyName("instanceID");
                writer.WriteValue(o == null ? 0 : o.GetInstanceID());
                writer.WriteEndObject();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                serializer.Deserialize(reader);
                return existingValue;
            }
        }
    }
}
