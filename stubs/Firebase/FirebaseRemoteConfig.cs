// Stand-in for Firebase Remote Config (plain, not rebuilt): no remote values; every fetch succeeds and GetValue returns the defaults the game set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;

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
		static readonly object gate = new object();
		static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
		static readonly ConfigSettings settings = new ConfigSettings();
		static LastFetchStatus lastFetchStatus = LastFetchStatus.Pending;
		static DateTime fetchTime;

		public static ConfigSettings Settings
		{
			get { return settings; }
		}

		public static ConfigInfo Info
		{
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

		public static Task FetchAsync(TimeSpan cacheExpiration)
		{
			lastFetchStatus = LastFetchStatus.Success;
			fetchTime = DateTime.UtcNow;
			Debug.Log("Firebase Remote Config: fetched (no remote values; cache " + cacheExpiration.TotalSeconds + " s)");
			return Task.CompletedTask;
		}

		public static bool ActivateFetched()
		{
			Debug.Log("Firebase Remote Config: activated (defaults stay in force)");
			return false;
		}

		public static ConfigValue GetValue(string key)
		{
			lock (gate)
			{
				string value;
				defaults.TryGetValue(key, out value);
				return new ConfigValue(value);
			}
		}
	}
}
