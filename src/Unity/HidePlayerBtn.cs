/*
 * Hides the player and passes along whether the stepmother is currently watching. If she is, it
 * tells her where he hid. Then it shows the ShowPlayerBtn and hides itself.
 */
namespace Unity
{
    using Misc;
    using UnityEngine;
    using Zenject;

    public class HidePlayerBtn : CommonBtn
    {
        [Inject] private PlayerController _playerController;
        [Inject] private StepmotherController _stepmotherController;

        private HiddingPlaceScript _currentHidePlace;

        private ShowPlayerBtn _showPlayerBtn
        {
            get
            {
                return InGameUi.inst.showBtn;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            Disable();
        }

        public override void OnClick()
        {
            _playerController.Hide(_stepmotherController.Model.IsPlayerDetectingNow);

            if (_stepmotherController.Model.IsPlayerDetectingNow)
            {
                // The position comes from the player model's HiddingPlace, which must be set by
                // the Hide call above.
                _stepmotherController.ConfirmAboutPlayerHiddingAt(_playerController.Model.HiddingPlace.PointPosition);
            }

            _showPlayerBtn.Enable();
            _showPlayerBtn.HiddingPlaceScript = _currentHidePlace;
            Disable();
        }
    }
}
