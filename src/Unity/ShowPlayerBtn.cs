/*
 * Brings the player out of hiding and hides itself. HidePlayerBtn enables it and sets its hiding
 * place.
 */
namespace Unity
{
    using Misc;
    using UnityEngine;
    using Zenject;

    public class ShowPlayerBtn : CommonBtn
    {
        [Inject] private PlayerController _playerController;
        public HiddingPlaceScript HiddingPlaceScript { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            Disable();
        }

        public override void OnClick()
        {
            _playerController.UnHide();
            Disable();
        }
    }
}
