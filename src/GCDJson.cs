/*
 * Turns JSON text into untyped .NET values: jsonDecode parses the text and passes the root element
 * to Convert, which recurses through objects and arrays to build nested Hashtables and ArrayLists.
 */
using System.Collections;
using System.Text.Json;

/// <summary>
/// JSON text to Hashtable (objects), ArrayList (arrays), string, double, bool or null.
/// </summary>
public static class GCDJson
{
    /// <summary>
    /// Null for text that is not JSON.
    /// </summary>
    public static object jsonDecode(string json)
    {
        try
        {
            // The using block disposes the parsed document once Convert has copied every value
            // into new objects.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Convert(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    // Assigning through the indexer means a repeated key keeps its last value, so
                    // {"a":1,"a":2} gives a = 2.0.
                    table[p.Name] = Convert(p.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Convert(item));
                }
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                // Every number becomes a double, so 3 comes back as 3.0 and integers beyond 2^53
                // can lose precision.
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            // Reached for the JSON null literal, which maps to null.
            default:
                return null;
        }
    }
}
