// Stand-in for the MiniJSON plug-in (MiniJSON.Json), parsing with System.Text.Json: Deserialize
// gives Dictionary<string, object> for an object, List<object> for an array, string, long for a
// whole number, double for any other number, bool or null; null for text that is not JSON.
// Serialize writes such values back as JSON text.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument lDocument = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
				{
					return ToObject(lDocument.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// JSON text of a Dictionary, List, string, number, bool or null.
		/// </summary>
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}

		private static object ToObject(JsonElement iElement)
		{
			switch (iElement.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> lTable = new Dictionary<string, object>();
				foreach (JsonProperty lProperty in iElement.EnumerateObject())
				{
					lTable[lProperty.Name] = ToObject(lProperty.Value);
				}
				return lTable;
			case JsonValueKind.Array:
				List<object> lList = new List<object>();
				foreach (JsonElement lItem in iElement.EnumerateArray())
				{
					lList.Add(ToObject(lItem));
				}
				return lList;
			case JsonValueKind.String:
				return iElement.GetString();
			case JsonValueKind.Number:
				long lLong;
				if (iElement.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && iElement.TryGetInt64(out lLong))
				{
					return lLong;
				}
				return iElement.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
