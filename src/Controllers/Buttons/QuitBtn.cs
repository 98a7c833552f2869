/*
 * Quits the application on click and keeps the base OnStart registration.
 */
namespace Controllers.Buttons
{
    using Unity;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class QuitBtn : CommonBtn
    {
        public override void OnClick()
        {
            Application.Quit();
        }
    }
}
