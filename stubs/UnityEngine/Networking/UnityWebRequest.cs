// Stand-in for UnityEngine.Networking.UnityWebRequest (as called: Put, timeout, Send, error); sent synchronously through NetworkSetting.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest
	{
		private readonly string url;
		private readonly string method;
		private readonly byte[] body;
		private NetworkSetting.Response response;

		private UnityWebRequest(string url, string method, byte[] body)
		{
			this.url = url;
			this.method = method;
			this.body = body;
		}

		/// <summary>
		/// This value is stored but never read here. Unity aborts the request once this many
		/// seconds have passed.
		/// </summary>
		public int timeout { get; set; }

		public string error
		{
			get { return this.response == null ? null : this.response.error; }
		}

		public static UnityWebRequest Put(string uri, byte[] bodyData)
		{
			return new UnityWebRequest(uri, "PUT", bodyData);
		}

		public UnityWebRequestAsyncOperation Send()
		{
			this.response = NetworkSetting.Send(this.method, this.url, this.body, "application/octet-stream", null);
			return new UnityWebRequestAsyncOperation();
		}
	}
}
