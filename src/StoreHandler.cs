using UnityEngine;

/// <summary>
/// The store dialogue: sells a pack of coins through in-app purchase and receives the result.
/// </summary>
public class StoreHandler : MonoBehaviour, IGSSInAppPurchases
{
	public delegate void UpdateCash ();

	public static event UpdateCash OnUpdateCash;

	public int coinsInPack = 1000;

	private string coinsPack = "coins_pack_1000";

	//--------------------------------------------------------------------------------------
	// Called when the coin pack is clicked
	public void BuyCoinsClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		PELDERIXInAppPurchases.PurchaseItem (coinsPack, this);
	}

	//--------------------------------------------------------------------------------------
	// Callbacks for in-app purchases
	public void PurchaseSuccessful (string id)
	{
		if (id.Equals (coinsPack)) {
			PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 100) + coinsInPack);

			if (OnUpdateCash != null) {
				OnUpdateCash ();
			}
		}
	}

	//--------------------------------------------------------------------------------------

	public void PurchaseCanceled (string id)
	{
	}

	//--------------------------------------------------------------------------------------
}
