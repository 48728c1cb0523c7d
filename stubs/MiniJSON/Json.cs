// Stand-in for MiniJSON (outside code, not served by any registry), over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON {
    public static class Json {
        // Objects become Dictionary<string, object>, arrays List<object>, whole numbers long,
        // other numbers double; text that is not JSON gives null.
        public static object Deserialize(string json) {
            if (json == null) return null;
            try {
                // Text after one complete value makes the whole answer null here, where MiniJSON
                // returns that first value and ignores the rest.
                using (var doc = JsonDocument.Parse(json)) return ToObject(doc.RootElement);
            } catch (JsonException) {
                return null;
            }
        }

        static object ToObject(JsonElement e) {
            switch (e.ValueKind) {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) dict[p.Name] = ToObject(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var x in e.EnumerateArray()) list.Add(ToObject(x));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    long n;
                    if (e.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt64(out n)) return n;
                    return e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        // Dictionaries become objects, other enumerables arrays, enums and unknown types strings.
        public static string Serialize(object obj) {
            var stream = new MemoryStream();
            var options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var writer = new Utf8JsonWriter(stream, options)) Write(writer, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter w, object value) {
            if (value == null) {
                w.WriteNullValue();
            } else if (value is string s) {
                w.WriteStringValue(s);
            } else if (value is bool b) {
                w.WriteBooleanValue(b);
            } else if (value is IDictionary dict) {
                w.WriteStartObject();
                foreach (DictionaryEntry entry in dict) {
                    w.WritePropertyName(entry.Key.ToString());
                    Write(w, entry.Value);
                }
                w.WriteEndObject();
            } else if (value is IEnumerable list) {
                w.WriteStartArray();
                foreach (var x in list) Write(w, x);
                w.WriteEndArray();
            } else if (value is Enum) {
                w.WriteStringValue(value.ToString());
            } else {
                var code = Type.GetTypeCode(value.GetType());
                if (code >= TypeCode.SByte && code <= TypeCode.Int64) w.WriteNumberValue(Convert.ToInt64(value));
                else if (code == TypeCode.UInt64) w.WriteNumberValue((ulong)value);
                else if (code == TypeCode.Single) w.WriteNumberValue((float)value);
                else if (code == TypeCode.Double || code == TypeCode.Decimal) w.WriteNumberValue(Convert.ToDouble(value));
                else w.WriteStringValue(value.ToString());
            }
        }
    }
}
