using UnityEngine;

/// <summary>
/// The weapon screen: picks the gun for the chosen level, buys the shotgun and the M4 with coins,
/// and starts the level.
/// </summary>
public class WeaponSelection : MonoBehaviour
{
	public delegate void BackPressed ();

	public delegate void UpdateCash ();

	public static event BackPressed OnBackPressed;

	public static event UpdateCash OnUpdateCash;

	public int shotGunPrice = 300;

	public int m4Price = 500;

	//--------------------------------------------------------------------------------------
	// Called when Back Button is clicked
	public void BackClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (OnBackPressed != null) {
			OnBackPressed ();
		}
	}

	//--------------------------------------------------------------------------------------
	// Called when a gun is clicked: 1 rifle, 2 shotgun, 3 M4. The rifle is always owned; a gun
	// not owned is bought first, and stays unselected when the coins do not cover it.
	public void GunClicked (int gun)
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (gun != 1) {
			string purchased = gun == 2 ? MyPlayerPrefs.shotGunPurchased : MyPlayerPrefs.m4Purchased;
			if (PlayerPrefs.GetInt (purchased, 0) != 1) {
				int price = gun == 2 ? shotGunPrice : m4Price;
				int coins = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 100);
				if (coins < price) {
					return;
				}
				PlayerPrefs.SetInt (purchased, 1);
				PlayerPrefs.SetInt (MyPlayerPrefs.coins, coins - price);

				if (OnUpdateCash != null) {
					OnUpdateCash ();
				}
			}
		}
		GameConstants.currentGun = gun;
	}

	//--------------------------------------------------------------------------------------
	// Called when Play Button is clicked: the reloaded scene starts the chosen level
	public void PlayClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		GameConstants.PlayLevel = true;
		Application.LoadLevel ("GamePlay");
	}
}
