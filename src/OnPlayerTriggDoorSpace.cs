/*
 * Opens the linked door, passing Vector3.zero, when the assigned player object enters this trigger
 * collider.
 */
using Controllers;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class OnPlayerTriggDoorSpace : MonoBehaviour {
	public EnterenceController door;
	public GameObject player;

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject == player) {
			door.OpenDoor(Vector3.zero);
		}
	}
}
