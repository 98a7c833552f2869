/*
 * Shows the load screen first, then loads the scene that follows the current one in build order.
 */
namespace Controllers
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class ComicsStartController : MonoBehaviour
    {
        public LoadScreenController loadScrn;
        
        public void LoadNextScene()
        {
            loadScrn.EnableLoadScreen();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
