/*
 * Sets the stepmother's CanCatchPlayer flag while the player is inside this trigger. On exit the
 * flag is cleared only if the stepmother is not detecting the player at that moment.
 */
using UnityEngine;

public class CatchRadiusController : MonoBehaviour
{
    [SerializeField] StepmotherController _stepmotherController;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            _stepmotherController.Model.CanCatchPlayer = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && _stepmotherController.Model.IsPlayerDetectingNow == false)
        {
            _stepmotherController.Model.CanCatchPlayer = false;
        }
    }
}
