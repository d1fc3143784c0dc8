// Stand-in for the PlayerPrefsX (array prefs) helper, kept in UnityEngine.PlayerPrefs under the same keys.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	// A bool is the int 1 or 0, so keys written with PlayerPrefs.SetInt read back too.
	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	// A string array is one pref string holding a JSON array; missing or unreadable gives an empty array.
	public static string[] GetStringArray(string key)
	{
		string stored = PlayerPrefs.GetString(key);
		if (string.IsNullOrEmpty(stored))
		{
			return new string[0];
		}
		try
		{
			return JsonSerializer.Deserialize<string[]>(stored) ?? new string[0];
		}
		catch (JsonException)
		{
			return new string[0];
		}
	}

	public static void SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray ?? new string[0]));
	}
}
