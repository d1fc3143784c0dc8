// Stand-in for Prime31's Etcetera Android plug-in (plain, not rebuilt): toasts, alerts, progress dialogs, local notifications, share, permissions (granted ones kept in <data>/permissions.txt, as the device keeps them), gallery; recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public class Notification
		{
			public int requestCode;
			public long secondsFromNow;
			public string title;
			public string subtitle;
			public string tickerText;
			public string extraData;
		}

		public static readonly List<Notification> ScheduledNotifications = new List<Notification>();
		static string PermissionsFile => Path.Combine(EngineHost.DataDir, "permissions.txt");
		public static string ProgressDialog;

		public static void showToast(string text, bool displayAsLongToast)
		{
			EngineHost.Notice("toast", text);
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			EngineHost.Notice("alert", title + " | " + message + " | [" + positiveButton + "]");
		}

		public static void showProgressDialog(string title, string message)
		{
			ProgressDialog = title + " | " + message;
			EngineHost.Notice("progress", ProgressDialog);
		}

		public static void hideProgressDialog()
		{
			if (ProgressDialog != null)
			{
				Debug.Log("Etcetera: progress dialog hidden");
			}
			ProgressDialog = null;
		}

		public static void scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, string smallIcon, string largeIcon, int requestCode)
		{
			ScheduledNotifications.RemoveAll(n => n.requestCode == requestCode);
			ScheduledNotifications.Add(new Notification { requestCode = requestCode, secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData });
			Debug.Log("Etcetera: notification " + requestCode + " scheduled in " + secondsFromNow + " s: " + title + " | " + subtitle + " | " + tickerText + " (" + extraData + ")");
		}

		public static void cancelNotification(int requestCode)
		{
			int removed = ScheduledNotifications.RemoveAll(n => n.requestCode == requestCode);
			Debug.Log("Etcetera: notification " + requestCode + " cancelled" + (removed == 0 ? " (none scheduled)" : ""));
		}

		// The launch: when the player opened a notification, its extras are in <DataDir>/launch-notification.txt (the device's
		// part, written by hand or by a test); they reach notificationReceivedEvent on a later frame, as the plug-in sends them.
		public static void checkForNotifications()
		{
			string launch = Path.Combine(EngineHost.DataDir, "launch-notification.txt");
			if (!File.Exists(launch))
			{
				Debug.Log("Etcetera: checkForNotifications (the app was not opened from a notification)");
				return;
			}
			string extras = File.ReadAllText(launch).Trim();
			File.Delete(launch);
			Debug.Log("Etcetera: checkForNotifications: the app was opened from a notification with extras " + extras);
			ServiceLater.Run(() => EtceteraAndroidManager.RaiseNotificationReceived(extras));
		}

		public static void shareImageWithNativeShareIntent(string pathToImage, string title)
		{
			EngineHost.Notice("share", title + " | " + pathToImage);
		}

		public static bool saveImageToGallery(string pathToPhoto, string title)
		{
			bool exists = File.Exists(pathToPhoto);
			EngineHost.Notice("gallery", title + " | " + pathToPhoto + (exists ? "" : " (file missing)"));
			return exists;
		}

		public static bool checkSelfPermission(string permission)
		{
			return File.Exists(PermissionsFile) && Array.IndexOf(File.ReadAllLines(PermissionsFile), permission) >= 0;
		}

		public static bool shouldShowRequestPermissionRationale(string permission)
		{
			return false;
		}

		// The player answers "Allow": every permission requested is granted from then on.
		public static void requestPermissions(string[] permissions, int requestCode)
		{
			File.AppendAllLines(PermissionsFile, permissions);
			Debug.Log("Etcetera: permissions requested (" + requestCode + ") and granted: " + string.Join(", ", permissions));
		}
	}
}
