/*
 * An empty MonoBehaviour component; it declares no fields or methods.
 */
using UnityEngine;

public class GravityController : MonoBehaviour
{
}
