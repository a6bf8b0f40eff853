// Stand-in for the PlayFab SDK's JSON helpers (PlayFab.Json, PlayFab.SimpleJson), handing on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using PlayFab.Json;

namespace PlayFab.Json
{
    // A missing key throws KeyNotFoundException, as the game expects.
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    public static class JsonConvert
    {
        public static string SerializeObject(object value)
        {
            return SimpleJson.SerializeObject(value);
        }
    }
}

namespace PlayFab
{
    public static class SimpleJson
    {
        static readonly JsonWriterOptions writerOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly JsonDocumentOptions readerOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static string SerializeObject(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, writerOptions))
                {
                    Write(writer, value);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        // Objects become JsonObject, arrays JsonArray, numbers long or double.
        public static object DeserializeObject(string json)
        {
            // Text that is not valid JSON throws System.Text.Json's JsonException here, while
            // PlayFab's SimpleJson throws a SerializationException; comments are skipped here, but
            // SimpleJson does not read them.
            using (JsonDocument document = JsonDocument.Parse(json, readerOptions))
            {
                return Read(document.RootElement);
            }
        }

        public static T DeserializeObject<T>(string json)
        {
            object value = DeserializeObject(json);
            if (value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            JsonObject members = value as JsonObject;
            if (members != null && typeof(T) == typeof(Dictionary<string, string>))
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> pair in members)
                {
                    texts[pair.Key] = Text(pair.Value);
                }
                return (T)(object)texts;
            }
            if (members != null && typeof(T) == typeof(Dictionary<string, int>))
            {
                Dictionary<string, int> numbers = new Dictionary<string, int>();
                foreach (KeyValuePair<string, object> pair in members)
                {
                    numbers[pair.Key] = Convert.ToInt32(pair.Value, CultureInfo.InvariantCulture);
                }
                return (T)(object)numbers;
            }
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }

        static string Text(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is long || value is double)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return value == null ? null : value.ToString();
        }

        static object Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject members = new JsonObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        members[property.Name] = Read(property.Value);
                    }
                    return members;
                case JsonValueKind.Array:
                    JsonArray items = new JsonArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        items.Add(Read(item));
                    }
                    return items;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    if (element.TryGetInt64(out whole))
                    {
                        return whole;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string || value is char)
            {
                writer.WriteStringValue(value.ToString());
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (value is Enum || value is int || value is long || value is short || value is byte || value is sbyte || value is ushort || value is uint)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (value is ulong)
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (value is float || value is double)
            {
                double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(number) || double.IsInfinity(number))
                {
                    writer.WriteNullValue();
                }
                else if (value is float)
                {
                    writer.WriteNumberValue((float)value);
                }
                else
                {
                    writer.WriteNumberValue(number);
                }
            }
            else if (value is decimal)
            {
                writer.WriteNumberValue((decimal)value);
            }
            else if (value is DateTime)
            {
                writer.WriteStringValue((DateTime)value);
            }
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else
            {
                // A plain object: its public fields and properties.
                writer.WriteStartObject();
                foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    writer.WritePropertyName(field.Name);
                    Write(writer, field.GetValue(value));
                }
                foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.CanRead && property.GetIndexParameters().Length == 0)
                    {
                        writer.WritePropertyName(property.Name);
                        Write(writer, property.GetValue(value));
                    }
                }
                writer.WriteEndObject();
            }
        }
    }
}
