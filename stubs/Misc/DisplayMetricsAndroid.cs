// Stand-in for the DisplayMetricsAndroid helper: the device's screen size in pixels (the engine's Screen) and a fixed 320 dpi.
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int WidthPixels => Screen.width;
	public static int HeightPixels => Screen.height;
	public static float XDPI => 320f;
	public static float YDPI => 320f;
}
