// Part of the stand-in for the Unity engine: PlayerPrefs kept in a JSON file (Host.PlayerPrefsPath,
// default $HOME/.unity-standin-playerprefs.json). Every change is written at once, so saved values
// outlive the process even when it ends without Save.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, JsonElement>();
					string path = Host.PlayerPrefsPath;
					if (File.Exists(path))
					{
						string json = File.ReadAllText(path);
						if (json.Trim().Length > 0)
						{
							values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(json);
						}
					}
				}
				return values;
			}
		}

		/// <summary>Forgets the values read, so the next access reads the file again.</summary>
		internal static void Unload()
		{
			values = null;
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Write();
		}

		static void Write()
		{
			string path = Host.PlayerPrefsPath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		/// <summary>The int stored under the key; the default when missing or stored as another type (as Unity).</summary>
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement e;
			int i;
			if (Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out i))
			{
				return i;
			}
			return defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			JsonElement e;
			if (Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String)
			{
				return e.GetString();
			}
			return defaultValue;
		}

		/// <summary>Values are written when set; nothing is left to save.</summary>
		public static void Save()
		{
		}
	}
}
