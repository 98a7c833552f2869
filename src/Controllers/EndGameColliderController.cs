/*
 * Turns the exit collider into a trigger only when the global context says the boy is free. A
 * "Player"-tagged object entering it then loads _sceneToLoad. Otherwise the collider stays solid
 * and blocks the way.
 */
namespace Controllers
{
    using Managers;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Zenject;

    public class EndGameColliderController : MonoBehaviour
    {
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;
        [SerializeField] private string _sceneToLoad;

        private bool _isBoyFree;

        private Collider _boxCollider;

        private void Start()
        {
            _boxCollider = GetComponent<BoxCollider>();
            
            // When the key was never set, the value is null and _isBoyFree keeps its default of
            // false.
            var isBoyFreeObj = _globalPersistManager.GetSceneContext("isBoyFree");

            if(isBoyFreeObj != null)
            {
                _isBoyFree = (bool) isBoyFreeObj;
            }
            
            // This is read once in Start, so freeing the boy later in the same scene does not
            // change the collider until the scene is loaded again.
            _boxCollider.isTrigger = _isBoyFree;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (_isBoyFree && other.gameObject.CompareTag("Player"))
            {
                SceneManager.LoadScene(_sceneToLoad);
            }
        }
    }
}
