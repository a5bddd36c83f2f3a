// Stand-in for SimpleJson, the JSON helper that ships with the Pomelo .NET client (not in the commit).
// Parsing is handed on to System.Text.Json: objects become JsonObject, arrays JsonArray,
// whole numbers long, other numbers double, true/false bool, null null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJson
{
    /// <summary>A JSON object: a dictionary that keeps the order its keys were added in.</summary>
    public class JsonObject : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly List<string> _keys = new List<string>();

        public object this[string key]
        {
            get { return _values[key]; }
            set
            {
                if (!_values.ContainsKey(key)) _keys.Add(key);
                _values[key] = value;
            }
        }

        public ICollection<string> Keys { get { return _keys.ToArray(); } }

        public ICollection<object> Values { get { return _keys.ConvertAll(k => _values[k]); } }

        public int Count { get { return _keys.Count; } }

        public bool IsReadOnly { get { return false; } }

        public void Add(string key, object value)
        {
            _values.Add(key, value);
            _keys.Add(key);
        }

        public void Add(KeyValuePair<string, object> item) { Add(item.Key, item.Value); }

        public bool ContainsKey(string key) { return _values.ContainsKey(key); }

        public bool Remove(string key)
        {
            if (!_values.Remove(key)) return false;
            _keys.Remove(key);
            return true;
        }

        public bool Remove(KeyValuePair<string, object> item) { return Contains(item) && Remove(item.Key); }

        public bool TryGetValue(string key, out object value) { return _values.TryGetValue(key, out value); }

        public void Clear()
        {
            _values.Clear();
            _keys.Clear();
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            return _values.TryGetValue(item.Key, out var v) && Equals(v, item.Value);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            foreach (var pair in this) array[arrayIndex++] = pair;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var key in _keys.ToArray()) yield return new KeyValuePair<string, object>(key, _values[key]);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    /// <summary>A JSON array.</summary>
    public class JsonArray : List<object>
    {
        public JsonArray() { }

        public JsonArray(int capacity) : base(capacity) { }

        public override string ToString() { return SimpleJson.SerializeObject(this); }
    }

    public static class SimpleJson
    {
        public static object DeserializeObject(string json)
        {
            // Malformed text throws System.Text.Json's JsonException here, where SimpleJson throws
            // a SerializationException.
            using (var doc = JsonDocument.Parse(json))
                return Convert(doc.RootElement);
        }

        public static T DeserializeObject<T>(string json)
        {
            // This is only a cast, so T must be the parsed type itself (JsonObject, JsonArray,
            // string, long, double or bool). SimpleJson instead maps the parsed value onto the
            // fields and properties of T.
            return (T)DeserializeObject(json);
        }

        public static string SerializeObject(object value)
        {
            var sb = new StringBuilder();
            Write(sb, value);
            return sb.ToString();
        }

        private static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonObject();
                    foreach (var p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JsonArray();
                    foreach (var item in e.EnumerateArray()) arr.Add(Convert(item));
                    return arr;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    if (e.TryGetInt64(out long l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(StringBuilder sb, object value)
        {
            switch (value)
            {
                case null:
                    sb.Append("null");
                    break;
                case string s:
                    sb.Append(JsonSerializer.Serialize(s));
                    break;
                case bool b:
                    sb.Append(b ? "true" : "false");
                    break;
                case Enum en:
                    sb.Append(System.Convert.ToInt64(en).ToString(CultureInfo.InvariantCulture));
                    break;
                case IDictionary<string, object> dict:
                    sb.Append('{');
                    var first = true;
                    foreach (var pair in dict)
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        sb.Append(JsonSerializer.Serialize(pair.Key)).Append(':');
                        Write(sb, pair.Value);
                    }
                    sb.Append('}');
                    break;
                case IEnumerable list:
                    sb.Append('[');
                    var firstItem = true;
                    foreach (var item in list)
                    {
                        if (!firstItem) sb.Append(',');
                        firstItem = false;
                        Write(sb, item);
                    }
                    sb.Append(']');
                    break;
                case IFormattable number:
                    sb.Append(number.ToString(null, CultureInfo.InvariantCulture));
                    break;
                default:
                    // Any other object is written as its ToString text in quotes, while SimpleJson
                    // writes it as a JSON object of its public fields and properties.
                    sb.Append(JsonSerializer.Serialize(value.ToString()));
                    break;
            }
        }
    }
}
