// Stand-in for every web server the game calls (world clock, tuning data, feedback, content, the online
// contest API). Not the real servers: one small HttpListener program on 127.0.0.1 that answers by path,
// serves files from its data folder and keeps what is posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class StandInServer : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	private readonly Thread thread;

	public int Port { get; }

	/// <summary>Files served by path (GET).</summary>
	public string ContentDir { get; }

	/// <summary>What the server keeps (posted forms, registrations, votes).</summary>
	public string StateDir { get; }

	public string Url => "http://127.0.0.1:" + Port;

	public StandInServer(int port, string contentDir, string stateDir)
	{
		Port = port;
		ContentDir = contentDir;
		StateDir = stateDir;
		Directory.CreateDirectory(stateDir);
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		thread = new Thread(Loop) { IsBackground = true };
		thread.Start();
	}

	public static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		using StandInServer server = new StandInServer(port, DefaultContentDir(), args.Length > 1 ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "server-state"));
		Console.WriteLine("stand-in server on " + server.Url);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	/// <summary>The folder www/ beside this project's sources, found from the current folder or the program's.</summary>
	public static string DefaultContentDir()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "stubs", "Server", "www");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
		}
		return Path.Combine(Directory.GetCurrentDirectory(), "www");
	}

	private void Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
			}
		}
	}

	private void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;
		byte[] body = ReadBody(request);
		if (path.EndsWith("/utcnow"))
		{
			// The world clock: minute precision, as the game's readers expect.
			string now = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm'Z'");
			Reply(context, 200, "application/json", Encoding.UTF8.GetBytes("{\"currentDateTime\":\"" + now + "\"}"));
			return;
		}
		if (request.HttpMethod == "POST" && path.Contains("feedback", StringComparison.OrdinalIgnoreCase))
		{
			Keep("feedback", body);
			Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
			return;
		}
		string file = Path.GetFullPath(Path.Combine(ContentDir, path.TrimStart('/')));
		if (file.StartsWith(Path.GetFullPath(ContentDir)) && File.Exists(file))
		{
			Reply(context, 200, "application/octet-stream", File.ReadAllBytes(file));
			return;
		}
		Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
	}

	/// <summary>Appends one posted body, as a line, to the state file of that kind.</summary>
	public void Keep(string kind, byte[] body)
	{
		lock (this)
		{
			File.AppendAllText(Path.Combine(StateDir, kind + ".txt"), Encoding.UTF8.GetString(body) + "\n");
		}
	}

	public string[] Kept(string kind)
	{
		string file = Path.Combine(StateDir, kind + ".txt");
		return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
	}

	private static byte[] ReadBody(HttpListenerRequest request)
	{
		using MemoryStream memory = new MemoryStream();
		request.InputStream.CopyTo(memory);
		return memory.ToArray();
	}

	private static void Reply(HttpListenerContext context, int status, string type, byte[] bytes)
	{
		context.Response.StatusCode = status;
		context.Response.ContentType = type;
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	public void Dispose()
	{
		listener.Close();
	}
}
