/*
 * Game-over screen: showing it switches off its text and both buttons, and its handlers either
 * revive the player in place or restart the level from scratch. Respawn asks MonetizeLogic first,
 * which may send the player to the "Over/RespVideoAsk" view instead; otherwise OnVideoSucces moves
 * the stepmother back to her start position, returns the animation controller to play and switches
 * to the "Over/Empty" view. Restart clears the game flags and both persist contexts before
 * reloading the Garden scene.
 */
using Controllers;
using Managers;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class DeathUi : ViewItemBehaviour
{
	/// <summary>
	/// Set in OnReset, so it holds whichever instance was reset most recently.
	/// </summary>
	public static DeathUi inst;
	[Inject] private global::StepmotherController stepmotherCon;
	[Inject] private AnimationController animationController;
	[Inject(Id = "GlobalPersistManager")]
	private IPersistManager _globalPersistManager;
	[Inject(Id = "ScenePersistManager")]
	private IPersistManager _scenePersistManager;
	public Animator _cameraDieFadingEffectAnimator;
	public CanvasGroup redPlane;
	public GameObject gameOverText;
	public GameObject respawn;
	public GameObject restart;

	private const string _sceneNameToReload = "Garden";
	public override void OnReset()
	{
		inst = this;
	}

	public override void OnShow()
	{
		JackUtils.ControllActive(gameOverText, false);
		JackUtils.ControllActive(respawn, false);
		JackUtils.ControllActive(restart, false);
	}

	public override void OnHide()
	{
	}
	
	public void OnClickRespawn () {
		if (MonetizeLogic.inst.IsNeedVideoForRespawn())
		{
			ViewController.ShowViewItem("Over/RespVideoAsk");
			return;
		}

		OnVideoSucces();
	}

	public void OnVideoSucces() {
		stepmotherCon.PutToStartPos();
		animationController.ReturnToGame();
		ViewController.ShowViewItem("Over/Empty");
	}

	public void OnClickRestart () {
		MonetizeLogic.inst.ShowInterstitialByDeathNumber();
		GlobalVariables.GameEnded = false;
		GlobalVariables.GameJustStarted = true;
		_globalPersistManager.ResetContext();
		_scenePersistManager.ResetContext();
		// Time scale is global and carries across scene loads, so it is put back to normal before
		// the reload.
		Time.timeScale = 1;
		SceneManager.LoadScene(_sceneNameToReload);
	}
}
