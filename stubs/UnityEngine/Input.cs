// Stand-in for UnityEngine.Input and GUI: keys and GUI buttons come from the host's input feed; no mouse.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => EngineHost.KeyDown(key);
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static Vector3 mousePosition => new Vector3(0f, 0f, 0f);
	}

	public static class GUI
	{
		// True once after the host's PressGui(text).
		public static bool Button(Rect position, string text) => EngineHost.TakeGui(text);
	}
}
