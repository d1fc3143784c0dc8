// Stand-in for UnityEngine.PlayerPrefs: a typed key/value store in <EngineHost.DataDir>/prefs.json, written through on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(EngineHost.DataDir, "prefs.json");

		// Forgets the loaded values; the next call reads the file again (EngineHost.Reset calls it).
		public static void ResetCache()
		{
			lock (gate)
			{
				values = null;
				loadedFrom = null;
			}
		}

		static Dictionary<string, object> Values()
		{
			string path = FilePath;
			if (values != null && loadedFrom == path)
			{
				return values;
			}
			values = new Dictionary<string, object>();
			loadedFrom = path;
			if (File.Exists(path))
			{
				using JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(path));
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					foreach (JsonProperty v in p.Value.EnumerateObject())
					{
						switch (v.Name)
						{
							case "int": values[p.Name] = v.Value.GetInt32(); break;
							case "float": values[p.Name] = v.Value.GetSingle(); break;
							case "string": values[p.Name] = v.Value.GetString(); break;
						}
					}
				}
			}
			return values;
		}

		static void Write()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string tmp = path + ".tmp";
			using (FileStream fs = File.Create(tmp))
			using (Utf8JsonWriter w = new Utf8JsonWriter(fs, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				w.WriteStartObject();
				foreach (KeyValuePair<string, object> kv in values)
				{
					w.WriteStartObject(kv.Key);
					switch (kv.Value)
					{
						case int i: w.WriteNumber("int", i); break;
						case float f: w.WriteNumber("float", f); break;
						case string s: w.WriteString("string", s); break;
					}
					w.WriteEndObject();
				}
				w.WriteEndObject();
			}
			File.Move(tmp, path, true);
		}

		static void Set(string key, object value)
		{
			lock (gate)
			{
				Values()[key] = value;
				// Written to disk at once; Unity keeps changes in memory until Save or quit.
				Write();
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (gate)
			{
				return Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue;
			}
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

		public static bool HasKey(string key)
		{
			lock (gate)
			{
				return Values().ContainsKey(key);
			}
		}

		public static void DeleteKey(string key)
		{
			lock (gate)
			{
				if (Values().Remove(key))
				{
					Write();
				}
			}
		}

		public static void DeleteAll()
		{
			lock (gate)
			{
				Values().Clear();
				Write();
			}
		}

		public static void Save()
		{
			lock (gate)
			{
				Values();
				Write();
			}
		}
	}
}
