/*
 * Loading screen that waits one frame, then loads the next scene in build order asynchronously and
 * shows progress in a bar and a text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour {
	public Text txt;
	public Image bar;
	private bool first = true;

	private AsyncOperation op;

	private void Update() {
		if (first) {
			first = false;
			return;
		}

		if (op == null) {
			op = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
		}
		if (op != null) {
			// Progress stops at 0.9 until the scene activates, so it is rescaled: 0.45 shows as
			// 50%.
			float curProgress = Mathf.Min(1f, op.progress / 0.9f);
			bar.fillAmount = curProgress;
			txt.text = string.Format("Loaded... {0}%", Mathf.Round(curProgress * 100f));
		}		
	}
}
