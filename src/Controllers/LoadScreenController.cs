/*
 * A full-screen overlay that hides itself in Start and is shown again by EnableLoadScreen before
 * scene loads.
 */
namespace Controllers
{
    using UnityEngine;
    using UnityEngine.UI;

    public class LoadScreenController : MonoBehaviour
    {
        private Image _image;

        private void Start()
        {
            _image = GetComponent<Image>();
            // Start runs only if the object is active when the scene begins, so the screen must
            // start active for this hiding step to run.
            DisableLoadScreen();
        }

        public void EnableLoadScreen()
        {
            gameObject.SetActive(true);
        }

        public void DisableLoadScreen()
        {
            gameObject.SetActive(false);
        }
    }
}
