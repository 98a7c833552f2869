/*
 * In-game HUD view holding the movement, camera and action button controllers. Each show resets
 * the joystick and the hint icon; only the first show on this instance also starts game music and
 * tells MonetizeLogic that gameplay began.
 */
using Unity;
using Unity.ActionObjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class InGameUi : ViewItemBehaviour {
	private bool first = true;

	public static InGameUi inst;
	public InformingRingScript informingRing;

	public CameraRotateController camRotController;
	public MovingController movingController;

	public WalkingModeBtn walkingModeBtn;
	public DoorBtn doorBtn;
	public HidePlayerBtn hideBtn;
	public ShowPlayerBtn showBtn;
	public Controllers.HidenCameraController hidenCamController;
	public PickUpBtn pickUpBtn;
	public DropBtn dropBtn;
	public ActionBtn actionBtn;
	public Controllers.Buttons.PauseBtn pauseBtn;

	public override void OnReset()
	{
		inst = this;
	}
	
	public override void OnShow()
	{
		movingController.ResetJoystick();
		if (first)
		{
			first = false;
			Music.inst.SetMusic(Music.MusicMode.Game);
			MonetizeLogic.inst.ConfirmAboutGameplay();
		}

		HintGui.inst.HintIconResetStatus();
	}

	/// <summary>
	/// While a hint is pending, replays the hint icon's waiting animation every 3 seconds of game
	/// time: with the last run at 10.0, the next fires on the first frame after 13.0.
	/// </summary>
	void Update() {
		float curTime = Time.time;		
		if (HintGui.inst.currentHint != null && curTime > HintGui.inst.iconWasAnimated + 3f) {
			HintGui.inst.iconWasAnimated = curTime;
			HintGui.inst.HintIconWaitAnim();
		}
	}

	public override void OnHide()
	{
	}
}
