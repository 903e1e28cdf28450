// Stand-in for the SimpleJSON library: a node over System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement element;
        internal JSONNode(JsonElement element) { this.element = element; }

        public JSONNode this[string key]
        {
            get { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement e) ? new JSONNode(e) : new JSONNode(default(JsonElement)); }
        }

        public bool AsBool
        {
            // A non-empty text that is not a boolean gives false here, where SimpleJSON returns
            // true.
            get { return element.ValueKind == JsonValueKind.True || (element.ValueKind == JsonValueKind.String && bool.TryParse(element.GetString(), out bool b) && b); }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { return new JSONNode(JsonDocument.Parse(aJSON).RootElement); }
    }
}
