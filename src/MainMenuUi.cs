/*
 * Main menu view: each time it appears it asks MonetizeLogic to show an interstitial, it starts
 * menu music on its first show, and it launches the game at the chosen difficulty. Starting clears
 * game flags and both persist contexts, restores time scale and loads the next scene in build
 * order. The unlock and exit buttons call static methods on an Android Java class.
 */
using Managers;
using Misc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class MainMenuUi : ViewItemBehaviour
{
	[Inject(Id="GlobalPersistManager")] 
	private IPersistManager _globalPersistManager;
	[Inject(Id="ScenePersistManager")] 
	private IPersistManager _scenePersistManager;
	[Inject] private PlayerConfig _playerConfig;
	private bool first = true;
	public override void OnReset()
	{
	}

	public override void OnShow()
	{
		base.OnShow();
		if (first)
		{
			first = false;
			Music.inst.SetMusic(Music.MusicMode.Menu);
		}
		MonetizeLogic.inst.ShowInterstitialAfterExitToMainMenu(this);
	}
	
	public override void OnHide()
	{
		base.OnHide();
	}

	public void OnClickPlay()
	{
		// Reads the picked level from the DifficultUi on the same GameObject and saves it before
		// the scene loads.
		Difficulty.levelNum = GetComponent<DifficultUi>().GetLevel();
		StartGame();
	}

	public void StartGame() {
        GlobalVariables.GameEnded = false;
        GlobalVariables.GameJustStarted = true;
        _globalPersistManager.ResetContext();
        _scenePersistManager.ResetContext();
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

	public void OnClickRestorePurchase() {
		Purchaser.inst.RestorePurchases();
	}

	public void OnClickUnlock() {
		AndroidJavaClass klass = new AndroidJavaClass("com.establish.striving.Renmevan");
		klass.CallStatic("oGetItem", "removeAds");
	}

	public void OnClickAndroidExit() {
		AndroidJavaClass klass = new AndroidJavaClass("com.establish.striving.Renmevan");
		klass.CallStatic("oQuitDialog");
	}
}
