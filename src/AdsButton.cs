using UnityEngine;

/// <summary>
/// Marks a button that is paid for with a rewarded video.
/// </summary>
public class AdsButton : MonoBehaviour
{
}
