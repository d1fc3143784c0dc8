// Stand-in for Prime31's GPGManager (plain): the Play Games static events the scripts subscribe to.
#pragma warning disable 0067 // events the scripts subscribe to that the stand-in never raises
using System;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		/// <summary>
		/// This event has no Raise helper, so its handlers never run here, unlike the SDK, which
		/// raises it when an unlock fails.
		/// </summary>
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
		}

		internal static void RaiseAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null) authenticationFailedEvent(error);
		}

		internal static void RaiseUnlockAchievementSucceeded(string achievementId, bool newlyUnlocked)
		{
			if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(achievementId, newlyUnlocked);
		}

		internal static void RaiseSaveSnapshotSucceeded()
		{
			if (saveSnapshotSucceededEvent != null) saveSnapshotSucceededEvent();
		}

		internal static void RaiseSaveSnapshotFailed(string error)
		{
			if (saveSnapshotFailedEvent != null) saveSnapshotFailedEvent(error);
		}

		internal static void RaiseLoadSnapshotSucceeded(GPGSnapshot snapshot)
		{
			if (loadSnapshotSucceededEvent != null) loadSnapshotSucceededEvent(snapshot);
		}

		internal static void RaiseLoadSnapshotFailed(string error)
		{
			if (loadSnapshotFailedEvent != null) loadSnapshotFailedEvent(error);
		}
	}
}
