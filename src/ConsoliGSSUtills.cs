using UnityEngine;

/// <summary>
/// The game's calls to the ad service, and what a completed rewarded video gives.
/// </summary>
public class ConsoliGSSUtills
{
	public static void showAd (int placement)
	{
		ConsoliAds.Instance.ShowInterstitial (placement);
	}

	// Placement 0 is the exit ad; 1 and 2 are the back-to-home and level-end ads.
	public static void showExitAd ()
	{
		ConsoliAds.Instance.ShowInterstitial (0);
	}

	public static void showRewardedVideo ()
	{
		ConsoliAds.Instance.ShowRewardedVideo (OnRewardedVideoCompleted);
	}

	//--------------------------------------------------------------------------------------
	// A video asked for with doubleCoins set pays the coins, to the level's dialogues while the
	// level runs; any other video was asked for by a locked level card.
	static void OnRewardedVideoCompleted ()
	{
		GameManager gm = ConsoliAds.Instance.gm;
		if (GameConstants.doubleCoins) {
			GameConstants.doubleCoins = false;
			if (gm.gpUiManager.activeSelf) {
				gm.gpUiManager.GetComponent<GamePlayUiManager> ().doubleCoins ();
			} else {
				gm.doubleCoins ();
			}
		} else {
			ConsoliAds.Instance.levelSelectionScript.startWatchVideoLevel ();
		}
	}
}
