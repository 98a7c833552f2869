/*
 * A component with no members or behaviour of its own.
 */
using UnityEngine;

public class UnityAdsExample : MonoBehaviour
{
}
