// Stand-in for the SimpleJSON parser, which no registry serves: the members the game reads, handed
// on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement element;
        public JSONNode(JsonElement element) => this.element = element;
        public JSONNode AsArray => this;
        public int Count => element.GetArrayLength();
        public JSONNode this[int index] => new JSONNode(element[index]);
        public string Value => element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
    }

    public static class JSON
    {
        public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
    }
}
