// Stand-in for UnityEngine's WWW and WWWForm: the request is done at construction (synchronously) through NetworkSetting.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		private readonly NetworkSetting.Response response;
		private Texture2D loaded;

		public WWW(string url)
			: this(url, null, null, null)
		{
		}

		public WWW(string url, WWWForm form)
			: this(url, form.data, "POST", form.headers)
		{
		}

		public WWW(string url, byte[] postData)
			: this(url, postData, "POST", null)
		{
		}

		private WWW(string url, byte[] postData, string method, Dictionary<string, string> headers)
		{
			string contentType = null;
			if (postData == null)
			{
				method = "GET";
			}
			else if (headers == null || !headers.ContainsKey("Content-Type"))
			{
				contentType = "application/x-www-form-urlencoded";
			}
			this.response = NetworkSetting.Send(method, url, postData, contentType, headers);
		}

		public bool isDone
		{
			get { return true; }
		}

		public override bool keepWaiting
		{
			get { return !this.isDone; }
		}

		public string error
		{
			get { return this.response.error; }
		}

		public byte[] bytes
		{
			get { return this.response.data; }
		}

		public string text
		{
			get { return this.response.text; }
		}

		public Texture2D texture
		{
			get
			{
				// The image is decoded once and the same object is returned on later reads.
				// Unity's WWW makes a new Texture2D on each read.
				if (this.loaded == null)
				{
					this.loaded = new Texture2D(2, 2);
					this.loaded.LoadImage(this.response.data);
				}
				return this.loaded;
			}
		}
	}

	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			this.fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		internal Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				StringBuilder body = new StringBuilder();
				foreach (KeyValuePair<string, string> pair in this.fields)
				{
					if (body.Length > 0)
					{
						body.Append('&');
					}
					body.Append(Uri.EscapeDataString(pair.Key)).Append("=").Append(Uri.EscapeDataString(pair.Value));
				}
				return Encoding.UTF8.GetBytes(body.ToString());
			}
		}
	}
}
