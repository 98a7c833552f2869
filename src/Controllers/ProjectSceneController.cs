/*
 * On Awake it marks a fresh game start and clears both persist contexts. Every Awake in a loaded
 * scene runs before any Start, so the reset happens before other objects read state in their
 * Start.
 */
namespace Controllers 
{
    using Managers;
    using Zenject;
    using Misc;
    using UnityEngine;

    public class ProjectSceneController : MonoBehaviour
    {
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;

        private void Awake()
        {
            GlobalVariables.GameJustStarted = true;
            _globalPersistManager.ResetContext();
            _scenePersistManager.ResetContext();
        }
    }
}
