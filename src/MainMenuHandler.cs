/*
 * Runs the main menu. Each button plays the click sound and raises a static event for listeners to
 * open the matching dialog or screen, except privacy policy, which opens a web page directly. Each
 * enable counts a visit toward the rate prompt and starts the menu music after a delay. While
 * active, pressing Escape shows an exit ad at most once per second.
 */
using UnityEngine;
using System.Collections;

public class MainMenuHandler : MonoBehaviour
{
	// event callbacks
	public delegate void RateUsDialogue ();

	public delegate void AboutUsDialogue ();

	public delegate void SettingsDialogue ();

	public delegate void StoreDialogue ();

	public delegate void PlayClicked ();

	public static event RateUsDialogue ShowRateUsDialog;
	public static event AboutUsDialogue ShowAboutUsDialog;
	public static event SettingsDialogue ShowSettingsDialog;
	public static event StoreDialogue ShowStoreDialog;
	public static event PlayClicked OnPlayClicked;

	/// <summary>
	/// Input.GetKey stays true on every frame the key is held, so this flag blocks repeat ads until
	/// EnableExitAd clears it one second later.
	/// </summary>
	private bool once;

	//--------------------------------------------------------------------------------------
	// Called when script is enabled
	void OnEnable ()
	{
		ShowRateUsDialogue ();
		StartCoroutine (PlayMainMenuMusic ());
	}

	//--------------------------------------------------------------------------------------
	// Plays the bg music
	IEnumerator PlayMainMenuMusic ()
	{
		// WaitForSeconds runs on scaled time, so with timeScale at zero the music would not start.
		yield return new WaitForSeconds (1.5f);
		SoundManager.instance.SetMainMenuMusic (true);
	}


	//--------------------------------------------------------------------------------------
	// Called every frame
	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape) && !once) {
			once = true;
			// open in-game exit ad
			ConsoliGSSUtills.showExitAd ();
			ConsoliAds.Instance.LogScreen ("Exit Ad Shown");
			// Started by name, so this string must match the coroutine method's name exactly.
			StartCoroutine ("EnableExitAd");
		}
	}

	IEnumerator EnableExitAd ()
	{
		yield return new WaitForSeconds (1f);
		once = false;
	}

	//--------------------------------------------------------------------------------------
	// about us clicked
	public void AboutUsClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (ShowAboutUsDialog != null) {
			ShowAboutUsDialog ();
		}
	}

	//--------------------------------------------------------------------------------------
	// settings clicked
	public void SettingsClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (ShowSettingsDialog != null) {
			ShowSettingsDialog ();
		}
	}

	//--------------------------------------------------------------------------------------
	// store clicked
	public void StoreClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (ShowStoreDialog != null) {
			ShowStoreDialog ();
		}
	}

	//--------------------------------------------------------------------------------------
	// play clicked
	public void PlayButtonClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (OnPlayClicked != null) {
			OnPlayClicked ();
		}
	}

	//--------------------------------------------------------------------------------------
	// Privacy policy link.
	public void PrivacyPolicy ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		Application.OpenURL ("http://studio.example/privacy-policy/");
	}

	//--------------------------------------------------------------------------------------
	// shows the rate us dialogue
	void ShowRateUsDialogue ()
	{
		// A nonzero RateUs value suppresses the prompt for good. RateIt starts at 1 and rises on
		// each enable, so the prompt fires on the third, sixth, ninth visit: first enable reads 1,
		// no prompt, stores 2; third enable reads 3, 3 % 3 is 0, prompt shown.
		if (PlayerPrefs.GetInt ("RateUs", 0) == 0) {
			if (PlayerPrefs.GetInt ("RateIt", 1) % 3 == 0) {
				if (ShowRateUsDialog != null) {
					ShowRateUsDialog ();
				}
			}
		}

		// Increments even when RateUs is set or no listener is subscribed, so the visit count
		// keeps growing regardless.
		PlayerPrefs.SetInt ("RateIt", PlayerPrefs.GetInt ("RateIt", 1) + 1);
	}
}
