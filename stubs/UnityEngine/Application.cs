// Stand-in for UnityEngine.Application, Screen, SystemInfo and Caching: plain device values, folders under EngineHost.DataDir.
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Reachability only follows whether EngineHost.Server is set, and OpenURL and Quit hand off to
	/// EngineHost instead of opening a browser or ending the app as Unity does.
	/// </summary>
	public enum SystemLanguage
	{
		ChineseSimplified, English, French, German, Indonesian, Italian, Japanese, Portuguese, Russian, Spanish, Turkish
	}

	public enum NetworkReachability
	{
		NotReachable, ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		static string Folder(string name)
		{
			string path = Path.Combine(EngineHost.DataDir, name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string persistentDataPath => Folder("persistent");
		public static string temporaryCachePath => Folder("cache");
		// The installed package; nothing is unpacked there.
		public static string dataPath => Path.Combine(EngineHost.DataDir, "app");
		public static string version => "3.0";
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;

		public static NetworkReachability internetReachability =>
			string.IsNullOrEmpty(EngineHost.Server) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url)
		{
			EngineHost.Notice("url", url);
		}

		public static void Quit()
		{
			EngineHost.RequestQuit();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in Phone";
		// In megabytes.
		public static int systemMemorySize => 3072;
	}

	public static class Caching
	{
		public static bool ready => true;
	}
}
