// Stand-in for the UniShare sharing plug-in: only its component type is named by the scripts (a field never used).
using UnityEngine;

public class UniShare : MonoBehaviour
{
}
