// Stand-in for the ByteBuffer sample's GUIControls: the screen rectangle of the sample's n-th OnGUI button (a column from the top left).
using UnityEngine;

public static class GUIControls
{
	public static Rect GetButtonRect(int index)
	{
		return new Rect(10f, 10f + (index - 1) * 60f, 200f, 50f);
	}
}
