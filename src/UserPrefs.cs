/*
 * Keeps persistent one-time flags as integers through P31Prefs: a missing key or 0 means the event
 * has not happened yet, and each set method writes 1.
 */
using UnityEngine;
using Prime31;
public class UserPrefs
{
	static string firstRun = "FirstRun";
	static string firstStyleDiary = "FirstStyleDiary";
	static string firstStyleEvent = "FirstStyleEvent";
	static string levelTrack = "MyLevelStart-";
	public static bool isFirstRun()
	{
		return P31Prefs.getInt (firstRun, 0) == 0 ? true : false;
	}

	public static void setFirstRunFalse()
	{
		P31Prefs.setInt (firstRun, 1);
	}
	
	public static bool isFirstStyleDiary()
	{
		return P31Prefs.getInt (firstStyleDiary, 0) == 0 ? true : false;
	}
	
	public static void setFirstStyleDiaryFalse()
	{
		P31Prefs.setInt (firstStyleDiary, 1);
	}
	
	public static bool isFirstStyleEvent()
	{
		return P31Prefs.getInt (firstStyleEvent, 0) == 0 ? true : false;
	}
	
	public static void setFirstStyleEventFalse()
	{
		P31Prefs.setInt (firstStyleEvent, 1);
	}
	public static bool isFirstDatabase()
	{
		return P31Prefs.getInt ("isFirstDatabase", 0) == 0 ? true : false;
	}
	
	public static void setFirstDatabaseFalse()
	{
		P31Prefs.setInt ("isFirstDatabase", 1);
	}

	/// <summary>
	/// Lock state is keyed per score value; a score with no saved key counts as locked until
	/// setUnlocked writes 1.
	/// </summary>
	public static bool isLocked(int score)
	{
		return P31Prefs.getInt ("locked-score-" + score, 0) == 0 ? true : false;
	}

	public static void setUnlocked(int score)
	{
		P31Prefs.setInt ("locked-score-" + score, 1);
	}
	
	public static void clearAll()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// Reads the other way from the first-run checks: a missing key means the level was not
	/// started; keys are "MyLevelStart-" plus the level number.
	/// </summary>
	public static bool isLevelStarted(int level)
	{
		return P31Prefs.getInt (levelTrack + level, 0) == 0 ? false : true;
	}

	public static void setLevelWasStarted(int level)
	{
		P31Prefs.setInt (levelTrack + level, 1);
	}

	/// <summary>
	/// The item id itself is the boolean key.
	/// </summary>
	public static bool isItemUnlockedByCoin(string itemID)
	{
		return P31Prefs.getBool (itemID);
	}
}
