// Stand-in for SimpleJSON (namespace SimpleJSON): the members the scripts call, handed on to
// System.Text.Json. A missing key or index gives an empty node (Value "", numbers 0, AsArray an
// empty array, AsBool false), as SimpleJSON does.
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

    public class JSONNode
    {
        // Undefined for a missing key or index.
        protected readonly JsonElement e;
        internal JSONNode(JsonElement e) { this.e = e; }

        internal static JSONNode Wrap(JsonElement e) { return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e); }
        internal static JSONNode Missing() { return new JSONNode(default(JsonElement)); }

        public JSONNode this[string aKey]
        {
            get { JsonElement v; return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(aKey, out v) ? Wrap(v) : Missing(); }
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

        double AsDouble { get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; } }
        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }
        public bool AsBool { get { return e.ValueKind == JsonValueKind.True; } }
        // This node as an array; a missing node gives an empty array, any other kind null.
        public JSONArray AsArray
        {
            get { return this as JSONArray ?? (e.ValueKind == JsonValueKind.Undefined ? (JSONArray)JSON.Parse("[]") : null); }
        }
    }

    // The scripts index, count and enumerate only arrays.
    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        internal JSONArray(JsonElement e) : base(e) { }

        public JSONNode this[int aIndex]
        {
            get { return aIndex < 0 || aIndex >= Count ? Missing() : Wrap(e[aIndex]); }
        }

        public int Count { get { return e.GetArrayLength(); } }

        public IEnumerator<JSONNode> GetEnumerator() { return e.EnumerateArray().Select(Wrap).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
