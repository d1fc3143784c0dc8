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
		if (HandleContest(context, path, body))
		{
			return;
		}
		string file = Path.GetFullPath(Path.Combine(ContentDir, path.TrimStart('/')));
		System.Text.RegularExpressions.Match pack = System.Text.RegularExpressions.Regex.Match(path, @"/allAssets_v(\d+)\.zip$");
		if (pack.Success && !File.Exists(file))
		{
			Reply(context, 200, "application/zip", ContentPack(int.Parse(pack.Groups[1].Value)));
			return;
		}
		if (path.Contains("/promotions/") && path.EndsWith(".png") && !File.Exists(file))
		{
			// Promotion art, made on request: a blank placeholder.
			Reply(context, 200, "image/png", BlankPng);
			return;
		}
		if (file.StartsWith(Path.GetFullPath(ContentDir)) && File.Exists(file))
		{
			Reply(context, 200, "application/octet-stream", File.ReadAllBytes(file));
			return;
		}
		Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
	}

	/// <summary>Item types of the packs: image folder, thumbnail folder.</summary>
	private static readonly string[][] PackTypes =
	{
		new[] { "dress", "dress" }, new[] { "top", "top" }, new[] { "bottom", "bottom" }, new[] { "bag", "bag" }, new[] { "Hair", "hair" },
		new[] { "shoes", "shoes" }, new[] { "accessory", "accessory" }, new[] { "swim", "swim" }, new[] { "jewellery", "jewellery" }, new[] { "prop", "prop" },
	};

	/// <summary>Items up to this number are bundled with the game; content pack N brings item BundledItems + N of each type.</summary>
	public const int BundledItems = 6;

	/// <summary>
	/// Content pack N, made on request: a zip whose root folder allAssets_vN/ holds, for each item type,
	/// type/type_n.png.bytes and type_thumb/type_thumb_n.png.bytes (blank placeholder images).
	/// </summary>
	public static byte[] ContentPack(int version)
	{
		int item = BundledItems + version;
		using MemoryStream memory = new MemoryStream();
		using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(memory, System.IO.Compression.ZipArchiveMode.Create, true))
		{
			foreach (string[] type in PackTypes)
			{
				foreach (string entry in new[] { type[0] + "/" + type[0] + "_" + item, type[1] + "_thumb/" + type[1] + "_thumb_" + item })
				{
					using Stream stream = zip.CreateEntry("allAssets_v" + version + "/" + entry + ".png.bytes").Open();
					stream.Write(BlankPng, 0, BlankPng.Length);
				}
			}
		}
		return memory.ToArray();
	}

	/// <summary>A 1x1 transparent PNG: the placeholder art.</summary>
	public static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	/// <summary>The online-contest API: contest lists, leaderboards and a player's wins (wins_&lt;user_id&gt;.xml) from
	/// www/contests/, a player's looks from the state folder (looks/&lt;user_id&gt;.xml), registrations and votes kept.</summary>
	private bool HandleContest(HttpListenerContext context, string path, byte[] body)
	{
		Dictionary<string, string> query = Form(context.Request.Url.Query.TrimStart('?'));
		string contest = query.GetValueOrDefault("contest_id", "");
		string user = Path.GetFileName(query.GetValueOrDefault("user_id", ""));
		string list = null;
		if (path.EndsWith("/users/register"))
		{
			Keep("register", body);
			list = "OK";
		}
		else if (path.EndsWith("/uploads/vote"))
		{
			Keep("votes", body);
			string[] votes = Form(Encoding.UTF8.GetString(body)).GetValueOrDefault("votes", "").Split(',');
			lock (this)
			{
				for (int i = 0; i + 3 < votes.Length; i += 4)
				{
					File.AppendAllText(Path.Combine(StateDir, "tally.txt"), votes[i + 1] + " " + votes[i + 3] + "\n");
				}
			}
			list = "OK";
		}
		else if (path.EndsWith("/contests/voting") || path.EndsWith("/contests/winners"))
		{
			list = Xml(Path.Combine(ContentDir, "contests", path.Substring(path.LastIndexOf('/') + 1) + ".xml"));
		}
		else if (path.EndsWith("/contests/images") || path.EndsWith("/contests/leaderboard"))
		{
			list = Xml(Path.Combine(ContentDir, "contests", path.Substring(path.LastIndexOf('/') + 1) + "_" + Path.GetFileName(contest) + ".xml"));
		}
		else if (path.EndsWith("/users/wins"))
		{
			list = Xml(Path.Combine(ContentDir, "contests", "wins_" + user + ".xml"));
		}
		else if (path.EndsWith("/users/looks"))
		{
			list = Xml(Path.Combine(StateDir, "looks", user + ".xml"));
		}
		if (list == null)
		{
			return false;
		}
		Reply(context, 200, "text/xml", Encoding.UTF8.GetBytes(list));
		return true;
	}

	/// <summary>The hearts counted for an image id, over every vote posted.</summary>
	public int Votes(string imageId)
	{
		string file = Path.Combine(StateDir, "tally.txt");
		int total = 0;
		foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
		{
			string[] parts = line.Split(' ');
			total += parts[0] == imageId ? int.Parse(parts[1]) : 0;
		}
		return total;
	}

	private static string Xml(string file)
	{
		return File.Exists(file) ? File.ReadAllText(file) : "<data></data>";
	}

	/// <summary>A url-encoded form or query, decoded.</summary>
	public static Dictionary<string, string> Form(string text)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			fields[Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
		}
		return fields;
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
