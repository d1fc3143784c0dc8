/*
 * Singleton that keeps the game's saved values in a serializable dictionary, mirrors them to
 * PlayerPrefs, and syncs them with a Play Games cloud snapshot. Values enter through SetValue, or
 * SaveAll pulls them from PlayerPrefs for every recorded key, before the whole GameSaveData is
 * binary-serialized and saved. After sign-in, LoadAll requests the snapshot, and the load handler
 * deserializes it into dataFromCloud. The handler then either keeps local data through
 * LoadLocalValues, or records cloud and local level and coin counts and flags that they differ.
 * LoadCloudValues applies the cloud data to the dictionary and PlayerPrefs.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Prime31;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using System.Text;

[Serializable]
public class GameSaveData
{		
	public Dictionary<string,object> gameValues = new Dictionary<string, object>();
	/// <summary>
	/// The key list lives in one PlayerPrefsX entry rather than in the object. It is therefore not
	/// part of the serialized snapshot, and every instance reads and writes the same list.
	/// </summary>
	public string[] keys
	{
		get { return PlayerPrefsX.GetStringArray("gameValues_Keys"); }
		set { PlayerPrefsX.SetStringArray("gameValues_Keys",value); }
	}
	
	public void SaveKey(string key)
	{
		// Existing keys are skipped, so the list records each key once.
		if (!keys.Contains(key))
		{
			List<string> keyList = keys.ToList();
			keyList.Add(key);
			keys = keyList.ToArray();
		}
	}

	public override string ToString()
	{
		StringBuilder str = new StringBuilder();
		foreach (var item in gameValues)
		{
			str.AppendFormat("Key : {0} --> Value : {1}\n", item.Key, item.Value);
		}
		return str.ToString();
	}

	/// <summary>
	/// Replaces original's values with other's. Keys are shared through PlayerPrefsX, so the final
	/// assignment rewrites the same stored list it reads.
	/// </summary>
	public void DeepCopy(GameSaveData original, GameSaveData other)
	{
		original.gameValues.Clear();
		foreach (var item in other.gameValues)
		{
			RALVENIXGameConstants.ShowLog("DeepCopy::::::::::" + item.Key + ":::" + item.Value);
			original.gameValues.Add(item.Key,item.Value);
			
		}

		List<string> orgKeys = other.keys.ToList ();
		this.keys = orgKeys.ToArray();
	}
	
}

public class GameSave : MonoBehaviour 
{
	public const string SaveGameSnapShotName = "INTFS";
	
	public static GameSave instance;
	public static string cloudLevelsToDisplay;
	public static string cloudCoinsToDisplay;
	// StarSideup Code
	public static string localCoinsToDisplay = string.Empty;
	public static string localLevelsToDisplay;
	// End StarSideup Code
	public GameSaveData gameSaveData = new GameSaveData();
	public GameSaveData dataFromCloud;
	public static int IS_NEW_GAME;
	public GameObject loadAcknowledgement;

	/// <summary>
	/// The first instance becomes the shared one and survives scene loads; later copies destroy
	/// their GameObject.
	/// </summary>
	void Awake () 
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(this);

		GPGManager.authenticationSucceededEvent += GPGManager_authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += GPGManager_authenticationFailedEvent;
		GPGManager.saveSnapshotSucceededEvent += GPGManager_saveSnapshotSucceededEvent;
		GPGManager.saveSnapshotFailedEvent += GPGManager_saveSnapshotFailedEvent;
		GPGManager.loadSnapshotSucceededEvent += GPGManager_loadSnapshotSucceededEvent;
		GPGManager.loadSnapshotFailedEvent += GPGManager_loadSnapshotFailedEvent;

		if(!PlayGameServices.isSignedIn())
		{
			PlayGameServices.authenticate();
		}
	}

	void OnDestroy()
	{
		GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= GPGManager_authenticationFailedEvent;
		GPGManager.saveSnapshotSucceededEvent -= GPGManager_saveSnapshotSucceededEvent;
		GPGManager.saveSnapshotFailedEvent -= GPGManager_saveSnapshotFailedEvent;
		GPGManager.loadSnapshotSucceededEvent -= GPGManager_loadSnapshotSucceededEvent;
		GPGManager.loadSnapshotFailedEvent -= GPGManager_loadSnapshotFailedEvent;
	}

	public void SetValue<T>( string key, T val) 
	{
		// Adds a new key or overwrites the existing value, then records the key so SaveAll and the
		// cloud snapshot include it.
		if (gameSaveData.gameValues.Count > 0 && gameSaveData.gameValues.ContainsKey(key))
		{
			gameSaveData.gameValues[key] = val;
		}
		else{
			gameSaveData.gameValues.Add(key, val);
		}

		gameSaveData.SaveKey(key);
	}
	
	private static bool IsIntPref(string key)
	{
		// PlayerPrefs returns the supplied default when a key is not stored as an int, so reading
		// with defaults 0 and 1 tells the cases apart. A stored int 0 gives 0 both times, fails
		// the second comparison and so returns true. A float or string key gives 0 then 1 and
		// returns false.
		return PlayerPrefs.GetInt(key, 0) != 0 || PlayerPrefs.GetInt(key, 1) != 1;
	}

	private static bool IsFloatPref(string key)
	{
		return PlayerPrefs.GetFloat(key, 0f) != 0f || PlayerPrefs.GetFloat(key, 1f) != 1f;
	}

	public Dictionary<string,object> GetGameValueTable()
	{
		return gameSaveData.gameValues;
	}
	
	public T GetValue<T>(string key) where T : IConvertible
	{
		try
        {
			// Looks in the in-memory table first, then tries PlayerPrefs as int, float, then
			// string, converting with Convert.ChangeType; any exception ends in default(T). A
			// table value is unboxed directly, so it must already be exactly T.
			if (gameSaveData.gameValues.ContainsKey (key)) {
				return (T)(gameSaveData.gameValues[key]);
			} else if (PlayerPrefs.HasKey(key)) {
				try {
					if (!IsIntPref(key)) throw new InvalidCastException();
					return (T)Convert.ChangeType (PlayerPrefs.GetInt (key), typeof(T));
				} catch (Exception ex) {
					try {
						if (!IsFloatPref(key)) throw new InvalidCastException();
						return (T)Convert.ChangeType (PlayerPrefs.GetFloat (key), typeof(T));
					} catch (Exception exX) {
						try {
							return (T)Convert.ChangeType (PlayerPrefs.GetString (key), typeof(T));
						} catch (Exception exY) {
							return default(T);
						}
					}
				}
			} else     
				return default (T);
		}
		catch (Exception exZ)
		{
			return default (T);
		}
	}
	
	/// <summary>
	/// Same lookup order as the overload above, but returns defaultValue for a missing key or a
	/// value that cannot be converted.
	/// </summary>
	public T GetValue<T>(string key,T defaultValue) where T : IConvertible
	{
		try
        {
			if (gameSaveData.gameValues.ContainsKey (key)) {
				return (T)(gameSaveData.gameValues[key]);
			} else if (PlayerPrefs.HasKey(key)) {
				try {
					if (!IsIntPref(key)) throw new InvalidCastException();
					return (T)Convert.ChangeType (PlayerPrefs.GetInt (key), typeof(T));
				} catch (Exception ex) {
					try {
						if (!IsFloatPref(key)) throw new InvalidCastException();
						return (T)Convert.ChangeType (PlayerPrefs.GetFloat (key), typeof(T));
					} catch (Exception exX) {
						try {
							return (T)Convert.ChangeType (PlayerPrefs.GetString(key), typeof(T));
						} catch (Exception exY) {
							return defaultValue;
						}
					}
				}
			} else     
				return (T)defaultValue;
		}
		catch (Exception exZ)
		{
			return (T)defaultValue;
		}
	}

	// self sync
	public void SaveAll()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// Pulls each recorded key the table lacks from PlayerPrefs, trying int, then float, then
		// string. A key absent from PlayerPrefs passes the first check and is stored as int 0.
		for (int i = 0; i < gameSaveData.keys.Length; i++) 
		{
			if (!gameSaveData.gameValues.ContainsKey (gameSaveData.keys [i])) {
				object ob = null;
				string key = gameSaveData.keys [i];

				try {
					if (PlayerPrefs.HasKey (key) && !IsIntPref (key)) throw new InvalidCastException();
					ob = PlayerPrefs.GetInt (key, 0);
				} catch (Exception ex) {
					try {
						if (!IsFloatPref (key)) throw new InvalidCastException();
						ob = PlayerPrefs.GetFloat (key, 0f);
					} catch (Exception exX) {
						try {
							ob = PlayerPrefs.GetString (key, string.Empty);
						} catch (Exception exY) {
						}
					}
				}
			gameSaveData.gameValues.Add (key, ob);
			} 
		}

		using (MemoryStream ms = new MemoryStream())
		{
			bf.Serialize(ms, gameSaveData);
			byte[] bytes = ms.ToArray();

			// Writes under the fixed snapshot name; on a conflict, the most recently modified
			// snapshot wins.
			PlayGameServices.saveSnapshot(SaveGameSnapShotName, true, bytes, "Game Save Cloud Data", GPGSnapshotConflictPolicy.UseMostRecentlyModified);
		}
	}

	public void LoadAll()
	{
		// Only starts the request; the result arrives in the load snapshot handlers.
		PlayGameServices.loadSnapshot(SaveGameSnapShotName);
	}
	
	#region CloudAccess
	
	/// <summary>
	/// Keeps the device's data: the local table is copied over dataFromCloud and written back to
	/// PlayerPrefs by type. SaveAll then uploads it before the menu is loaded.
	/// </summary>
	public void LoadLocalValues()
	{
		RALVENIXGameConstants.cloudLoadWarningCount++;
		gameSaveData.DeepCopy (dataFromCloud, gameSaveData);

		for (int i = 0; i < gameSaveData.gameValues.Count; i++)
		{
			string key = gameSaveData.gameValues.Keys.ElementAt(i);
			if (gameSaveData.gameValues[key].GetType() == typeof(int))
			{
				PlayerPrefs.SetInt(key, (int)gameSaveData.gameValues[key]);
			}
			else if (gameSaveData.gameValues[key].GetType() == typeof(float))
			{
				PlayerPrefs.SetFloat(key, (float)gameSaveData.gameValues[key]);
			}
			else if (gameSaveData.gameValues[key].GetType() == typeof(string))
			{
				PlayerPrefs.SetString(key, (string)gameSaveData.gameValues[key]);
			}
			else if (gameSaveData.gameValues[key].GetType() == typeof(bool))
			{
				// Booleans are stored as 1 for true and 0 for false.
				PlayerPrefs.SetInt(key, (bool)gameSaveData.gameValues[key] ? 1 : 0);
			}
		}

		if(RALVENIXGameConstants.remove_Ads == 1)
		{
			MoPubAndroid.DestroyBanner((DeviceSize.isPhone())? RALVENIXGameConstants.mopubBannerPhoneID: RALVENIXGameConstants.mopubBannerTabID);	
			MoPubAndroid.DestroyBanner((DeviceSize.isPhone())? RALVENIXGameConstants.mopubExitAdPhoneID: RALVENIXGameConstants.mopubExitAdTabID);
		}

		if(RALVENIXGameConstants.LevelsPlayed >= 3)
		{
			UserPrefs.setFirstRunFalse();
			UserPrefs.setFirstStyleDiaryFalse();
		}
		RALVENIXGameConstants.shouldLoadCloud = false;
		SaveAll();

		LoadMainMenu();
	}
	
	/// <summary>
	/// Adopts the cloud data: the table is replaced with dataFromCloud and its int, float and
	/// string values are written to PlayerPrefs. Closet state is reset and rebuilt from the local
	/// database file, then the result is saved back before the acknowledgement is shown.
	/// </summary>
	public void LoadCloudValues()
	{
		gameSaveData.DeepCopy (gameSaveData, dataFromCloud);

		for (int i = 0; i < gameSaveData.gameValues.Count; i++)
		{
			string key = gameSaveData.gameValues.Keys.ElementAt(i);
			if (gameSaveData.gameValues[key].GetType() == typeof(int))
			{
				PlayerPrefs.SetInt(key, (int)gameSaveData.gameValues[key]);
			}
			else if (gameSaveData.gameValues[key].GetType() == typeof(float))
			{
				PlayerPrefs.SetFloat(key, (float)gameSaveData.gameValues[key]);
			}
			else if (gameSaveData.gameValues[key].GetType() == typeof(string))
			{
				PlayerPrefs.SetString(key, (string)gameSaveData.gameValues[key]);
			}
		}

			
			// StarSideup code
			RALVENIXGameConstants.totalClosetValue=0;
			RALVENIXGameConstants.outfitUnlockCount=0;
			RALVENIXGameConstants.unlockedOutfits=new string[0];

			string filePath = Application.persistentDataPath + "/starFD.db";
			GameDatas.instance.ManageCloset(filePath);

		if(RALVENIXGameConstants.remove_Ads == 1)
		{
			MoPubAndroid.DestroyBanner((DeviceSize.isPhone())? RALVENIXGameConstants.mopubBannerPhoneID: RALVENIXGameConstants.mopubBannerTabID);	
			MoPubAndroid.DestroyBanner((DeviceSize.isPhone())? RALVENIXGameConstants.mopubExitAdPhoneID: RALVENIXGameConstants.mopubExitAdTabID);
		}

		if(RALVENIXGameConstants.LevelsPlayed >= 3)
		{
			UserPrefs.setFirstRunFalse();
			UserPrefs.setFirstStyleDiaryFalse();
		}
		
		RALVENIXGameConstants.shouldLoadCloud = false;
		SaveAll ();

		loadAcknowledgement.SetActive(true);
	}
	#endregion
	
	#region authentication
	
	void GPGManager_authenticationFailedEvent (string obj)
	{
		// A raised warning count makes the next snapshot load keep local values.
		RALVENIXGameConstants.cloudLoadWarningCount++;
	}

	void GPGManager_loadSnapshotFailedEvent (string obj)
	{
	}

	
	void GPGManager_authenticationSucceededEvent (string obj)
	{
		PlayerPrefs.SetInt("googlesingout", 1);
		
		
		//get the player details here
		RALVENIXGameConstants.googlePlayerId = PlayGameServices.getLocalPlayerInfo().playerId;
		RALVENIXGameConstants.googlePlayerName = PlayGameServices.getLocalPlayerInfo().name;
		RALVENIXGameConstants.googlePlayerAvatarUrl = PlayGameServices.getLocalPlayerInfo().avatarUrl;
		
		OnlineAPIHelper.instance.registerUser();
		
		
		// Loading starts only after the player details are read and the registration call has been
		// made.
		LoadAll();
	}
	
	void GPGManager_loadSnapshotSucceededEvent (GPGSnapshot obj)
	{
		if( obj.hasDataAvailable )
		{
			using (MemoryStream ms = new MemoryStream(obj.snapshotData))
			{
				try
				{
					BinaryFormatter bf = new BinaryFormatter();
					dataFromCloud = (GameSaveData)bf.Deserialize(ms);

					// Local data is kept when the cloud copy has no LevelsPlayed, when the local
					// table already has one, or when a warning was raised earlier.
					if (!dataFromCloud.gameValues.ContainsKey ("LevelsPlayed") || gameSaveData.gameValues.ContainsKey ("LevelsPlayed") || RALVENIXGameConstants.cloudLoadWarningCount >= 1) {
						IS_NEW_GAME = 1;
						RALVENIXGameConstants.shouldLoadCloud = false;
						LoadLocalValues ();
					} else {
						IS_NEW_GAME = 0;

						// These casts expect the cloud values to have been stored as ints.
						int levels = dataFromCloud.gameValues.ContainsKey ("LevelsPlayed") ? (int)dataFromCloud.gameValues ["LevelsPlayed"] : 1;
						int coin = dataFromCloud.gameValues.ContainsKey ("coinBalance") ? (int)dataFromCloud.gameValues ["coinBalance"] : RALVENIXGameConstants.IngameCoin;

						int localLevels = GetValue ("LevelsPlayed", 1);
						int localCoin = GetValue ("coinBalance", RALVENIXGameConstants.IngameCoin);
						cloudLevelsToDisplay = levels.ToString ();
						cloudCoinsToDisplay = coin.ToString ();
						localLevelsToDisplay = localLevels.ToString ();
						localCoinsToDisplay = localCoin.ToString ();

						// Only flags a difference: cloud 12 levels against local 4 sets
						// shouldLoadCloud, and applying the cloud data is left to LoadCloudValues.
						if (levels != localLevels || coin != localCoin) {
							RALVENIXGameConstants.shouldLoadCloud = true;
						}
					}
					
				}
				catch (Exception ex)
				{
				}
			}
		}
		else
		{
			// Shown when the snapshot holds no data.
			EtceteraAndroid.showAlert("Oops!", "No cloud data found to be loaded.", "OK");
		}
	}
	
	void GPGManager_saveSnapshotFailedEvent (string obj)
	{
	}

	void GPGManager_saveSnapshotSucceededEvent ()
	{
	}
	#endregion
	public void LoadMainMenu()
	{
		// Restores the grace count to 3 once it has run out.
		if (RALVENIXGameConstants.GracePlay <= 0) 
		{
			RALVENIXGameConstants.GracePlay = 3;
		}

		// From the MainMenu scene a scene change is requested; elsewhere only the on-screen coin
		// total is refreshed, if a score handler exists.
		if(SceneManager.GetActiveScene().name == "MainMenu")
		{
			GameMethods.changeScene("MainMenu", "Intro", "Scene");
		}
		else
		{
			if(ScoreHandlerScript.instance != null)
			{
				ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
			}
		}
	}
}
