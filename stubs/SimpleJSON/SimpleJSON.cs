// Stand-in for the SimpleJSON library: a JSON tree with its lenient reads (a missing key reads as
// an empty node, a value that is not a number reads as 0). Parsing is handed to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual JSONNode this[int index] { get { return new JSONNode(); } set { } }
        public virtual JSONNode this[string key] { get { return new JSONNode(); } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual void Add(string key, JSONNode item) { }
        public void Add(JSONNode item) { Add("", item); }

        public virtual int AsInt
        {
            get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)v : 0; }
        }
        public virtual float AsFloat
        {
            get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0; }
        }
        public virtual bool AsBool
        {
            get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); }
        }
        public JSONArray AsArray { get { return this as JSONArray; } }
        public JSONClass AsObject { get { return this as JSONClass; } }

        public static implicit operator JSONNode(string s) { return new JSONData(s); }
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        public override string ToString() { return ""; }

        public static JSONNode Parse(string json) { return From(JsonNode.Parse(json)); }
        static JSONNode From(JsonNode n)
        {
            if (n is JsonObject o)
            {
                JSONClass c = new JSONClass();
                foreach (KeyValuePair<string, JsonNode> p in o) c.Add(p.Key, From(p.Value));
                return c;
            }
            if (n is JsonArray a)
            {
                JSONArray arr = new JSONArray();
                foreach (JsonNode e in a) arr.Add(From(e));
                return arr;
            }
            if (n == null) return new JSONData("null", true);
            System.Text.Json.JsonValueKind k = n.GetValueKind();
            if (k == System.Text.Json.JsonValueKind.String) return new JSONData(n.GetValue<string>());
            return new JSONData(n.ToJsonString(), true);
        }
        internal static string Quote(string s) { return System.Text.Json.JsonSerializer.Serialize(s); }
    }

    public class JSONData : JSONNode
    {
        string data;
        readonly bool literal;
        public JSONData(string v) { data = v; }
        internal JSONData(string v, bool literal) { data = v; this.literal = literal; }
        public override string Value { get { return data; } set { data = value; } }
        /// <summary>
        /// Numbers, booleans and null read by Parse are written back bare here, while SimpleJSON's
        /// JSONData quotes every value it writes.
        /// </summary>
        public override string ToString() { return literal ? data : Quote(data); }
    }

    public class JSONArray : JSONNode, IEnumerable
    {
        readonly List<JSONNode> list = new List<JSONNode>();
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < list.Count ? list[index] : new JSONNode(); }
            set { if (index >= 0 && index < list.Count) list[index] = value; else list.Add(value); }
        }
        public override int Count { get { return list.Count; } }
        public override void Add(string key, JSONNode item) { list.Add(item); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        public override string ToString() { return "[" + string.Join(",", list.Select(n => n.ToString())) + "]"; }
    }

    public class JSONClass : JSONNode, IEnumerable
    {
        readonly List<KeyValuePair<string, JSONNode>> dict = new List<KeyValuePair<string, JSONNode>>();
        int IndexOf(string key) { return dict.FindIndex(p => p.Key == key); }
        public override JSONNode this[string key]
        {
            // A missing key gives a new node tied to nothing, so an assignment into it, as in
            // node["a"]["b"] = x, is lost; SimpleJSON returns a lazy creator that adds the key to
            // this object when assigned.
            get { int i = IndexOf(key); return i >= 0 ? dict[i].Value : new JSONNode(); }
            set { int i = IndexOf(key); if (i >= 0) dict[i] = new KeyValuePair<string, JSONNode>(key, value); else dict.Add(new KeyValuePair<string, JSONNode>(key, value)); }
        }
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < dict.Count ? dict[index].Value : new JSONNode(); }
            set { if (index >= 0 && index < dict.Count) dict[index] = new KeyValuePair<string, JSONNode>(dict[index].Key, value); }
        }
        public override int Count { get { return dict.Count; } }
        public override void Add(string key, JSONNode item)
        {
            // An empty or null key is kept as an empty key, and each such Add appends another
            // entry; SimpleJSON stores such an item under a new GUID key instead.
            if (!string.IsNullOrEmpty(key) && IndexOf(key) >= 0) this[key] = item;
            else dict.Add(new KeyValuePair<string, JSONNode>(key ?? "", item));
        }
        public IEnumerable<string> keys { get { return dict.Select(p => p.Key); } }
        public IEnumerator GetEnumerator() { return dict.GetEnumerator(); }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < dict.Count; i++)
                sb.Append(i > 0 ? "," : "").Append(Quote(dict[i].Key)).Append(':').Append(dict[i].Value.ToString());
            return sb.Append('}').ToString();
        }
    }
}
