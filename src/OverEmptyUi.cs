/*
 * Overlay view whose only action on show is resetting the in-game joystick through InGameUi's
 * static instance.
 */
using Controllers;
using Misc;
using UnityEngine;
using Zenject;

public class OverEmptyUi : ViewItemBehaviour {
	public override void OnReset () {
	}

    public override void OnShow()
	{
		InGameUi.inst.movingController.ResetJoystick();
	}

	public override void OnHide()
	{
	}
}
