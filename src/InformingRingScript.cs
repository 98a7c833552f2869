using UnityEngine;

/// <summary>
/// The ring shown while the player aims at an item or an action object.
/// </summary>
public class InformingRingScript : MonoBehaviour
{
    public void Show()
    {
        JackUtils.ControllActive(gameObject, true);
    }

    public void Hide()
    {
        JackUtils.ControllActive(gameObject, false);
    }
}
