/*
 * Loads the scene at build index 0 when LoadStartScene is called.
 */
namespace Controllers
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class ComicsEndController : MonoBehaviour
    {
        public void LoadStartScene()
        {
            SceneManager.LoadScene(0);
        }
    }
}
