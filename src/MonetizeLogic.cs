using UnityEngine;

/// <summary>
/// Decides when interstitials and rewarded videos are needed; none once remove-ads is owned.
/// </summary>
public class MonetizeLogic : MonoBehaviour, PersistGameObject.IPersistAwake
{
	public static MonetizeLogic inst;
	[SerializeField] private int _deathsPerInterstitial = 3;
	private int _deaths;
	private bool _wasGameplay;

	private bool AdsRemoved
	{
		get { return Purchaser.inst.IsRemoveAdsOwned; }
	}

	public void OnPersistInit(PersistGameObject persist)
	{
		inst = this;
	}

	public void ConfirmAboutPlayerDeath()
	{
		_deaths++;
	}

	public void ConfirmAboutGameplay()
	{
		_wasGameplay = true;
	}

	/// <summary>
	/// Shows an interstitial once every _deathsPerInterstitial deaths.
	/// </summary>
	public void ShowInterstitialByDeathNumber()
	{
		if (_deaths >= _deathsPerInterstitial)
		{
			_deaths = 0;
			ShowInterstitial();
		}
	}

	/// <summary>
	/// Shows an interstitial on the first menu show after gameplay only.
	/// </summary>
	public void ShowInterstitialAfterExitToMainMenu(MainMenuUi menu)
	{
		if (_wasGameplay)
		{
			_wasGameplay = false;
			ShowInterstitial();
		}
	}

	public bool IsNeedVideoForRespawn()
	{
		return !AdsRemoved;
	}

	public bool IsNeedVideoForHints()
	{
		return !AdsRemoved;
	}

	private void ShowInterstitial()
	{
		if (!AdsRemoved)
		{
			new AndroidJavaClass("com.establish.striving.Kkoma").CallStatic("oInterstitial");
		}
	}
}
