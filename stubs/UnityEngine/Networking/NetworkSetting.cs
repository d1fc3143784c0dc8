// Stand-in for the engine's web transport: every request goes to EngineHost.Server (GAME_SERVER), done synchronously with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public static class NetworkSetting
	{
		public const string NoHostError = "Cannot resolve destination host";

		public sealed class Response
		{
			public long responseCode;
			public byte[] data = new byte[0];
			public string text = "";
			public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			public string error;
			public bool isNetworkError;
			public bool isHttpError;
		}

		/// <summary>
		/// Every request has a fixed 10-second limit here. In Unity, a timeout of 0, the default,
		/// means no limit.
		/// </summary>
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		// The URL with its scheme and host[:port] replaced by EngineHost.Server (path and query kept); null without a server or for a non-http URL.
		public static string Rewrite(string url)
		{
			string server = EngineHost.Server;
			if (string.IsNullOrEmpty(server) || url == null)
			{
				return null;
			}
			int sep = url.IndexOf("://", StringComparison.Ordinal);
			if (sep < 0)
			{
				return null;
			}
			string scheme = url.Substring(0, sep).ToLowerInvariant();
			if (scheme != "http" && scheme != "https")
			{
				return null;
			}
			int start = url.IndexOfAny(new[] { '/', '?', '#' }, sep + 3);
			string rest = start < 0 ? "/" : url.Substring(start);
			int hash = rest.IndexOf('#');
			if (hash >= 0)
			{
				rest = rest.Substring(0, hash);
			}
			if (!rest.StartsWith("/", StringComparison.Ordinal))
			{
				rest = "/" + rest;
			}
			return server.TrimEnd('/') + rest;
		}

		public static Response Send(string method, string url, byte[] body, string contentType, IDictionary<string, string> headers)
		{
			Response response = new Response();
			string target = Rewrite(url);
			if (target == null)
			{
				response.error = NoHostError;
				response.isNetworkError = true;
				return response;
			}
			try
			{
				using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), target))
				{
					if (body != null)
					{
						request.Content = new ByteArrayContent(body);
					}
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> header in headers)
						{
							if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
							{
								contentType = header.Value;
							}
							else if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
							{
								request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
							}
						}
					}
					if (request.Content != null && contentType != null)
					{
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					using (HttpResponseMessage reply = client.Send(request, HttpCompletionOption.ResponseContentRead))
					{
						response.responseCode = (int)reply.StatusCode;
						using (MemoryStream buffer = new MemoryStream())
						{
							reply.Content.ReadAsStream().CopyTo(buffer);
							response.data = buffer.ToArray();
						}
						response.text = new StreamReader(new MemoryStream(response.data), Encoding.UTF8, true).ReadToEnd();
						foreach (KeyValuePair<string, IEnumerable<string>> header in reply.Headers)
						{
							response.headers[header.Key] = string.Join(", ", header.Value);
						}
						foreach (KeyValuePair<string, IEnumerable<string>> header in reply.Content.Headers)
						{
							response.headers[header.Key] = string.Join(", ", header.Value);
						}
						if (response.responseCode >= 400)
						{
							response.error = response.responseCode + " " + reply.ReasonPhrase;
							response.isHttpError = true;
						}
					}
				}
			}
			catch (TaskCanceledException)
			{
				response.error = "Request timeout";
				response.isNetworkError = true;
			}
			catch (Exception e) when (e is HttpRequestException || e is IOException || e is UriFormatException || e is FormatException || e is ArgumentException)
			{
				response.error = "Cannot connect to destination host";
				response.isNetworkError = true;
			}
			return response;
		}
	}
}
