// Stand-in for the MiniJSON decoders that the ad SDK and ShareSDK ship; System.Text.Json parses.
using System.Collections;
using System.Text.Json;

/// <summary>
/// Decodes JSON text: objects as Hashtable, arrays as ArrayList, numbers as double, then text,
/// bools and null; null for text that is not JSON.
/// </summary>
public class MiniJSON
{
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Convert(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Convert(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    table[property.Name] = Convert(property.Value);
                }

                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(Convert(item));
                }

                return list;
            case JsonValueKind.Number:
                return element.GetDouble();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}

/// <summary>
/// ShareSDK's copy of the same decoder.
/// </summary>
public class MiniJSON_SHARESDK : MiniJSON
{
}
