// Stand-in for WyrmTale's JSON class: hands on to System.Text.Json.
using System.Text.Json;

namespace WyrmTale
{
    public class JSON
    {
        JsonElement element;

        public string serialized
        {
            get { return element.GetRawText(); }
            set { element = JsonDocument.Parse(value).RootElement.Clone(); }
        }

        public JSON ToJSON(string key) => new JSON { element = element.GetProperty(key) };

        public string ToString(string key)
        {
            JsonElement v = element.GetProperty(key);
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }
    }
}
