/*
 * Switches the player between walking and crouching and swaps the button sprite. It registers
 * through the one-argument ButtonManager.Add in place of the base registration.
 */
namespace Unity
{
    using Misc;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class WalkingModeBtn : CommonBtn
    {
        [Inject] private PlayerController _playerController;

        [SerializeField]
        private Sprite _crouchBtnImage;
        [SerializeField]
        private Sprite _walkBtnImage;
        private Image _btnImage;

        protected override void OnStart()
        {
            _btnImage = this.GetComponent<Image>();
            ButtonManager.Add(this);
        }

        public override void OnClick()
        {
            switch (_playerController.WalkingMode)
            {
                case PlayerWalkingMode.Walk:
                {
                    // The sprite shows the mode a click would return to. While crouching the walk
                    // image is shown, and while walking the crouch image. Modes other than these
                    // two are ignored.
                    _btnImage.sprite = _walkBtnImage;
                    _playerController.SetWalkingMode(PlayerWalkingMode.Crouch);
                    break;
                }

                case PlayerWalkingMode.Crouch:
                {
                    _btnImage.sprite = _crouchBtnImage;
                    _playerController.SetWalkingMode(PlayerWalkingMode.Walk);
                    break;
                }
            }
        }
    }
}
