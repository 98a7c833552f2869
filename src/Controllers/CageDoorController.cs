/*
 * Opens a cage door once every one of its locks is open, then takes the boy out of the scene and
 * enables his UI image. In Awake the door hands itself to the scene persist manager, which uses
 * Save and Load to keep the open state across scene loads. When the locks open it, the door also
 * writes "isBoyFree" to the global context. EndGameColliderController reads that value in its
 * Start to decide whether the exit collider acts as a trigger.
 */
namespace Controllers
{
    using System.Collections.Generic;
    using Managers;
    using Unity.ActionObjects;
    using UnityEngine;
    using Zenject;

    public class CageDoorController : MonoBehaviour, IPersistController
    {
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;

        [SerializeField] private List<LockController> _locks;
        [SerializeField] private float _openedDoorsRotation;

        [SerializeField] private GameObject _boy;
        [SerializeField] private BoyUIController _boyUI;

        private bool _isOpen;

        public string Name { get { return gameObject.name; } }
        
        private void Awake()
        {
            _scenePersistManager.Resolve(this);
        }

        public Dictionary<string, object> Save()
        {
            Dictionary<string, object> data = new Dictionary<string, object>()
            {
                {"isOpen", _isOpen}
            };

            return data;
        }

        /// <summary>
        /// Does nothing on the first scene load, whose map is empty. Otherwise it expects an "isOpen"
        /// entry, as written by Save. When it is true, the door is rotated open
        /// and the boy is taken out again.
        /// </summary>
        public void Load(Dictionary<string, object> dictionary, bool firstSceneLoad)
        {
            if (firstSceneLoad) return;
            _isOpen = (bool) dictionary["isOpen"];

            if (_isOpen)
            {
                OpenCagesDoor();
                TakeOutBoy();
            }
        }

        /// <summary>
        /// Stops at the first closed lock and leaves _isOpen false. For example, locks [open,
        /// closed] set true, then false, then return. With an empty list the loop never runs and
        /// the door opens anyway.
        /// </summary>
        public void CheckForLocksOpening()
        {
            foreach (var @lock in _locks)
            {
                if (@lock._isOpen)
                {
                    _isOpen = true;
                }
                else
                {
                    _isOpen = false;
                    return;
                }
            }
            
            // Stored globally, not per scene, so that other scenes and the end collider can read
            // it.
            _globalPersistManager.SetSceneContext("isBoyFree", true);
            OpenCagesDoor();
            TakeOutBoy();
        }

        private void OpenCagesDoor()
        {
            // Sets an absolute world rotation, so calling it again from Load or from
            // CheckForLocksOpening gives the same pose.
            transform.rotation = Quaternion.Euler(-90, 0, _openedDoorsRotation);
        }

        private void TakeOutBoy()
        {
            _boy.SetActive(false);
            _boyUI.EnableUIImage();
        }
    }
}
