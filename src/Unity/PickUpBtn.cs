/*
 * Picks up the nearby item through the player controller, enables the DropBtn and ActionBtn by
 * type through the ButtonManager, then hides itself. It starts hidden.
 */
namespace Unity
{
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class PickUpBtn : CommonBtn
    {
        [Inject] private PlayerController _playerController;
        private Transform _targetObject;
        protected override void OnStart()
        {
            base.OnStart();
            Disable();
        }

        public override void OnClick()
        {
            _playerController.PickUpItem();
            ButtonManager.Enable(typeof(DropBtn));
            ButtonManager.Enable(typeof(ActionObjects.ActionBtn));
            Disable();
        }
    }
}
