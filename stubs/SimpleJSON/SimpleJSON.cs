// Stand-in for SimpleJSON (namespace SimpleJSON): the members the scripts call, handed on to
// System.Text.Json. A missing key or index gives an empty node (Value "", numbers 0, AsArray an
// empty array), as SimpleJSON does.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
                return JSONNode.Wrap(doc.RootElement.Clone());
        }
    }

    public class JSONNode : IEnumerable<JSONNode>
    {
        // Undefined for a missing key or index.
        protected readonly JsonElement e;
        internal JSONNode(JsonElement e) { this.e = e; }

        internal static JSONNode Wrap(JsonElement e) { return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e); }
        static JSONNode Missing() { return new JSONNode(default(JsonElement)); }

        public JSONNode this[string aKey]
        {
            get { JsonElement v; return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(aKey, out v) ? Wrap(v) : Missing(); }
        }
        public JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= Count) return Missing();
                return e.ValueKind == JsonValueKind.Array ? Wrap(e[aIndex]) : Wrap(e.EnumerateObject().ElementAt(aIndex).Value);
            }
        }

        public int Count
        {
            get { return e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : e.ValueKind == JsonValueKind.Object ? e.EnumerateObject().Count() : 0; }
        }

        // Strings give their text, numbers and booleans their literal, arrays, objects and missing nodes "".
        public string Value
        {
            get
            {
                switch (e.ValueKind)
                {
                    case JsonValueKind.String: return e.GetString();
                    case JsonValueKind.Number: case JsonValueKind.True: case JsonValueKind.False: return e.GetRawText();
                    default: return "";
                }
            }
        }

        public double AsDouble { get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; } }
        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }
        public bool AsBool { get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); } }
        // This node as an array; a missing node gives an empty array, any other kind null.
        public JSONArray AsArray
        {
            get { return this as JSONArray ?? (e.ValueKind == JsonValueKind.Undefined ? (JSONArray)JSON.Parse("[]") : null); }
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            if (e.ValueKind == JsonValueKind.Array) return e.EnumerateArray().Select(Wrap).GetEnumerator();
            if (e.ValueKind == JsonValueKind.Object) return e.EnumerateObject().Select(p => Wrap(p.Value)).GetEnumerator();
            return Enumerable.Empty<JSONNode>().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString() { return e.ValueKind == JsonValueKind.Undefined ? "" : e.GetRawText(); }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement e) : base(e) { }
    }
}
