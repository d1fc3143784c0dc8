// Stand-in for UnityEngine's Canvas (a plain component; only its gameObject is used).
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
	}
}
