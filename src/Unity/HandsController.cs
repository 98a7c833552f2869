/*
 * Holds at most one item. Picking up moves the item to layer 8, parents it to the hands and stores
 * its name under "inHands" in the global context. Dropping resets the layer, moves the item to its
 * container and clears the context entry. Throwing parents the item to trThrow, pushes it along
 * the camera's forward direction and then drops it.
 */
namespace Unity
{
    using Managers;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class HandsController : MonoBehaviour
    {
        /// <summary>
        /// This is never assigned in this class, so dropped items go to layer 0.
        /// </summary>
        private int dropLayer;
        private int handsLayer = 8;
        public ItemController Item { get; private set; }
        public bool HasItem { get { return Item != null; } }

        [Inject(Id = "GlobalPersistManager")] private IPersistManager _globalPersistManager;

        public Transform trThrow;
        /// <summary>
        /// Requires an item in hands, because Item is used without a check.
        /// </summary>
        public void DropItem()
        {
            Item.SetLayer(dropLayer);
            Item.MoveItemToContainer();
            Item = null;
            
            _globalPersistManager.SetSceneContext("inHands", null);
        }

        public void ThrowItem()
        {
            Item.SetItemParent(trThrow);
            // The default force mode applies 500 along the main camera's forward direction.
            // Camera.main must exist.
            Item.Rigidbody.AddForce(Camera.main.transform.forward * 500.0f);
            DropItem();
        }

        public void PickUpItem(ItemController item)
        {
            if (HasItem)
            {
                // Picking up while already holding an item throws, and the message names the new
                // item, not the held one.
                throw new Boo.Lang.Runtime.RuntimeException(string.Format("Can not pick item - this item '{0}' is already in hands", item));
            }

            item.SetLayer(handsLayer);
            
            if (item.disableHint != null)
            {
                item.disableHint.isNeedToShow = false;
            }

            _globalPersistManager.SetSceneContext("inHands", item.Name);
            
            Item = item;
            Item.SetItemParent(transform);
        }
    }
}
