/*
 * Starts a new game. It clears the end flag, marks a fresh start, resets both the global and the
 * scene persist contexts, restores time and loads the next scene in build order.
 */
namespace Controllers.Buttons
{
    using Managers;
    using Misc;
    using Zenject;
    using Unity;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class PlayBtn : CommonBtn
    {
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;
        [Inject] private PlayerConfig _playerConfig;

        /// <summary>
        /// Writes to the injected PlayerConfig, which HidenCameraController also reads for its drag
        /// rotation speed.
        /// </summary>
        public void SetCameraRotationSpeed(float speed)
        {
            _playerConfig.CameraRotationSpeed = speed;
        }

        protected override void OnStart()
        {
            ButtonManager.Add(this);
        }

        public override void OnClick()
        {
            base.OnClick();
            GlobalVariables.GameEnded = false;
            GlobalVariables.GameJustStarted = true;
            _globalPersistManager.ResetContext();
            _scenePersistManager.ResetContext();
            Time.timeScale = 1f;
            // Loads by build index, so from index 0 this loads index 1.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
