namespace Unity.ActionObjects
{
    using System.Collections.Generic;
    using Controllers;
    using Managers;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// A lock of the cage. It opens with its key in hands and then asks the cage door to check its
    /// locks. Only the open flag is saved.
    /// </summary>
    public class LockController : ActionObject, IPersistController
    {
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;

        [SerializeField] private ItemController _key;
        [SerializeField] private CageDoorController _cageDoor;

        public bool _isOpen;

        public string Name { get { return gameObject.name; } }

        private void Awake()
        {
            _scenePersistManager.Resolve(this);
        }

        public override void Interact()
        {
            if (!_isOpen && PlayerHands.Item == _key)
            {
                _isOpen = true;
                _cageDoor.CheckForLocksOpening();
            }
        }

        public Dictionary<string, object> Save()
        {
            return new Dictionary<string, object> { { "isOpen", _isOpen } };
        }

        /// <summary>
        /// On the first scene load the scene keeps its authored state, as in SavableGameObject.
        /// </summary>
        public void Load(Dictionary<string, object> dictionary, bool firstSceneLoad)
        {
            if (!firstSceneLoad)
                _isOpen = (bool) dictionary["isOpen"];
        }
    }
}
