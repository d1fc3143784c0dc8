// Stand-in for Prime31's EtceteraAndroidManager (plain): the static events the scripts subscribe to.
using System;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		public static event Action<string> notificationReceivedEvent;

		internal static void RaiseNotificationReceived(string extras)
		{
			Debug.Log("Etcetera: notificationReceivedEvent(" + extras + ") to " + (notificationReceivedEvent == null ? 0 : notificationReceivedEvent.GetInvocationList().Length) + " handler(s)");
			if (notificationReceivedEvent != null)
			{
				notificationReceivedEvent(extras);
			}
		}
	}
}
