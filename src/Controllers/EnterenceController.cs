/*
 * A door that leads to another scene. Its OpenDoor override skips the swing animation: it saves
 * the scene state, shows the load screen and loads _sceneToLoad. OpenEnterance instead plays the
 * normal door swing and closes the door again after a delay set by the difficulty.
 */
namespace Controllers
{
    using System.Collections;
    using Managers;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Unity;
    using Zenject;
    using Misc;

    public class EnterenceController : DoorScript
    {
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;
        [Inject] private LoadScreenController _loadScreenController;
        [SerializeField] private string _sceneToLoad;
        
        public override void OpenDoor(Vector3 creaturePosition)
        {
            // The first pass through any entrance clears the fresh-start flag that PlayBtn,
            // RestartBtn and ProjectSceneController set.
            if (GlobalVariables.GameJustStarted)
            {
                GlobalVariables.GameJustStarted = false;
            }
            
            // Saving before the load stores this scene's controllers' state, so CageDoorController
            // and others can restore it when the scene is entered again.
            _scenePersistManager.Save();
            _loadScreenController.EnableLoadScreen();
            SceneManager.LoadScene(_sceneToLoad);
        }

        public void OpenEnterance()
        {
            // Passes the door's forward vector as the creature position, so the swing side depends
            // on that vector's x offset from the parent.
            base.OpenDoor(transform.forward);
            StartCoroutine(CloseEnterence());
        }

        private IEnumerator CloseEnterence()
        {
            // The delay is in seconds of scaled time, so it does not run out while the game is
            // paused.
            yield return new WaitForSeconds(Difficulty.Get().enteranceDelay);
            CloseDoor();
        }
    }
}
