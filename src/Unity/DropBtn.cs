/*
 * Drops the held item beside the player, then hides both the action button and itself. It starts
 * hidden when the hands are empty.
 */
namespace Unity
{
    using Misc;
    using Unity.ActionObjects;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class DropBtn : CommonBtn
    {
        [Inject] private HandsController _playerHands;
        [Inject] private PlayerController _playerController;
        private Color _informingRingVisible;
        private Transform _targetObject;

        private ActionBtn _actionBtn
        {
            get
            {
                // Looked up on every access from the static InGameUi instance, not cached.
                return InGameUi.inst.actionBtn;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!_playerHands.HasItem)
            {
                Disable();
            }
        }

        public override void OnClick()
        {
            if (_playerHands.HasItem)
            {
                // The item is placed 0.6 units diagonally ahead and to the right. With forward
                // (0,0,1) and right (1,0,0) the offset is about (0.42,0,0.42). This must happen
                // before DropItem, which clears Item.
                _playerHands.Item.transform.position = _playerController.transform.position +
                                                       (_playerController.transform.forward +
                                                        _playerController.transform.right).normalized * 0.6f;
                _playerHands.DropItem();
                _actionBtn.Disable();
                Disable();
            }
        }
    }
}
