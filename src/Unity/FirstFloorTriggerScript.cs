/*
 * Sets the Location of any character with an ICharacterLocation component to FirstFloor when it
 * leaves this trigger volume.
 */
namespace Unity
{
    using Misc;
    using UnityEngine;

    public class FirstFloorTriggerScript : MonoBehaviour
    {
        private void OnTriggerExit(Collider other)
        {
            // Only the collider's own GameObject is searched, so the component must sit next to
            // the collider.
            var character = other.GetComponent<ICharacterLocation>();
            
            if (character != null)
            {
                character.Location = Location.FirstFloor;
                Debug.Log(other.gameObject + " first");
            }
        }
    }
}
