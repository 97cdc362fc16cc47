// Stand-in for the SimpleJson library (not the real library); parsing is handed on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
    /// <summary>A JSON object: string keys to values. ToString gives its JSON text.</summary>
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString() { return MiniJSON.jsonEncode(this); }
    }

    public static class SimpleJson
    {
        /// <summary>Objects come back as JsonObject, arrays as List&lt;object&gt;, numbers as long (or double), then string, bool, null.</summary>
        public static object DeserializeObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement, false);
        }

        /// <summary>Converts a parsed value; mini gives MiniJSON's kinds (Hashtable, ArrayList, double).</summary>
        internal static object Read(JsonElement e, bool mini)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    IDictionary d = mini ? new Hashtable() : new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Read(p.Value, mini);
                    return d;
                case JsonValueKind.Array:
                    IList l = mini ? new ArrayList() : new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) l.Add(Read(x, mini));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return !mini && e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
