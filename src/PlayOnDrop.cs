/*
 * Plays the assigned sound when this body hits an object tagged Floor, FloorB or Grass.
 */
using UnityEngine;

public class PlayOnDrop : MonoBehaviour {
	public AudioSource source;

	void OnCollisionEnter(Collision collision) {
		string otherTag = collision.gameObject.tag;
		if (otherTag == "Floor" || otherTag == "FloorB" || otherTag == "Grass") {
			source.Play();
		}
	}
}
