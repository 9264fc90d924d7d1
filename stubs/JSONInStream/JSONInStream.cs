// Stand-in for the JSONInStream script library: a reader that walks a JSON text object by object
// (Content reads a key of the current object, Start enters a child object, End goes back out).
// Written from this project's callers (PersistentScript1, ScrollMenu) on System.Text.Json.
// A missing key reads as 0 / null; a text that is not a JSON object reads as an empty object.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONInStream
{
	private JsonElement current;
	private Stack<JsonElement> parents = new Stack<JsonElement>();

	public JSONInStream(string json)
	{
		current = EmptyObject();
		if (string.IsNullOrEmpty(json))
			return;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json.TrimStart('\uFEFF')))
			{
				if (doc.RootElement.ValueKind == JsonValueKind.Object)
					current = doc.RootElement.Clone();
			}
		}
		catch (JsonException)
		{
		}
	}

	// Reads key of the current object as an int: a number is truncated, a string is parsed,
	// anything else (or a missing key) gives 0.
	public JSONInStream Content(string key, out int value)
	{
		value = 0;
		JsonElement e;
		if (!Find(key, out e))
			return this;
		if (e.ValueKind == JsonValueKind.Number)
		{
			if (!e.TryGetInt32(out value))
				value = (int)e.GetDouble();
		}
		else if (e.ValueKind == JsonValueKind.String)
		{
			string s = e.GetString().Trim();
			double d;
			if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
				&& double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				value = (int)d;
		}
		else if (e.ValueKind == JsonValueKind.True)
		{
			value = 1;
		}
		return this;
	}

	// Reads key of the current object as a string: a string gives its value, a number or
	// true/false its JSON text, an object or array its JSON text, null or a missing key null.
	public JSONInStream Content(string key, out string value)
	{
		value = null;
		JsonElement e;
		if (!Find(key, out e))
			return this;
		if (e.ValueKind == JsonValueKind.String)
			value = e.GetString();
		else if (e.ValueKind != JsonValueKind.Null)
			value = e.GetRawText();
		return this;
	}

	// Enters the object under key; a missing key or a value that is not an object enters an
	// empty object, so reads inside it give 0 / null until End.
	public JSONInStream Start(string key)
	{
		parents.Push(current);
		JsonElement e;
		if (Find(key, out e) && e.ValueKind == JsonValueKind.Object)
			current = e;
		else
			current = EmptyObject();
		return this;
	}

	// Back to the object that was current before the matching Start.
	public JSONInStream End()
	{
		if (parents.Count > 0)
			current = parents.Pop();
		return this;
	}

	private bool Find(string key, out JsonElement value)
	{
		value = default(JsonElement);
		if (key == null || current.ValueKind != JsonValueKind.Object)
			return false;
		return current.TryGetProperty(key, out value);
	}

	private static JsonElement EmptyObject()
	{
		using (JsonDocument doc = JsonDocument.Parse("{}"))
		{
			return doc.RootElement.Clone();
		}
	}
}
