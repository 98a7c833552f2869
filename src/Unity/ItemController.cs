namespace Unity
{
    using System.Collections.Generic;
    using Controllers;
    using Managers;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// An item the player can pick up, drop and throw. Its position is saved with the scene, and
    /// the item that was in hands is picked up again when the scene loads.
    /// </summary>
    public class ItemController : CommonItemController, IPersistController
    {
        [Inject(Id = "ScenePersistManager")] private IPersistManager _scenePersistManager;
        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;

        public Hint disableHint;

        /// <summary>
        /// The parent at Awake; dropped items go back under it.
        /// </summary>
        private Transform _container;

        public string Name { get { return gameObject.name; } }
        public Rigidbody Rigidbody { get { return GetComponent<Rigidbody>(); } }

        private void Awake()
        {
            _container = transform.parent;
            _scenePersistManager.Resolve(this);
        }

        public override void Execute()
        {
            if (!PlayerHands.HasItem)
                ButtonManager.Enable(typeof(PickUpBtn));
        }

        public void SetLayer(int layer)
        {
            gameObject.layer = layer;
        }

        public void SetItemParent(Transform parent)
        {
            Rigidbody.isKinematic = true;
            SetCollidersEnabled(false);
            transform.SetParent(parent);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        /// <summary>
        /// The item stays where it is and falls under gravity.
        /// </summary>
        public void MoveItemToContainer()
        {
            transform.SetParent(_container);
            SetCollidersEnabled(true);
            Rigidbody.isKinematic = false;
        }

        public Dictionary<string, object> Save()
        {
            return new Dictionary<string, object> { { "position", transform.position } };
        }

        /// <summary>
        /// A saved call restores the position. The first-scene-load call picks the item up if the
        /// global context says it was in hands and the hands are empty.
        /// </summary>
        public void Load(Dictionary<string, object> dictionary, bool firstSceneLoad)
        {
            if (!firstSceneLoad)
            {
                transform.position = (Vector3) dictionary["position"];
            }
            else if ((string) _globalPersistManager.GetSceneContext("inHands") == Name && !PlayerHands.HasItem)
            {
                PlayerHands.PickUpItem(this);
            }
        }

        private void SetCollidersEnabled(bool value)
        {
            foreach (Collider itemCollider in GetComponents<Collider>())
                itemCollider.enabled = value;
        }
    }
}
