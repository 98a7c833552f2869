/*
 * Toggles the door assigned to _door and then always reports a noise at the door's patrol position
 * to the stepmother. An open entrance is never closed from here. A closed door opens away from the
 * player's position.
 */
namespace Unity 
{
    using Misc;
    using UnityEngine;
    using Zenject;
    using Controllers;

    public class DoorBtn: CommonBtn
    {
        [Inject] private PlayerController _playerController;
        [Inject] private StepmotherController _stepmotherController;
        public DoorScript _door { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            // Starts hidden. _door must be set before the first click.
            Disable();
        }

        public override void OnClick()
        {
            if (_door.IsOpen)
            {
                if (!(_door is EnterenceController))
                {
                    _door.CloseDoor();
                }
            }
            else
            {
                _door.OpenDoor(_playerController.transform.position);
            }
            
            // The noise is reported even when the door does not move, such as an open entrance or
            // a door in the middle of its animation.
            _stepmotherController.HearSomeThingAt(_door.PatrolPosition);
        }
    }
}
