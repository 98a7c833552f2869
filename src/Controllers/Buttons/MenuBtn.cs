/*
 * A menu button that starts hidden and, when clicked, restores normal time flow and loads the
 * scene at build index 0.
 */
namespace Controllers.Buttons
{
    using Unity;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class MenuBtn : CommonBtn
    {
        protected override void OnStart()
        {
            base.OnStart();
            Disable();
        }

        public override void OnClick()
        {
            // Time.timeScale is static and outlives scene loads, so a value of 0 left by pausing
            // would freeze the loaded scene.
            Time.timeScale = 1f;
            SceneManager.LoadScene(0);
        }
    }
}
