// Stand-in for the ad service (ConsoliAds) as the game modified it: no ads are shown, each request
// prints a line, and the rewarded video, having none to play, completes at once.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour {
	public static ConsoliAds Instance;
	public string productName;
	public GameManager gm;
	public LevelSelectionScript levelSelectionScript;

	void Awake () {
		Instance = this;
	}

	public void LogScreen (string line) {
		Debug.Log (line);
	}

	public void ShowInterstitial (int placement) {
		Debug.Log ("[ad] interstitial " + placement);
	}

	public void ShowRewardedVideo (Action onCompleted) {
		Debug.Log ("[ad] rewarded video");
		onCompleted ();
	}
}
