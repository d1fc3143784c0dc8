// Stand-in for Prime31's P31Prefs (cloud-synced prefs): kept in UnityEngine.PlayerPrefs under the same keys; a bool is the int 1 or 0.
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		public static int getInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void setInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static void setFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		public static bool getBool(string key)
		{
			return PlayerPrefs.GetInt(key) == 1;
		}

		public static void setBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static string getString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static void setString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}
	}
}
