// Stand-in for the JSONObject plug-in (a tree of JSON values), parsing with System.Text.Json, with
// the members the game uses: the constructor from text (unless strict, comments and trailing commas
// are allowed; maxDepth and storeExcessLevels go unused: the game passes -2, no limit), GetField
// (null when the field or an object is missing), Count (-1 for a value that is not an object or
// array), the indexer over an object's or array's items, str (a string's value), n (a number's
// value) and ToString (the JSON text). Text that is not JSON gives an empty value.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	public string str;
	public float n;

	private List<JSONObject> list_;
	private List<string> keys_;
	private string text_ = "null";

	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		JsonDocumentOptions lOptions = new JsonDocumentOptions();
		if (!strict)
		{
			lOptions.AllowTrailingCommas = true;
			lOptions.CommentHandling = JsonCommentHandling.Skip;
		}
		try
		{
			using (JsonDocument lDocument = JsonDocument.Parse(str, lOptions))
			{
				Load(lDocument.RootElement);
			}
		}
		catch (JsonException)
		{
		}
	}

	private JSONObject(JsonElement iElement)
	{
		Load(iElement);
	}

	private void Load(JsonElement iElement)
	{
		text_ = iElement.GetRawText();
		switch (iElement.ValueKind)
		{
		case JsonValueKind.Object:
			list_ = new List<JSONObject>();
			keys_ = new List<string>();
			foreach (JsonProperty lProperty in iElement.EnumerateObject())
			{
				keys_.Add(lProperty.Name);
				list_.Add(new JSONObject(lProperty.Value));
			}
			break;
		case JsonValueKind.Array:
			list_ = new List<JSONObject>();
			foreach (JsonElement lItem in iElement.EnumerateArray())
			{
				list_.Add(new JSONObject(lItem));
			}
			break;
		case JsonValueKind.String:
			str = iElement.GetString();
			break;
		case JsonValueKind.Number:
			n = (float)iElement.GetDouble();
			break;
		}
	}

	public int Count
	{
		get { return list_ == null ? -1 : list_.Count; }
	}

	public JSONObject this[int index]
	{
		get { return list_[index]; }
	}

	public JSONObject GetField(string name)
	{
		if (keys_ == null)
		{
			return null;
		}
		int lIndex = keys_.IndexOf(name);
		return lIndex < 0 ? null : list_[lIndex];
	}

	public override string ToString()
	{
		return text_;
	}
}
