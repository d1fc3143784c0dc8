/*
 * Downloads numbered zip asset packs (allAssets_v1 to allAssets_vN, N being
 * RALVENIXGameConstants.AssetUploadedVersion) through a ThreadedWWW queue, unpacks each into the
 * temporary cache and merges it into a persistent download folder. Each pack's state lives in
 * PlayerPrefs under "allAssets_v{i}_status", while the overall assetsDownloaded flag and
 * CurrentPackVersion live in P31Prefs. Start decides whether to queue missing packs, and each
 * finished download runs TryUnzipAsset, which records the pack, announces it through
 * manageDownloading and advances counterForDisplay. Update copies queue progress into the popup,
 * checkDownload polls for a timeout, and changeScene finishes up once the last missing pack is
 * unpacked.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AssetDownloadHelper : MonoBehaviour
{
	/// <summary>
	/// Left at 0 so it equals what PlayerPrefs.GetInt returns for a missing key, and a pack never
	/// recorded reads as not downloaded.
	/// </summary>
	[HideInInspector]
	public int NOT_DOWNLOADED;
	/// <summary>
	/// Set by Awake to the first instance.
	/// </summary>
	public static AssetDownloadHelper instance;
	public static float previousProgress;
	public static float currentProgress;
	public WWW assetPack;
	public bool STARTNEWCOROUTINE;

	[HideInInspector]
    public int IS_DOWNLOADING = 1;
	[HideInInspector]
    public int IS_DOWNLOADED = 2;
	[HideInInspector]
    public int IS_LOADED_IN_MEMORY = 3;
    public int packNO = 1;

	public string[] loadingTextArr = {
		"We're setting up your closet...hang on!",
		"New outfits and accessories on the way...",
		"Your new closet is loading...hold on!",
		"A new wardrobe is on its way...excited?"
	};

	public string loadingText = "We're setting up your closet...hang on!";

	public ThreadedWWWQueue threadedWWWQueue
	{
		get { return ThreadedWWWManager.instance.GetQueueWithName(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER); }
	}
    
	private string DownloadedAssetPath
	{
		get { return System.IO.Path.Combine(Application.persistentDataPath, RALVENIXGameConstants.DownloadedFolderName); }
	}

	private string DownloadedAssetSubFolderPath
	{
		// The "top" folder inside the download folder is taken as proof that unpacked content is
		// present, and Start resets every pack when it is missing.
		get { return Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/top"; }
	}

	private bool HasEnoughDiskSpace
	{
		// The required space grows with the pack count: with 5 packs the threshold is 5 * 7 + 10 =
		// 45, in whatever unit CheckAvailableSpace returns.
		get { return SimpleDiskUtils.DiskUtils.CheckAvailableSpace(true) >= RALVENIXGameConstants.AssetUploadedVersion * 7 + 10; }
	}

	private bool DoesAssetsDirectoryExist
	{
		// Any file system exception counts as "missing", so Start then tries to create the folder.
		get
		{
			try
			{
				return System.IO.Directory.Exists(DownloadedAssetPath);
			}
			catch
			{
				return false;
			}
		}
	}

	private bool DoesContainSubFolders
	{
		get
		{
			try
			{
				return System.IO.Directory.Exists(DownloadedAssetSubFolderPath);
			}
			catch
			{
				return false;
			}
		}
	}

	public int GetCurrentPackVersionStatus(int packIndex)
	{
		// The key comes from the stored CurrentPackVersion, so version 3 reads "3_status".
		return PlayerPrefs.GetInt(CurrentPackVersion + "_status");
	}

	public void SetCurrentPackVersionStatus(int packIndex, int status)
	{
		PlayerPrefs.SetInt(CurrentPackVersion + "_status", status);
	}

	private void DeleteCurrentPackVersionStatus(int packIndex)
	{
		PlayerPrefs.DeleteKey(CurrentPackVersion + "_status");
	}

	public static int CurrentPackVersion
	{
		// Defaults to 1 when nothing is stored, and TryUnzipAsset sets it to the pack just
		// unpacked.
		get { return Prime31.P31Prefs.getInt("CurrentPackVersion",1); }
		set { Prime31.P31Prefs.setInt("CurrentPackVersion", value); }
	}
	
    public int GetPackStatus(int curIndex)
    {
        return PlayerPrefs.GetInt("allAssets_v" + curIndex + "_status");
    }

	public void SetPackStatus(int curIndex, int status)
	{
		PlayerPrefs.SetInt("allAssets_v" + curIndex + "_status", status);
	}

	public static bool assetsDownloaded
	{
		get { return Prime31.P31Prefs.getBool("assetsDownloaded"); }
		set { Prime31.P31Prefs.setBool("assetsDownloaded",value); }
	}
	
    /// <summary>
    /// Any copy made by a later scene load destroys itself, so the static instance stays the one
    /// that owns the download state.
    /// </summary>
    public void Awake ()
    {
	    if (instance == null)
	    {
		    DontDestroyOnLoad(gameObject);
		    instance = this;
	    }
	    else if (instance != this)
	    {
		    Destroy(gameObject);
	    }
	}

	// Use this for initialization
	public void Start ()
    {
		if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
		{
			// Stored state is normalised first: every pack not marked IS_DOWNLOADED is rewritten
			// as NOT_DOWNLOADED and the flag is cleared.
			getAllPackStatus();

			if (!DoesAssetsDirectoryExist || !DoesContainSubFolders)
			{
				try
				{
					System.IO.Directory.CreateDirectory(DownloadedAssetPath);
				}
				catch
				{
					// If the folder cannot be created every pack is reset, but DownloadAllAssets
					// below still runs.
					setStateAsNotDownloaded();
				}

				// Without the "top" folder even packs marked downloaded are reset, so every pack
				// is fetched again.
				if (!DoesContainSubFolders)
				{
					for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
					{
						assetsDownloaded = false;
						SetPackStatus(i, NOT_DOWNLOADED);
						counterForDisplay = 1;
					}
				}

				DownloadAllAssets();
			}
            // insdie if new version of files are aavailble, or an earlier pack failed, then download the files
            else if (Enumerable.Range(1, RALVENIXGameConstants.AssetUploadedVersion).Any(i => GetPackStatus(i) != IS_DOWNLOADED))
			{
				DownloadAllAssets();
			}
			else
			{
				// With everything present only packs 1 and 2 are announced, which also lets
				// manageDownloading pause the queue on Intro or MainMenu.
				assetsDownloaded = true;
				for (int i = 1; i <= 2; i++)
				{
					manageDownloading(i);
				}
			}
		}
		else
		{
			// Offline, packs 1 and 2 are still announced so listeners can use files unpacked
			// earlier.
			for (int i = 1; i <= 2; i++)
			{
				manageDownloading(i);
			}
		}
		
    }

	public void getAllPackStatus()
	{
		for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
		{
			if (GetPackStatus(i) != IS_DOWNLOADED)
			{
				assetsDownloaded = false;
				SetPackStatus(i, NOT_DOWNLOADED);
			}
		}
	}

	private void TryUnzipAsset(ThreadedWWW www,int currentPack)
	{
		if (HasEnoughDiskSpace)
		{
			try
			{
				// The zip is first unpacked into the temp cache so copyDirectory can merge its
				// folder into the download folder (made if missing).
				ZipUtil.Unzip(www.downloadFileName, Application.temporaryCachePath + "/");
				// For temp/allAssets_v3.zip the merged source folder is temp/allAssets_v3.
				copyDirectory(www.downloadFileName.Replace(".zip", string.Empty), DownloadedAssetPath);

				RALVENIXGameConstants.ShowLog("CURRENTPACK::::" + currentPack);
				SetPackStatus(currentPack, IS_DOWNLOADED);
				CurrentPackVersion = currentPack;
				manageDownloading(CurrentPackVersion);
				// Clamped to the pack total so the popup never shows more packs than exist.
				counterForDisplay++;

				if(counterForDisplay>=RALVENIXGameConstants.AssetUploadedVersion)
				{
				counterForDisplay=RALVENIXGameConstants.AssetUploadedVersion;
				}
				System.IO.File.Delete(www.downloadFileName);

			}
			catch
			{
				// Any exception here resets every pack, not just this one. Errors inside
				// copyDirectory are swallowed there and do not reach this catch.
				setStateAsNotDownloaded();
			}
		}
		else
		{
			GameMethods.loadAdditive("PopUp", "NotEnoughSpace");
			setStateAsNotDownloaded();
		}
	}

	public void manageDownloading(int packVersion)
	{
		// No announcements or pauses happen while the Ingame scene is active.
		if (SceneManager.GetActiveScene().name == "Ingame")
			return;

		// On Intro the queue pauses once pack 2 is announced, but on MainMenu it pauses only after
		// the last pack.
		if (packVersion == 2)
		{
			if (SceneManager.GetActiveScene().name == "Intro")
			{
				PauseQueue(true);
			}
		}

		if (packVersion == RALVENIXGameConstants.AssetUploadedVersion)
		{
			if (SceneManager.GetActiveScene().name == "MainMenu")
			{
				PauseQueue(true);
			}
		}

		// Listeners receive, for example, "assetPack-3" when pack 3 is ready.
		Messenger.Broadcast("DownloadResponse", "assetPack-" + packVersion);
	}

	public void PauseQueue(bool isPause)
	{
		if (ThreadedWWWManager.instance != null && threadedWWWQueue != null)
			ThreadedWWWManager.instance.PauseQueue(threadedWWWQueue.queueName, isPause);
	}

	public void setStateAsNotDownloaded()
	{
		for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
		{
			SetPackStatus(i, NOT_DOWNLOADED);
		}

		CurrentPackVersion = 1;
		counterForDisplay = 1;
        assetsDownloaded = false;
    }

    public void DownloadAllAssets()
    {
		// The counter restarts at 1 and gains one for each pack already present: with packs 1 and
		// 2 of 4 done it shows 3 while packs 3 and 4 are queued.
		counterForDisplay = 1;
		for (int i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
        {
			int packStatus = GetPackStatus(i);
			if (packStatus == IS_DOWNLOADED)
			{
				manageDownloading(i);
				counterForDisplay++;
			}
			else
			{
				assetsDownloaded = false;
				SetPackStatus(i, NOT_DOWNLOADED);
				DownloadAssetsForPack(i);
			}
		}
    }

	//Download pack 6
	public IEnumerator DownloadPack_6()
	{
		var path = string.Empty;
	//apk file //JAR URI
		path = "jar:file://" + Application.dataPath + "!/assets/allAssets_v6.zip";
		RALVENIXGameConstants.ShowLog("path::::::::" + path);
	//Local File
		WWW localFile = new WWW(path);
		yield return localFile;

		RALVENIXGameConstants.ShowLog("localFile::::::::" + localFile.bytes);
        // On success the bytes go to temp/allAssets_v6.zip, are unpacked to temp/allAssets_v6 and
        // merged into the download folder. On error nothing is written and the status stays as it
        // was.
        if (localFile.error == null)
        {
        	//Save file
        	var dir = Application.temporaryCachePath + "/allAssets_v6.zip";
        	System.IO.File.WriteAllBytes(dir, localFile.bytes);

			//Unzip filess
            ZipUtil.Unzip(dir, Application.temporaryCachePath + "/");

			//copy files
			copyDirectory(Application.temporaryCachePath + "/allAssets_v6.zip".Replace(".zip", string.Empty), DownloadedAssetPath);

			//Delete zip file	
			System.IO.File.Delete(Application.temporaryCachePath + "/allAssets_v6.zip");

			//Delete temp file
			deleteTempFiles(); 

		    SetPackStatus(6, IS_DOWNLOADED);
        }
	}

    public void DownloadAssetsForPack(int packIndex)
    {
		if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
		{
			loadingText = loadingTextArr[new System.Random().Next(0, loadingTextArr.Length)];
			var packStatus = GetPackStatus(packIndex);
			// Only packs in state NOT_DOWNLOADED or IS_LOADED_IN_MEMORY are queued, and any other
			// status is skipped.
			if (packStatus == NOT_DOWNLOADED || packStatus == IS_LOADED_IN_MEMORY)
			{
				packNO = packIndex;
				CancelInvoke("checkDownload");
				// Cancelling first keeps a single repeating checkDownload when several packs are
				// queued. It runs after 10 seconds and every 10 seconds after that.
				InvokeRepeating("checkDownload", 10, 10);
				RALVENIXGameConstants.isLoading = true;
				var packURL = $"{RALVENIXGameConstants.DownloadableContentURL}allAssets_v{packIndex}.zip";
				// Pack 3 is saved as temp/allAssets_v3.zip, the name TryUnzipAsset and
				// deleteTempFiles expect.
				var downloadPath = $"{Application.temporaryCachePath}/allAssets_v{packIndex}.zip";
				var www = ThreadedWWW.GetFile(packURL, downloadPath);
				
				// add the complete event listener to the queue
				www.mainThreadDownloadHandler.OnDownloadComplete += (() =>
				{
					// A failed download is neither unpacked nor marked, so it stays NOT_DOWNLOADED
					// and is retried next time; during gameplay the timeout popup tells the player.
					if (!www.isError)
					{
						RALVENIXGameConstants.ShowLog("PACKINDEX:::::::" + packIndex);
						// apply the operations after file is loaded
						TryUnzipAsset(www, packIndex);
					}
					else if (InGameScript.instance != null)
					{
						ShowDownloadTimeoutPopup();
					}
				});

				//end process after all assets are loaded: on the last pack still missing, once it is unpacked
				if (!Enumerable.Range(packIndex + 1, RALVENIXGameConstants.AssetUploadedVersion - packIndex).Any(i => GetPackStatus(i) != IS_DOWNLOADED))
				{
					// Range(packIndex + 1, N - packIndex) covers the later packs, and for pack 4
					// of 4 it is empty, so the last pack always gets this handler. It checks the
					// status itself, so changeScene runs only when unpacking succeeded.
					www.mainThreadDownloadHandler.OnDownloadComplete += (() => { if (GetPackStatus(packIndex) == IS_DOWNLOADED) changeScene(); });
				}

				ThreadedWWWManager.instance.AddToQueue(ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER, www);
			}
		}
		else
		{
			RALVENIXGameConstants.ShowLog ("Pack " + packIndex + " has already been downloaded!");
		}
    }

	public static void copyDirectory(string Src, string Dst)
	{
		try
		{
			if (Dst[Dst.Length - 1] != System.IO.Path.DirectorySeparatorChar)
				Dst += System.IO.Path.DirectorySeparatorChar;
			if (!System.IO.Directory.Exists(Dst))
				System.IO.Directory.CreateDirectory(Dst);
			// Recurses into subfolders and overwrites existing files, so files from a newer pack
			// replace those with the same name while other files stay. An exception stops the copy
			// silently, possibly after only part of it is done.
			string[] fileEntries = System.IO.Directory.GetFileSystemEntries(Src);
			foreach (string file in fileEntries)
			{
				if (System.IO.Directory.Exists(file))
					copyDirectory(file, Dst + System.IO.Path.GetFileName(file));
				else
					System.IO.File.Copy(file, Dst + System.IO.Path.GetFileName(file), true);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Removes every pack's zip and unpacked folder from the temp cache, and the first error ends
	/// the loop without notice.
	/// </summary>
	private void deleteTempFiles()
	{
		try
		{
			for (var i = 1; i <= RALVENIXGameConstants.AssetUploadedVersion; i++)
			{
				string path = Application.temporaryCachePath + "/" + "allAssets_v" + i + ".zip";
				if (System.IO.File.Exists(path))
				{
					System.IO.File.Delete(path);
				}
				string path1 = Application.temporaryCachePath + "/" + "allAssets_v" + i;
				if (System.IO.Directory.Exists(path1))
				{
					System.IO.Directory.Delete(path1, true);
				}
			}
		}
		catch
		{
		}
	}

	public void changeScene()
    {
		// Without a network connection nothing happens here, and assetsDownloaded keeps its value.
		if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
		{
			deleteTempFiles();

			CancelInvoke("checkDownload");
			StopAllCoroutines();
			assetsDownloaded = true;
			RALVENIXGameConstants.isLoading = false;

			// The analytics source is the gameplay screen when InGameScript exists, and the
			// automatic popup otherwise.
			if (InGameScript.instance != null)
			{
				GAHelper.LogFireBaseEvent("asset_bundle", "source", "gameplay_screen", false);
				GAHelper.LogEvent("Asset Bundle", "Complete", "Gameplay Screen", 1);
			}
			else
			{
				GAHelper.LogFireBaseEvent("asset_bundle", "source", "auto_popup", false);
				GAHelper.LogEvent("Asset Bundle", "Complete", "Auto", 1);
			}

			GAHelper.LogFireBaseEvent("asset_bundle", "asset_bundle", "complete", true);

			// Outside gameplay no scene change follows. In an online contest the popup closes and
			// the selected side canvas category is clicked again, and otherwise the Ingame scene
			// is reloaded.
			if (InGameScript.instance != null)
			{
				if (GameDatas.instance.onlineContest)
				{
					if (PopUp.instance != null)
						GameMethods.unloadAdditive("PopUp");

					if (InGameScript.instance != null)
					{
						var category = GameDatas.instance.sideCanvasSelected.getCategory();
						InGameScript.instance.performSideCanvasClick(category);
					}
				}
				else
				{
					GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
				}
			}
		}
	}

	public void checkDownload()
	{
		if (ThreadedWWWManager.instance.CheckIfQueueShouldTimeOut())
			ShowDownloadTimeoutPopup();
	}

	public void ShowDownloadTimeoutPopup()
	{
		RALVENIXGameConstants.ShowLog("TIMEOUT============> Show Alert.");
		Debug.Log("Download Bug --> Called ShowDownloadTimeoutPopup");
		// Aborting the queue drops every waiting pack. Those packs stay NOT_DOWNLOADED, so a later
		// Start queues them again.
		stopallcalls();

		// The popup appears only during gameplay, and elsewhere the download just stops.
		if (InGameScript.instance != null)
		{
		GameMethods.unloadAdditive("PopUp");
		GameMethods.loadAdditive("PopUp","downloadTimeout");	
		}	
	}

	public void stopallcalls()
	{
		Debug.Log("Download Bug --> Called stopallcalls");
		if(threadedWWWQueue != null) {
			threadedWWWQueue.Abort();
		}
		CancelInvoke("checkDownload");
		StopAllCoroutines();
		assetPack = null;
	}

	/////Always show the progress bar
	
	void Update ()
	{
		// set download progress
		if (threadedWWWQueue == null || threadedWWWQueue.IsComplete)
			return;
		
		// Progress is scaled by 100 for the bar, so 0.42 becomes 42.
		currentProgress = threadedWWWQueue.GetCurrentWWWProgress ();
		OnlineAPIHelper.progressVal = currentProgress*100;

		if (PopUp.instance != null && EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
		{
			PopUp.instance.progressBar.value = OnlineAPIHelper.progressVal;
			// Shows, for example, "Your new closet is loading...hold on!", then a line break and
			// "Loading...2/5", which is counterForDisplay over the pack total.
			PopUp.instance.loadingText.text = string.Format("{0}{3}Loading...{1}{4}{2}", loadingText, counterForDisplay, RALVENIXGameConstants.AssetUploadedVersion,"\n","/");
            PopUp.instance.loadingText.text = string.Format("{0}{3}Loading...{1}{4}{2}", loadingText, counterForDisplay, RALVENIXGameConstants.AssetUploadedVersion, "\n", "/");

            // The value is floored first, so the fill area appears only once the bar reaches at
            // least 1.
            if (Mathf.FloorToInt(PopUp.instance.progressBar.value) > 0)
            {
                PopUp.instance.fillingArea.SetActive(true);
            }
        }
	}

	/// <summary>
	/// The pack number shown in the popup. Start, DownloadAllAssets and setStateAsNotDownloaded
	/// reset it to 1, and TryUnzipAsset advances it.
	/// </summary>
	public static int counterForDisplay=1;
}
