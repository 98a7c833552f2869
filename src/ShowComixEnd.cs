/*
 * Loads the scene whose name the caller passes in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowComixEnd : MonoBehaviour {
	public void JumpToScene(string sceneName) {
		SceneManager.LoadScene(sceneName);
	}
}
