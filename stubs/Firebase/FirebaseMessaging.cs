// Stand-in for Firebase Cloud Messaging (plain, not rebuilt): the events exist, nothing raises them.
#pragma warning disable 0067 // events the scripts subscribe to that the stand-in never raises
using System;

namespace Firebase.Messaging
{
	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; private set; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }
	}

	public class FirebaseMessage
	{
		public string From { get; private set; }
		public System.Collections.Generic.IDictionary<string, string> Data { get; private set; }
	}

	public static class FirebaseMessaging
	{
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
	}
}
