// The start: plays Unity's part. Sets the folders and settings, registers the scene table, loads the
// first scene (Preloader, or the one named after --scene) and runs frames, reading one command a line from standard input.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		StandInServer server = null;
		if (Array.IndexOf(args, "--server") >= 0)
		{
			// The stand-in server in this process, on a free port, its state under the data folder.
			string data = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
			server = new StandInServer(FreePort(), StandInServer.DefaultContentDir(), Path.Combine(data, "server"));
			Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		}
		int scene = Array.IndexOf(args, "--scene");
		Commands.Boot(scene >= 0 && scene + 1 < args.Length ? args[scene + 1] : null);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.In.ReadLine()) != null)
		{
			if (!Commands.Execute(line, Console.Out))
			{
				break;
			}
		}
		server?.Dispose();
		return 0;
	}

	public static int FreePort()
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}
}
