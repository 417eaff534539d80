// Stand-in for the Unity engine: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each key maps to [kind, value]: kind "int" or "string".
		static Dictionary<string, object> values_;

		/// <summary>
		/// Preferences live in one JSON file under persistentDataPath in this stub, while Unity
		/// keeps them in a platform store such as the Windows registry or a macOS plist.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values_ == null) {
					values_ = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						foreach (var lPair in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))) {
							string lValue = lPair.Value[1];
							values_[lPair.Key] = lPair.Value[0] == "int" ? int.Parse(lValue, CultureInfo.InvariantCulture) : (object)lValue;
						}
					}
				}
				return values_;
			}
		}

		internal static void Drop() { values_ = null; }

		public static void Save()
		{
			var lOut = Values.ToDictionary(p => p.Key, p => new[] {
				p.Value is int ? "int" : "string", System.Convert.ToString(p.Value, CultureInfo.InvariantCulture) });
			File.WriteAllText(FilePath, JsonSerializer.Serialize(lOut));
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
	}
}
