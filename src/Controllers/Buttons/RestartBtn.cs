/*
 * Restarts play. It resets the game flags and both persist contexts, restores time and reloads the
 * scene named in _sceneNameToLoad. The button starts hidden.
 */
namespace Controllers.Buttons
{
    using Misc;
    using Unity;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Zenject;
    using Managers;

    public class RestartBtn : CommonBtn
    {
        /// <summary>
        /// The scene is loaded by name, so a scene with this name must be in the build settings.
        /// </summary>
        private string _sceneNameToLoad = "Garden";
        
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;

        protected override void OnStart()
        {
            base.OnStart();
            Disable();
        }

        public override void OnClick()
        {
            GlobalVariables.GameEnded = false;
            GlobalVariables.GameJustStarted = true;
            _globalPersistManager.ResetContext();
            _scenePersistManager.ResetContext();
            Time.timeScale = 1f;
            SceneManager.LoadScene(_sceneNameToLoad);
        }
    }
}
