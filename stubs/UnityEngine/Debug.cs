// Stand-in for UnityEngine.Debug: writes to EngineHost.Log.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Log.WriteLine(message?.ToString() ?? "Null");
		}

		/// <summary>
		/// Unity marks the level by log type, not prefix.
		/// </summary>
		public static void LogWarning(object message)
		{
			EngineHost.Log.WriteLine("Warning: " + (message?.ToString() ?? "Null"));
		}

		public static void LogError(object message)
		{
			EngineHost.Log.WriteLine("Error: " + (message?.ToString() ?? "Null"));
		}
	}
}
