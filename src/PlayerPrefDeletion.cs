/*
 * Resets saved progress to a fresh state. DeleteKeysFromCLoud zeroes the per-level crack and score
 * prefs, deletes the listed PlayerPrefs keys and the profile folders, and restores the bundled
 * database. It then clears in-memory wardrobe totals and GameSave values before saving both
 * stores.
 */
using System;
using System.IO;
using UnityEngine;
using Prime31;

public class PlayerPrefDeletion : MonoBehaviour
{
    public static PlayerPrefDeletion instance;
    public static string[] KEYS_TOBE_DELETED = new string[]
    {
        "coinBalance","LevelsPlayed","MultiPlayerLevelsPlayed","removeAds","GracePlay","EarnedCoin","BoughtCoin",
        "multiPlayerUnlocked","FirstRun","FirstStyleDiary","FirstStyleEvent"
    };

    void Start()
    {
        // The first instance keeps the static slot, and any later one destroys its own GameObject.
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    public void DeleteKeysFromCLoud()
    {
        RALVENIXGameConstants.ShowLog("DeleteKeysFromCLoud::::::::::::::::");

        // Covers indices 0 to 149 for the style diary and 0 to 99 for online contests; these
        // values are set to zero rather than deleted.
        for (int i = 0; i <= 149; i++)
        {
            P31Prefs.setInt("isCracked-StyleDiary-" + i, 0);
            P31Prefs.setFloat("Score-StyleDiary-" + i, 0f);
        }
        for (int i = 0; i <= 99; i++)
        {
            P31Prefs.setInt("isCracked-OnlineContest-" + i, 0);
            P31Prefs.setFloat("Score-OnlineContest-" + i, 0f);
        }
        for (int i = 0; i < KEYS_TOBE_DELETED.Length; i++)
            PlayerPrefs.DeleteKey(KEYS_TOBE_DELETED[i]);

        // Failures while deleting folders are ignored, so the reset continues.
        try
        {
            string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
            if (Directory.Exists(path))
                Directory.Delete(path, true);

            path = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
        catch { }

        try
        {
            string path = Application.persistentDataPath + "/starFD.db";

            if (!Directory.Exists(Application.persistentDataPath))
            {
                Directory.CreateDirectory(Application.persistentDataPath);
            }
            try
            {
                // Overwrites starFD.db with the bundled bytes; the first-database flag is cleared
                // only if this write succeeds.
                File.WriteAllBytes(path, GameDatas.instance.dbFile.bytes);
                UserPrefs.setFirstDatabaseFalse();
            }
            catch (System.Exception)
            {
            }
        }
        catch (System.Exception)
        {
        }

        RALVENIXGameConstants.totalClosetValue = 0;
        RALVENIXGameConstants.outfitUnlockCount = 0;
        RALVENIXGameConstants.unlockedOutfits = new string[0];

        // Clear Gamesave
        GameSave.instance.gameSaveData.gameValues.Clear();

        // Both stores are saved after all resets, so each one persists the cleared state.
        PlayerPrefs.Save();
        GameSave.instance.SaveAll();

        // Do it at last time
        RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.coinBalance;
    }
}
