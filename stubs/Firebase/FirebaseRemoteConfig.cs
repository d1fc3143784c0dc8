// Stand-in for Firebase Remote Config (plain, not rebuilt): FetchAsync fetches the project's values through the engine's network
// (GAME_SERVER: the stand-in server serves www/remote_config.json) unless the last fetch is younger than the cache expiration;
// ActivateFetched puts them in force; both sets are kept in <data>/remote-config.json for the next start, as the device keeps them.
// GetValue returns the active value, else the default the game set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace Firebase.RemoteConfig
{
	public enum LastFetchStatus
	{
		Success,
		Failure,
		Pending
	}

	public enum FetchFailureReason
	{
		Error,
		Throttled
	}

	public class ConfigSettings
	{
		/// <summary>
		/// Nothing in this stub reads this flag, whereas in the SDK developer mode lifts the fetch
		/// throttle.
		/// </summary>
		public bool IsDeveloperMode { get; set; }
	}

	public class ConfigInfo : IDisposable
	{
		public LastFetchStatus LastFetchStatus { get; internal set; }
		public FetchFailureReason LastFetchFailureReason { get; internal set; }
		public DateTime FetchTime { get; internal set; }

		public void Dispose()
		{
		}
	}

	public struct ConfigValue
	{
		readonly string value;

		internal ConfigValue(string value)
		{
			this.value = value;
		}

		public string StringValue
		{
			get { return this.value ?? string.Empty; }
		}

		public long LongValue
		{
			get
			{
				string s = this.StringValue;
				if (s.Length == 0)
				{
					return 0;
				}
				long l;
				if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
				{
					return l;
				}
				double d;
				if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				{
					return (long)d;
				}
				throw new FormatException("Remote Config value \"" + s + "\" is not a number");
			}
		}
	}

	public static class FirebaseRemoteConfig
	{
		const string FetchUrl = "https://firebaseremoteconfig.googleapis.com/remote_config.json";
		static readonly object gate = new object();
		static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
		static readonly ConfigSettings settings = new ConfigSettings();
		static LastFetchStatus lastFetchStatus = LastFetchStatus.Pending;
		static DateTime fetchTime;
		static Dictionary<string, string> fetched, active;
		static bool loaded;

		static string FilePath => Path.Combine(EngineHost.DataDir, "remote-config.json");

		public static ConfigSettings Settings
		{
			get { return settings; }
		}

		public static ConfigInfo Info
		{
			// LastFetchFailureReason is never set here, so it stays Error and is never Throttled,
			// unlike the SDK, which reports why a fetch failed.
			get { return new ConfigInfo { LastFetchStatus = lastFetchStatus, FetchTime = fetchTime }; }
		}

		public static void SetDefaults(IDictionary<string, object> defaults)
		{
			lock (gate)
			{
				FirebaseRemoteConfig.defaults.Clear();
				foreach (KeyValuePair<string, object> pair in defaults)
				{
					FirebaseRemoteConfig.defaults[pair.Key] = pair.Value is bool ? ((bool)pair.Value ? "true" : "false") : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				}
			}
			Debug.Log("Firebase Remote Config: " + defaults.Count + " defaults set");
		}

		// The values this device fetched and activated on an earlier start.
		static void Load()
		{
			if (loaded || !File.Exists(FilePath))
			{
				loaded = true;
				return;
			}
			loaded = true;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
			fetchTime = doc.RootElement.GetProperty("fetchTime").GetDateTime();
			fetched = Values(doc.RootElement.GetProperty("fetched"));
			active = Values(doc.RootElement.GetProperty("active"));
		}

		static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(new { fetchTime, fetched, active }));
		}

		// A parameter's value is a string; a JSON value in the file stands for its text.
		static Dictionary<string, string> Values(JsonElement entries)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (entries.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty p in entries.EnumerateObject())
				{
					values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
				}
			}
			return values;
		}

		public static Task FetchAsync(TimeSpan cacheExpiration)
		{
			lock (gate)
			{
				Load();
				if (fetched != null && DateTime.UtcNow - fetchTime < cacheExpiration)
				{
					lastFetchStatus = LastFetchStatus.Success;
					Debug.Log("Firebase Remote Config: fetch served from the cache of " + fetchTime.ToString("u"));
					return Task.CompletedTask;
				}
				// The request runs synchronously under the lock, so the task handed back is
				// already complete or faulted, unlike the SDK, whose task completes only after the
				// network call returns.
				NetworkSetting.Response response = NetworkSetting.Send("GET", FetchUrl, null, null, null);
				if (response.error != null)
				{
					lastFetchStatus = LastFetchStatus.Failure;
					Debug.Log("Firebase Remote Config: fetch failed: " + response.error);
					return Task.FromException(new Exception("Remote Config fetch failed: " + response.error));
				}
				using JsonDocument doc = JsonDocument.Parse(response.text);
				fetched = Values(doc.RootElement.GetProperty("entries"));
				fetchTime = DateTime.UtcNow;
				lastFetchStatus = LastFetchStatus.Success;
				Save();
				Debug.Log("Firebase Remote Config: fetched " + fetched.Count + " values");
				return Task.CompletedTask;
			}
		}

		public static bool ActivateFetched()
		{
			lock (gate)
			{
				if (fetched == null || fetched == active)
				{
					return false;
				}
				active = fetched;
				Save();
				Debug.Log("Firebase Remote Config: " + active.Count + " fetched values activated");
				return true;
			}
		}

		public static ConfigValue GetValue(string key)
		{
			lock (gate)
			{
				Load();
				string value;
				if (active == null || !active.TryGetValue(key, out value))
				{
					defaults.TryGetValue(key, out value);
				}
				return new ConfigValue(value);
			}
		}
	}
}
