// Stand-in for LitJson (not served by NuGet): JsonData and JsonMapper on System.Text.Json, keeping the LitJson
// rules this client relies on: indexers by key and by position, a missing key throws, a JSON null reads as null,
// Contains(key), Count, ToJson(), ToString() of the value, implicit conversions from int/long/double/bool/string
// and an explicit one back to bool, and Equals true only for the same kind and value. Not LitJson's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    public enum JsonType { None, Object, Array, String, Int, Long, Double, Boolean }

    public class JsonData
    {
        private JsonType m_eType;
        private object m_objValue;
        private Dictionary<string, JsonData> m_dicObject;
        private List<string> m_listKeys;
        private List<JsonData> m_listArray;

        public JsonData() { }
        public JsonData(bool b) { m_eType = JsonType.Boolean; m_objValue = b; }
        public JsonData(int i) { m_eType = JsonType.Int; m_objValue = i; }
        public JsonData(long l) { m_eType = JsonType.Long; m_objValue = l; }
        public JsonData(double d) { m_eType = JsonType.Double; m_objValue = d; }
        public JsonData(string s) { m_eType = JsonType.String; m_objValue = s; }

        public bool IsObject { get { return m_eType == JsonType.Object; } }

        public void SetJsonType(JsonType type)
        {
            if (m_eType == type) return;
            m_eType = type;
            if (type == JsonType.Object) { m_dicObject = new Dictionary<string, JsonData>(); m_listKeys = new List<string>(); }
            if (type == JsonType.Array) m_listArray = new List<JsonData>();
        }

        public int Count
        {
            get
            {
                if (m_eType == JsonType.Array) return m_listArray.Count;
                if (m_eType == JsonType.Object) return m_dicObject.Count;
                throw new InvalidOperationException("Instance of JsonData is not a list or a dictionary");
            }
        }

        public ICollection<string> Keys { get { SetJsonType(m_eType == JsonType.None ? JsonType.Object : m_eType); return m_listKeys; } }

        public bool Contains(string key) { return m_eType == JsonType.Object && m_dicObject.ContainsKey(key); }

        public JsonData this[string key]
        {
            get
            {
                if (m_eType != JsonType.Object) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                return m_dicObject[key];
            }
            set
            {
                if (m_eType == JsonType.None) SetJsonType(JsonType.Object);
                if (m_eType != JsonType.Object) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                if (!m_dicObject.ContainsKey(key)) m_listKeys.Add(key);
                m_dicObject[key] = value;
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (m_eType == JsonType.Array) return m_listArray[index];
                if (m_eType == JsonType.Object) return m_dicObject[m_listKeys[index]];
                throw new InvalidOperationException("Instance of JsonData is not a list");
            }
            set
            {
                if (m_eType == JsonType.Array) m_listArray[index] = value;
                else if (m_eType == JsonType.Object) m_dicObject[m_listKeys[index]] = value;
                else throw new InvalidOperationException("Instance of JsonData is not a list");
            }
        }



        public static implicit operator JsonData(bool b) { return new JsonData(b); }
        public static implicit operator JsonData(int i) { return new JsonData(i); }
        public static implicit operator JsonData(long l) { return new JsonData(l); }
        public static implicit operator JsonData(double d) { return new JsonData(d); }
        public static implicit operator JsonData(string s) { return new JsonData(s); }

        public static explicit operator bool(JsonData d) { return d.Expect<bool>(JsonType.Boolean); }

        private T Expect<T>(JsonType type)
        {
            if (m_eType != type) throw new InvalidCastException("Instance of JsonData doesn't hold a " + type);
            return (T)m_objValue;
        }

        public bool Equals(JsonData x)
        {
            if (x == null || x.m_eType != m_eType) return false;
            switch (m_eType)
            {
                case JsonType.None: return true;
                case JsonType.Object: return ReferenceEquals(m_dicObject, x.m_dicObject);
                case JsonType.Array: return ReferenceEquals(m_listArray, x.m_listArray);
                default: return m_objValue.Equals(x.m_objValue);
            }
        }
        public override bool Equals(object obj) { return obj is JsonData d && Equals(d); }
        public override int GetHashCode() { return m_objValue != null ? m_objValue.GetHashCode() : base.GetHashCode(); }

        public override string ToString()
        {
            switch (m_eType)
            {
                case JsonType.Object: return "JsonData object";
                case JsonType.Array: return "JsonData array";
                // Formats with the invariant culture, so 1.5 prints as "1.5" everywhere; LitJson
                // uses the current culture, which gives "1,5" under a comma-decimal locale.
                case JsonType.Double: return ((double)m_objValue).ToString(CultureInfo.InvariantCulture);
                case JsonType.None: return "Uninitialized JsonData";
                default: return Convert.ToString(m_objValue, CultureInfo.InvariantCulture);
            }
        }

        public string ToJson()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    Write(this, w);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static void Write(JsonData d, Utf8JsonWriter w)
        {
            if (d == null) { w.WriteNullValue(); return; }
            switch (d.m_eType)
            {
                case JsonType.Object:
                    w.WriteStartObject();
                    foreach (string k in d.m_listKeys) { w.WritePropertyName(k); Write(d.m_dicObject[k], w); }
                    w.WriteEndObject(); break;
                case JsonType.Array:
                    w.WriteStartArray();
                    foreach (JsonData item in d.m_listArray) Write(item, w);
                    w.WriteEndArray(); break;
                case JsonType.String: w.WriteStringValue((string)d.m_objValue); break;
                case JsonType.Int: w.WriteNumberValue((int)d.m_objValue); break;
                case JsonType.Long: w.WriteNumberValue((long)d.m_objValue); break;
                case JsonType.Double: w.WriteNumberValue((double)d.m_objValue); break;
                case JsonType.Boolean: w.WriteBooleanValue((bool)d.m_objValue); break;
                default: w.WriteNullValue(); break;
            }
        }


        internal static JsonData FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData o = new JsonData(); o.SetJsonType(JsonType.Object);
                    foreach (JsonProperty p in e.EnumerateObject()) o[p.Name] = FromElement(p.Value);
                    return o;
                case JsonValueKind.Array:
                    JsonData a = new JsonData(); a.SetJsonType(JsonType.Array);
                    foreach (JsonElement item in e.EnumerateArray()) a.m_listArray.Add(FromElement(item));
                    return a;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    if (e.TryGetInt32(out int i)) return i;
                    if (e.TryGetInt64(out long l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    public class JsonException : Exception
    {
        public JsonException(string message, Exception inner) : base(message, inner) { }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                    return JsonData.FromElement(doc.RootElement);
            }
            catch (System.Text.Json.JsonException e)
            {
                throw new JsonException("Invalid JSON: " + e.Message, e);
            }
        }
    }
}
