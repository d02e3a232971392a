// Replacement for the SimpleJSON plug-in (a JSON reader), written from the game's calls:
// JSONNode.Parse, this[string], this[int], Count, AsString, AsInt, AsFloat, AsBool.
// Newtonsoft.Json does the parsing; a missing key or index reads as an empty node ("", 0, false).
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Read-only: the indexers and the As properties have getters only, while SimpleJSON's can also set
/// values, so code that writes into a node does not compile against this class.
/// </summary>
public class JSONNode
{
    private readonly JToken token; // null for a missing key or index

    private JSONNode(JToken token)
    {
        this.token = token;
    }

    public static JSONNode Parse(string json)
    {
        // Strings stay strings (no dates) and numbers keep their digits (decimal, not double).
        using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
        {
            reader.DateParseHandling = DateParseHandling.None;
            reader.FloatParseHandling = FloatParseHandling.Decimal;
            return new JSONNode(JToken.ReadFrom(reader));
        }
    }

    public JSONNode this[string key]
    {
        get
        {
            JObject obj = token as JObject;
            return new JSONNode(obj != null ? obj[key] : null);
        }
    }

    public JSONNode this[int index]
    {
        get
        {
            JArray array = token as JArray;
            return new JSONNode(array != null && index >= 0 && index < array.Count ? array[index] : null);
        }
    }

    public int Count
    {
        get
        {
            if (token is JArray array)
            {
                return array.Count;
            }
            if (token is JObject obj)
            {
                return obj.Count;
            }
            return 0;
        }
    }

    public string AsString
    {
        get
        {
            JValue value = token as JValue;
            if (value == null || value.Value == null)
            {
                return "";
            }
            switch (value.Type)
            {
                case JTokenType.Boolean:
                    return (bool)value.Value ? "true" : "false";
                case JTokenType.String:
                    return (string)value.Value;
                default:
                    return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
            }
        }
    }

    public int AsInt
    {
        get
        {
            string text = NumberText();
            int result;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            decimal number;
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && number >= int.MinValue && number <= int.MaxValue)
            {
                return (int)number;
            }
            return 0;
        }
    }

    public float AsFloat
    {
        get
        {
            float result;
            if (float.TryParse(NumberText(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return 0f;
        }
    }

    public bool AsBool
    {
        get
        {
            JValue value = token as JValue;
            if (value == null)
            {
                return false;
            }
            if (value.Type == JTokenType.Boolean)
            {
                return (bool)value.Value;
            }
            return value.Type == JTokenType.String && (string)value.Value == "true";
        }
    }

    // The text of a number or a string ("" otherwise), for AsInt and AsFloat.
    private string NumberText()
    {
        if (token == null)
        {
            return "";
        }
        switch (token.Type)
        {
            case JTokenType.Integer:
            case JTokenType.Float:
            case JTokenType.String:
                return AsString.Trim();
            default:
                return "";
        }
    }
}
