// Stand-in for Prime31's Play Game Services plug-in (plain, not rebuilt): one local player signs in (with the setting GAME_DECLINE_SIGNIN
// the player declines the sign-in the start asks for, and later ones succeed), achievements are recorded, snapshots are files under <DataDir>/cloud/.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Keeps all Play Games state in this process: sign-in succeeds after the one optional decline,
	/// achievements live in a static list, and snapshots are plain files under CloudDir, where Play
	/// Games keeps them online.
	/// </summary>
	public static class PlayGameServices
	{
		static readonly GPGPlayerInfo localPlayer = new GPGPlayerInfo
		{
			playerId = "player1",
			name = "Local Player",
			title = "",
			avatarUrl = "https://avatars.playgames.example/avatars/player1.png",
			avatarUri = "content://avatars/player1.png",
			avatarUrlHiRes = "https://avatars.playgames.example/avatars/player1_hires.png",
			avatarUriHiRes = "content://avatars/player1_hires.png"
		};
		static bool signedIn;

		// Start setting: the player dismisses the first sign-in of the run.
		static bool declineAtStart = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DECLINE_SIGNIN"));

		public static readonly List<string> UnlockedAchievements = new List<string>();

		public static string CloudDir
		{
			get { return Path.Combine(EngineHost.DataDir, "cloud"); }
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		// Answers on the next frame, as Play Games does; the scripts subscribe before or right after calling.
		public static void authenticate()
		{
			Debug.Log("PlayGames: authenticate");
			ServiceLater.Run(SignIn);
		}

		public static void attemptSilentAuthentication()
		{
			Debug.Log("PlayGames: attemptSilentAuthentication");
			ServiceLater.Run(SignIn);
		}

		static void SignIn()
		{
			if (declineAtStart)
			{
				declineAtStart = false;
				Debug.Log("PlayGames: sign-in declined by the player");
				GPGManager.RaiseAuthenticationFailed("sign-in declined");
				return;
			}
			signedIn = true;
			Debug.Log("PlayGames: signed in as " + localPlayer.playerId + " (" + localPlayer.name + ")");
			GPGManager.RaiseAuthenticationSucceeded(localPlayer.playerId);
		}

		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			return signedIn ? localPlayer : null;
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			bool newlyUnlocked = !UnlockedAchievements.Contains(achievementId);
			if (newlyUnlocked)
			{
				UnlockedAchievements.Add(achievementId);
			}
			Debug.Log("PlayGames: achievement " + achievementId + (newlyUnlocked ? " unlocked" : " already unlocked"));
			ServiceLater.Run(() => GPGManager.RaiseUnlockAchievementSucceeded(achievementId, newlyUnlocked));
		}

		/// <summary>
		/// Only posts a notice listing the recorded ids, where the plug-in opens the Play Games
		/// achievements screen.
		/// </summary>
		public static void showAchievements()
		{
			EngineHost.Notice("achievements", UnlockedAchievements.Count == 0 ? "(none)" : string.Join(", ", UnlockedAchievements));
		}

		/// <summary>
		/// conflictPolicy is ignored and a save just overwrites the file, while Play Games uses the
		/// policy to settle conflicting saves.
		/// </summary>
		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			string path = Path.Combine(CloudDir, snapshotName);
			try
			{
				if (!createIfMissing && !File.Exists(path))
				{
					throw new FileNotFoundException("no snapshot named " + snapshotName);
				}
				Directory.CreateDirectory(CloudDir);
				File.WriteAllBytes(path, data);
			}
			catch (Exception e)
			{
				Debug.Log("PlayGames: snapshot " + snapshotName + " not saved: " + e.Message);
				GPGManager.RaiseSaveSnapshotFailed(e.Message);
				return;
			}
			Debug.Log("PlayGames: snapshot " + snapshotName + " saved (" + data.Length + " bytes, \"" + description + "\")");
			GPGManager.RaiseSaveSnapshotSucceeded();
		}

		public static void loadSnapshot(string snapshotName)
		{
			string path = Path.Combine(CloudDir, snapshotName);
			GPGSnapshot snapshot = new GPGSnapshot();
			try
			{
				if (File.Exists(path))
				{
					snapshot.snapshotData = File.ReadAllBytes(path);
					snapshot.hasDataAvailable = true;
				}
			}
			catch (Exception e)
			{
				Debug.Log("PlayGames: snapshot " + snapshotName + " not loaded: " + e.Message);
				GPGManager.RaiseLoadSnapshotFailed(e.Message);
				return;
			}
			Debug.Log("PlayGames: snapshot " + snapshotName + (snapshot.hasDataAvailable ? " loaded (" + snapshot.snapshotData.Length + " bytes)" : " has no data"));
			GPGManager.RaiseLoadSnapshotSucceeded(snapshot);
		}
	}

	public class GPGPlayerInfo
	{
		public string playerId;
		public string name;
		public string title;
		public string avatarUrl;
		public string avatarUri;
		public string avatarUrlHiRes;
		public string avatarUriHiRes;
	}

	public class GPGSnapshot
	{
		public bool hasDataAvailable;
		public byte[] snapshotData;
	}

	public enum GPGSnapshotConflictPolicy
	{
		UseMostRecentlyModified
	}
}
