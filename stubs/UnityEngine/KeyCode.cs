// Stand-in for UnityEngine.KeyCode: the keys the scripts test.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}
}
