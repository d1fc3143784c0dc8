// Stand-in for UnityEngine.Time: simulated time, a fixed step per host frame; nothing sleeps.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 0.05f;
		internal static double now;
		internal static int frames;

		public static float deltaTime => Step;

		public static float time => (float)now;

		internal static void Advance()
		{
			frames++;
			now += Step;
		}
	}
}
