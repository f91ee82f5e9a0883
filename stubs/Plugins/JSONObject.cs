// Stand-in for the JSONObject plug-in, parsing real JSON with System.Text.Json: list, HasField,
// GetField and ToString (strings keep their quotes).
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	readonly JsonElement m_Element;
	public List<JSONObject> list = new List<JSONObject>();

	public JSONObject(string json) : this(Parse(json)) { }

	JSONObject(JsonElement element)
	{
		m_Element = element;
		// Object members enter list without names; the plug-in also keeps a keys list.
		if (element.ValueKind == JsonValueKind.Array)
			foreach (JsonElement e in element.EnumerateArray()) list.Add(new JSONObject(e));
		else if (element.ValueKind == JsonValueKind.Object)
			foreach (JsonProperty p in element.EnumerateObject()) list.Add(new JSONObject(p.Value));
	}

	static JsonElement Parse(string json)
	{
		try { return JsonDocument.Parse(json).RootElement.Clone(); }
		catch (JsonException) { return default(JsonElement); }
	}

	public bool HasField(string name)
	{
		JsonElement e;
		return m_Element.ValueKind == JsonValueKind.Object && m_Element.TryGetProperty(name, out e);
	}

	public JSONObject GetField(string name)
	{
		JsonElement e;
		return HasField(name) && m_Element.TryGetProperty(name, out e) ? new JSONObject(e) : null;
	}

	public override string ToString()
	{
		return m_Element.ValueKind == JsonValueKind.Undefined ? "null" : m_Element.GetRawText();
	}
}
