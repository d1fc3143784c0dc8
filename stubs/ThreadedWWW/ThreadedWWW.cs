// Stand-in for the ThreadedWWW download plug-in: named queues of real downloads (through UnityEngine.Networking.NetworkSetting),
// worked by ThreadedWWWManager's Update on the frame loop: one step a frame (start, then fetch), with pause, abort and a time-out check;
// a download the server does not answer stays unfinished, as the plug-in would wait on it, until the queue is aborted.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class ThreadedWWW
{
	// Raises OnDownloadComplete on the main thread (from ThreadedWWWManager.Update), on success and on error alike.
	public class MainThreadDownloadHandler
	{
		public event Action OnDownloadComplete;

		internal void Raise()
		{
			this.OnDownloadComplete?.Invoke();
		}
	}

	public readonly MainThreadDownloadHandler mainThreadDownloadHandler = new MainThreadDownloadHandler();
	internal readonly string url;
	// The save path of GetFile (null for GetText).
	public readonly string downloadFileName;
	public bool isError { get; private set; }
	internal string error;
	public string text { get; private set; } = "";
	internal bool isDone;
	internal float progress;
	// No answer (server down or unreachable, not an HTTP error): the plug-in would wait for it, so it never ends; its queue times out.
	internal bool stalled;

	ThreadedWWW(string url, string downloadFileName)
	{
		this.url = url;
		this.downloadFileName = downloadFileName;
	}

	public static ThreadedWWW GetFile(string url, string savePath)
	{
		return new ThreadedWWW(url, savePath);
	}

	public static ThreadedWWW GetText(string url)
	{
		return new ThreadedWWW(url, null);
	}

	// Does the request (blocking, as the engine's network does) and saves or keeps the reply.
	internal void Download()
	{
		NetworkSetting.Response response = NetworkSetting.Send("GET", this.url, null, null, null);
		if (response.isNetworkError && response.error != NetworkSetting.NoHostError)
		{
			Debug.Log("ThreadedWWW: GET " + this.url + " no answer (" + response.error + "), waiting");
			this.stalled = true;
			return;
		}
		if (response.error == null)
		{
			try
			{
				if (this.downloadFileName != null)
				{
					string dir = Path.GetDirectoryName(this.downloadFileName);
					if (!string.IsNullOrEmpty(dir))
					{
						Directory.CreateDirectory(dir);
					}
					File.WriteAllBytes(this.downloadFileName, response.data);
				}
				else
				{
					this.text = response.text;
				}
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				this.error = e.Message;
			}
		}
		else
		{
			this.error = response.error;
		}
		this.isError = this.error != null;
		Debug.Log("ThreadedWWW: GET " + this.url + (this.isError ? " failed: " + this.error : " done" + (this.downloadFileName != null ? " -> " + this.downloadFileName : "")));
		this.progress = 1f;
		this.isDone = true;
	}

	public void Dispose()
	{
		this.text = "";
	}
}

public class ThreadedWWWQueue
{
	public readonly string queueName;
	internal readonly Queue<ThreadedWWW> pending = new Queue<ThreadedWWW>();
	internal ThreadedWWW current;
	internal bool isPaused;
	// Time.time of the last start or end of a download (or of the resume after a pause).
	internal float lastActivityTime;

	internal ThreadedWWWQueue(string queueName)
	{
		this.queueName = queueName;
	}

	public bool IsComplete => this.pending.Count == 0 && (this.current == null || this.current.isDone);

	// 0..1 for the download being worked on (1 once it ended, until the next one starts).
	public float GetCurrentWWWProgress()
	{
		return this.current == null ? 0f : this.current.progress;
	}

	// Drops every queued download and the one not yet fetched; their OnDownloadComplete is never raised.
	public void Abort()
	{
		Debug.Log("ThreadedWWWQueue " + this.queueName + ": aborted (" + (this.pending.Count + (this.current != null && !this.current.isDone ? 1 : 0)) + " download(s) dropped)");
		this.pending.Clear();
		this.current = null;
	}

	// One step: start the next download, or fetch the started one and raise its completion.
	internal void Step()
	{
		if (this.isPaused)
		{
			return;
		}
		if (this.current == null || this.current.isDone)
		{
			if (this.pending.Count == 0)
			{
				return;
			}
			this.current = this.pending.Dequeue();
			this.lastActivityTime = Time.time;
			return;
		}
		ThreadedWWW www = this.current;
		if (www.stalled)
		{
			return;
		}
		www.Download();
		if (www.stalled)
		{
			return;
		}
		this.lastActivityTime = Time.time;
		www.mainThreadDownloadHandler.Raise();
	}
}

public class ThreadedWWWManager : MonoBehaviour
{
	public const string NAME_CONTEST_DATA_DOWNLOADING_CONTENT = "ContestData_DownloadingContent";
	public const string NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER = "AssetDownload_AssetDownloadHelper";
	// Seconds of game time a running, unpaused queue may go without a download starting or ending.
	public const float TIME_OUT = 10f;

	public static ThreadedWWWManager instance;

	readonly List<ThreadedWWWQueue> queues = new List<ThreadedWWWQueue>();

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else if (instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	void Update()
	{
		foreach (ThreadedWWWQueue queue in this.queues.ToArray())
		{
			queue.Step();
		}
	}

	// Null until something was added under that name.
	public ThreadedWWWQueue GetQueueWithName(string queueName)
	{
		return this.queues.Find(q => q.queueName == queueName);
	}

	public void AddToQueue(string queueName, ThreadedWWW www)
	{
		ThreadedWWWQueue queue = this.GetQueueWithName(queueName);
		if (queue == null)
		{
			queue = new ThreadedWWWQueue(queueName);
			this.queues.Add(queue);
		}
		if (queue.IsComplete)
		{
			queue.lastActivityTime = Time.time;
		}
		queue.pending.Enqueue(www);
	}

	public void PauseQueue(string queueName, bool isPause)
	{
		ThreadedWWWQueue queue = this.GetQueueWithName(queueName);
		if (queue == null || queue.isPaused == isPause)
		{
			return;
		}
		queue.isPaused = isPause;
		queue.lastActivityTime = Time.time;
		Debug.Log("ThreadedWWWQueue " + queueName + (isPause ? ": paused" : ": resumed"));
	}

	// True when an unfinished, unpaused queue has had no download start or end for TIME_OUT seconds.
	public bool CheckIfQueueShouldTimeOut()
	{
		foreach (ThreadedWWWQueue queue in this.queues)
		{
			if (!queue.IsComplete && !queue.isPaused && Time.time - queue.lastActivityTime >= TIME_OUT)
			{
				Debug.Log("ThreadedWWWQueue " + queue.queueName + ": timed out");
				return true;
			}
		}
		return false;
	}
}
