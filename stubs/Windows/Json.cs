// Stand-in for the Windows Runtime's Windows.Data.Json, which exists only on Windows: the members
// that CalriVo calls, under the same names, handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Windows.Data.Json
{
    /// <summary>
    /// Wraps System.Text.Json elements under the Windows.Data.Json names: Parse reads a top-level
    /// object, named getters wrap each property in a JsonValue, and an array wraps its items into a
    /// list when built.
    /// </summary>
    public enum JsonValueType { Null, Boolean, Number, String, Array, Object }

    public interface IJsonValue
    {
        JsonValueType ValueType { get; }
        string GetString();
        double GetNumber();
        JsonArray GetArray();
        JsonObject GetObject();
    }

    public sealed class JsonValue : IJsonValue
    {
        private readonly JsonElement _element;

        internal JsonValue(JsonElement element)
        {
            _element = element;
        }

        public JsonValueType ValueType => _element.ValueKind switch
        {
            JsonValueKind.True or JsonValueKind.False => JsonValueType.Boolean,
            JsonValueKind.Number => JsonValueType.Number,
            JsonValueKind.String => JsonValueType.String,
            JsonValueKind.Array => JsonValueType.Array,
            JsonValueKind.Object => JsonValueType.Object,
            _ => JsonValueType.Null
        };

        // Each getter throws when the value is of another type, as the Windows Runtime does.
        public string GetString() => _element.GetString();
        public double GetNumber() => _element.GetDouble();
        public JsonArray GetArray() => new JsonArray(_element);
        public JsonObject GetObject() => new JsonObject(_element);
    }

    /// <summary>
    /// Unlike the Windows Runtime's JsonObject, which is an IJsonValue and a dictionary, this class
    /// offers only lookups by name.
    /// </summary>
    public sealed class JsonObject
    {
        private readonly JsonElement _element;

        internal JsonObject(JsonElement element)
        {
            if (element.ValueKind != JsonValueKind.Object) throw new InvalidOperationException("The JSON value is not an object.");
            _element = element;
        }

        /// <summary>Accepts only an object at the top level.</summary>
        public static JsonObject Parse(string input) => new JsonObject(JsonSerializer.Deserialize<JsonElement>(input));

        public bool ContainsKey(string key) => _element.TryGetProperty(key, out _);

        /// <summary>Throws KeyNotFoundException when the name is absent.</summary>
        public IJsonValue GetNamedValue(string name) => new JsonValue(_element.GetProperty(name));

        // The getters below give defaultValue when the name is absent.
        public string GetNamedString(string name, string defaultValue) => ContainsKey(name) ? GetNamedValue(name).GetString() : defaultValue;
        public double GetNamedNumber(string name, double defaultValue) => ContainsKey(name) ? GetNamedValue(name).GetNumber() : defaultValue;
        public JsonArray GetNamedArray(string name, JsonArray defaultValue) => ContainsKey(name) ? GetNamedValue(name).GetArray() : defaultValue;
        public JsonObject GetNamedObject(string name, JsonObject defaultValue) => ContainsKey(name) ? GetNamedValue(name).GetObject() : defaultValue;
    }

    public sealed class JsonArray : IEnumerable<IJsonValue>
    {
        private readonly List<IJsonValue> _items;

        internal JsonArray(JsonElement element)
        {
            _items = element.EnumerateArray().Select(item => (IJsonValue)new JsonValue(item)).ToList();
        }

        public JsonObject GetObjectAt(uint index) => _items[(int)index].GetObject();
        public IEnumerator<IJsonValue> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
