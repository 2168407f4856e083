// Stand-in for the WinRT JSON API (Windows.Data.Json), which has no net48 projection here.
using Newtonsoft.Json.Linq;

namespace Windows.Data.Json
{
    /// <summary>
    /// Wraps Newtonsoft tokens in WinRT JSON types, offering only array, object and number reads,
    /// each wrapping a fresh value.
    /// </summary>
    public interface IJsonValue
    {
        JsonArray GetArray();
        JsonObject GetObject();
        double GetNumber();
    }

    public class JsonValue : IJsonValue
    {
        protected readonly JToken Token;

        internal JsonValue(JToken token)
        {
            Token = token;
        }

        public JsonArray GetArray() => new JsonArray((JArray)Token);

        public JsonObject GetObject() => new JsonObject((JObject)Token);

        public double GetNumber() => Token.Value<double>();
    }

    public class JsonObject : JsonValue
    {
        internal JsonObject(JObject token) : base(token)
        {
        }

        public IJsonValue this[string key] => new JsonValue(((JObject)Token)[key] ?? throw new global::System.Collections.Generic.KeyNotFoundException(key));

        public static JsonObject Parse(string input) => new JsonObject(JObject.Parse(input));
    }

    public class JsonArray : JsonValue
    {
        internal JsonArray(JArray token) : base(token)
        {
        }

        public IJsonValue this[int index] => new JsonValue(((JArray)Token)[index]);
    }
}
