/*
 * Runs the mode selection screen. A mode card logs the choice and stores the card number as the
 * global mode type, which level selection reads. It then raises an event carrying that number. The
 * screen also offers an unlock-all-levels purchase. On success, both mode unlock counters are set
 * to the total level count and the button is hidden. The button is also hidden on enable when both
 * counters already equal the total.
 */
using UnityEngine;

public class ModeSelectionHandler : MonoBehaviour, IGSSInAppPurchases
{
	public delegate void BackButtonPressed ();

	public delegate void ModeCardPressed (int selectionNumber);

	public static event BackButtonPressed OnBackButtonPressed;

	public static event ModeCardPressed OnModeCardPressed;

	public GameObject unloackAllButton;

	/// <summary>
	/// PurchaseSuccessful compares the returned id with this string, so both must name the same
	/// store product.
	/// </summary>
	private string unlockAllLevels = "com.pelderix.battle.force.counterterrorist.unlock_all_levels";

	//--------------------------------------------------------------------------------------
	// Called when script is enabled
	void OnEnable ()
	{
		HideUnlockAllButton ();
		SoundManager.instance.SetSelectionScreenMusic (true);
	}


	//--------------------------------------------------------------------------------------
	// Called when Back Button is pressed
	public void BackClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (OnBackButtonPressed != null) {
			OnBackButtonPressed ();
		}
	}

	//--------------------------------------------------------------------------------------
	// Called when one mode card is pressed
	public void ModeCardClicked (int cardNumber)
	{
		SoundManager.instance.PlayButtonClickSound ();
		// Card 0 is logged as the easy mode and any other number as hell. Level selection treats
		// mode type 0 and 1 as the two modes.
		if (cardNumber == 0) {
			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Facile Mode Clicked.");
		} else {
			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Hell Mode Clicked.");
		}
		GameConstants.modeType = cardNumber;

		if (OnModeCardPressed != null) {
			OnModeCardPressed (cardNumber);
		}
	}

	//--------------------------------------------------------------------------------------
	// Hides the unlock all button when every level of both modes is unlocked
	void HideUnlockAllButton ()
	{
		// Only deactivates the button. Nothing in this class turns it back on.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 0) == GameConstants.TotalLevels && PlayerPrefs.GetInt (MyPlayerPrefs.HellModeLevelsUnlocked, 0) == GameConstants.TotalLevels) { 
			unloackAllButton.SetActive (false);
		}
	}

	//--------------------------------------------------------------------------------------
	// Called when unloack all button is clicked
	public void unloackAllButtonClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Debug.Log ("Going to Purchase " + unlockAllLevels);
		// Passes this object as the receiver, so the outcome comes back through PurchaseSuccessful
		// or PurchaseCanceled.
		PELDERIXInAppPurchases.PurchaseItem (unlockAllLevels, this);
	}

	//--------------------------------------------------------------------------------------
	// Callbacks for in-app purchases
	public void PurchaseSuccessful (string id)
	{
		// Ignores success callbacks for any other product id.
		if (id.Equals (unlockAllLevels)) {
			PlayerPrefs.SetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, GameConstants.TotalLevels);
			PlayerPrefs.SetInt (MyPlayerPrefs.HellModeLevelsUnlocked, GameConstants.TotalLevels);
			HideUnlockAllButton ();
			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
			Debug.Log ("Unlock All Levels Purchased");
		}
	}
	//--------------------------------------------------------------------------------------

	public void PurchaseCanceled (string id)
	{
	}

	//--------------------------------------------------------------------------------------
}
