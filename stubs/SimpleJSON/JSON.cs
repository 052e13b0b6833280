// Stand-in for the SimpleJSON plug-in (JSON.Parse, JSONNode, JSONArray, JSONClass), handed on to
// System.Text.Json. A missing key gives a node that equals null and reads as 0, false or "".
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// Parses with System.Text.Json and wraps a clone of the root, because elements of a disposed
    /// document cannot be read. Each indexer read wraps the element in a new node, so two reads of
    /// one key give nodes that == tells apart, unlike SimpleJSON, which keeps and returns the same
    /// node. Arrays become JSONArray, objects JSONClass, and anything missing is one shared node.
    /// </summary>
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                return JSONNode.From(document.RootElement.Clone());
            }
        }
    }

    public class JSONNode : IEnumerable<JSONNode>
    {
        protected readonly JsonElement element;
        protected readonly bool missing;

        protected JSONNode(JsonElement element, bool missing)
        {
            this.element = element;
            this.missing = missing;
        }

        internal static JSONNode From(JsonElement e)
        {
            if (e.ValueKind == JsonValueKind.Array) return new JSONArray(e);
            if (e.ValueKind == JsonValueKind.Object) return new JSONClass(e);
            return new JSONNode(e, false);
        }

        private static readonly JSONNode Missing = new JSONNode(default(JsonElement), true);

        /// <summary>
        /// The indexers only read here; SimpleJSON's indexers can also set values, adding keys or
        /// items.
        /// </summary>
        public virtual JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (!missing && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out child)) return From(child);
                return Missing;
            }
        }

        public virtual JSONNode this[int aIndex]
        {
            get
            {
                if (!missing && element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.GetArrayLength()) return From(element[aIndex]);
                return Missing;
            }
        }

        public virtual int Count
        {
            get
            {
                if (missing) return 0;
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                if (element.ValueKind == JsonValueKind.Object)
                {
                    int n = 0;
                    foreach (JsonProperty p in element.EnumerateObject()) n++;
                    return n;
                }
                return 0;
            }
        }

        public virtual string Value
        {
            get
            {
                if (missing) return string.Empty;
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number: return element.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    case JsonValueKind.Null: return "null";
                    default: return element.GetRawText();
                }
            }
        }

        public virtual int AsInt
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        public virtual float AsFloat
        {
            get
            {
                float f;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
            }
        }

        public virtual JSONArray AsArray { get { return this as JSONArray; } }

        public virtual IEnumerable<JSONNode> Children { get { yield break; } }

        public IEnumerator<JSONNode> GetEnumerator() { return Children.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString() { return missing ? string.Empty : element.GetRawText(); }

        public static implicit operator string(JSONNode d) { return ReferenceEquals(d, null) ? null : d.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.missing;
            if (b == null) return aNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement e) : base(e, false) { }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JsonElement e in element.EnumerateArray()) yield return From(e);
            }
        }
    }

    public class JSONClass : JSONNode
    {
        internal JSONClass(JsonElement e) : base(e, false) { }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JsonProperty p in element.EnumerateObject()) yield return From(p.Value);
            }
        }
    }
}
