// Stand-in for the JSON decoder the scripts call: objects to Hashtable, arrays to ArrayList,
// strings, numbers (double), true/false and null, through System.Text.Json. Throws on text that
// is not JSON.
using System.Collections;
using System.Text.Json;

public static class JSON
{
	public static object JsonDecode(string json)
	{
		using JsonDocument doc = JsonDocument.Parse(json);
		return Convert(doc.RootElement);
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Convert(p.Value);
				return h;
			case JsonValueKind.Array:
				var a = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) a.Add(Convert(item));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
