// Stand-in for the MiniJSON helper and its string/Hashtable extensions (not the real library).
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
    static readonly JsonSerializerOptions strOpt = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>JSON text to Hashtable, ArrayList, double, string, bool or null; null when the text is not JSON.</summary>
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return SimpleJson.SimpleJson.Read(doc.RootElement, true);
        }
        catch (JsonException) { return null; }
    }

    /// <summary>Dictionaries, lists, strings, numbers, bools and null to JSON text; anything else as its ToString.</summary>
    public static string jsonEncode(object json)
    {
        StringBuilder sb = new StringBuilder();
        write(sb, json);
        return sb.ToString();
    }

    static void write(StringBuilder sb, object o)
    {
        if (o == null) sb.Append("null");
        else if (o is string s) sb.Append(JsonSerializer.Serialize(s, strOpt));
        else if (o is bool b) sb.Append(b ? "true" : "false");
        else if (o is IDictionary d)
        {
            sb.Append('{');
            string sep = "";
            foreach (DictionaryEntry e in d)
            {
                sb.Append(sep); sep = ",";
                write(sb, e.Key.ToString()); sb.Append(':'); write(sb, e.Value);
            }
            sb.Append('}');
        }
        else if (o is IList l)
        {
            sb.Append('[');
            for (int i = 0; i < l.Count; i++) { if (i > 0) sb.Append(','); write(sb, l[i]); }
            sb.Append(']');
        }
        else if ((o.GetType().IsPrimitive && !(o is char)) || o is decimal) sb.Append(Convert.ToString(o, CultureInfo.InvariantCulture));
        else write(sb, o.ToString());
    }
}

public static class MiniJsonExtensions
{
    /// <summary>A JSON array text to ArrayList (its objects as Hashtable); null when it is not an array.</summary>
    public static ArrayList arrayListFromJson(this string json) { return MiniJSON.jsonDecode(json) as ArrayList; }

    public static string toJson(this Hashtable obj) { return MiniJSON.jsonEncode(obj); }
}
