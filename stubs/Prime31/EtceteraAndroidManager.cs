// Stand-in for Prime31's EtceteraAndroidManager (plain): the static events the scripts subscribe to.
#pragma warning disable 0067 // events the scripts subscribe to that the stand-in never raises
using System;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		public static event Action<string> notificationReceivedEvent;
		public static event Action<string> alertButtonClickedEvent;

		internal static void RaiseAlertButtonClicked(string buttonText)
		{
			if (alertButtonClickedEvent != null)
			{
				alertButtonClickedEvent(buttonText);
			}
		}
	}
}
