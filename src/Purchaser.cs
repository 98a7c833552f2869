using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Keeps whether the store reports the remove-ads product as owned.
/// </summary>
public class Purchaser : MonoBehaviour, PersistGameObject.IPersistAwake
{
	private const string _removeAdsId = "removeAds";
	public static Purchaser inst;

	public bool IsRemoveAdsOwned { get; private set; }

	/// <summary>
	/// Asks the store at once, so an earlier purchase counts without a restore click.
	/// </summary>
	public void OnPersistInit(PersistGameObject persist)
	{
		inst = this;
		RestorePurchases();
	}

	public void RestorePurchases()
	{
		IsRemoveAdsOwned = Store.IsOwned(_removeAdsId);
	}
}
