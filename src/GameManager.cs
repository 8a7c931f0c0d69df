/*
 * Runs the menu scene's screen flow by turning GameObjects on and off between the main menu, mode
 * selection, the per-mode level pages, weapon selection, the dialogs and gameplay. OnEnable
 * attaches handlers to static events raised by the menu, mode, level, weapon and store screens,
 * then picks the entry screen from static GameConstants flags. OnDisable detaches the same
 * handlers, so the static events stop calling into a disabled instance. State is shared through
 * GameConstants: modeType indexes levelSelection, and lastPageShown stores the level page when
 * weapon selection opens and is replayed on return. Nearly every handler refreshes all coin labels
 * from PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UI.Pagination;


public class GameManager : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject gpManager;
	public GameObject gpUiManager;
	private bool bannerNotVisible;

	/// <summary>
	/// One level-page object per mode, indexed by GameConstants.modeType; each must carry a
	/// PagedRect, which is read when leaving for weapon selection and when restoring the page.
	/// </summary>
	public GameObject[] levelSelection;
	public GameObject levelSelectionMainObject;
	public GameObject weaponSelection;
	public GameObject ModeSelection;
	public GameObject rateUsDialogue;
	public GameObject aboutUsDialogue;
	public GameObject settingsDialogue;
	public GameObject storeDialogue;
	public GameObject cam;
	/// <summary>
	/// Every label gets the same stored coin total; an empty array just skips the refresh.
	/// </summary>
	public Text[] coinsText;

	public GameObject consoliInstance;

	/// <summary>
	/// Awake runs before OnEnable on this object, so consoliInstance is already active when
	/// OnEnable and SetMm use ConsoliAds.Instance.
	/// </summary>
	void Awake () {
		consoliInstance.SetActive (true);
	}

	void OnEnable (){
		Time.timeScale = 1.0f;
		GameConstants.playerDied = false;

		ConsoliAds.Instance.gm = this;

		MainMenuHandler.ShowRateUsDialog += new MainMenuHandler.RateUsDialogue(ShowRateUsDialog);
		MainMenuHandler.ShowAboutUsDialog += new MainMenuHandler.AboutUsDialogue(ShowAboutUsDialog);
		MainMenuHandler.ShowSettingsDialog += new MainMenuHandler.SettingsDialogue(ShowSettingsDialog);
		MainMenuHandler.ShowStoreDialog += new MainMenuHandler.StoreDialogue(ShowStoreDialog);
		MainMenuHandler.OnPlayClicked	+= new MainMenuHandler.PlayClicked(OnPlayClicked);

		WeaponSelection.OnBackPressed += new WeaponSelection.BackPressed(OnBackPressed);

		ModeSelectionHandler.OnBackButtonPressed += new ModeSelectionHandler.BackButtonPressed (OnBackButtonPressed);
		ModeSelectionHandler.OnModeCardPressed += new ModeSelectionHandler.ModeCardPressed (OnModeCardPressed);

		LevelSelectionScript.OnBackPressed += new LevelSelectionScript.BackPressed (OnBackToModeSelectionPressed);
		LevelSelectionScript.OnOpenWeaponSelection += new LevelSelectionScript.OpenWeaponSelection (OnOpenWeaponSelection);

		StoreHandler.OnUpdateCash	+= new StoreHandler.UpdateCash(UpdateCoinsText);
        WeaponSelection.OnUpdateCash += new WeaponSelection.UpdateCash(UpdateCoinsText);

        // Entry screen is chosen from static flags set before the scene loaded: takeToMm forces the
        // main menu even when nextClicked or PlayLevel is set, and nextClicked wins over PlayLevel.
        if (GameConstants.nextClicked && (!GameConstants.takeToMm)) {
			SetLevelSelection ();
		} else if (GameConstants.PlayLevel && (!GameConstants.takeToMm)) {
            SetGame();
		} else {
            SetMm();
		}

		// Cleared after the choice is made, so a later enable does not reopen level selection
		// unless the flag is set again.
		GameConstants.nextClicked = false;
    }

	void OnDisable(){
		MainMenuHandler.ShowRateUsDialog -= new MainMenuHandler.RateUsDialogue(ShowRateUsDialog);
		MainMenuHandler.ShowAboutUsDialog -= new MainMenuHandler.AboutUsDialogue(ShowAboutUsDialog);
		MainMenuHandler.ShowSettingsDialog -= new MainMenuHandler.SettingsDialogue(ShowSettingsDialog);
		MainMenuHandler.ShowStoreDialog -= new MainMenuHandler.StoreDialogue(ShowStoreDialog);
		MainMenuHandler.OnPlayClicked	-= new MainMenuHandler.PlayClicked(OnPlayClicked);

		WeaponSelection.OnBackPressed -= new WeaponSelection.BackPressed(OnBackPressed);

		ModeSelectionHandler.OnBackButtonPressed -= new ModeSelectionHandler.BackButtonPressed (OnBackButtonPressed);
		ModeSelectionHandler.OnModeCardPressed -= new ModeSelectionHandler.ModeCardPressed (OnModeCardPressed);

		LevelSelectionScript.OnBackPressed -= new LevelSelectionScript.BackPressed (OnBackToModeSelectionPressed);
		LevelSelectionScript.OnOpenWeaponSelection -= new LevelSelectionScript.OpenWeaponSelection (OnOpenWeaponSelection);

		StoreHandler.OnUpdateCash	-= new StoreHandler.UpdateCash(UpdateCoinsText);
        WeaponSelection.OnUpdateCash -= new WeaponSelection.UpdateCash(UpdateCoinsText);
    }

	void SetLevelSelection(){
		UpdateCoinsText();
		cam.SetActive(true);
		// Reuses the mode-card handler to show the stored mode's level pages before the coroutine
		// scrolls them.
		OnModeCardPressed (GameConstants.modeType);
		StartCoroutine (TakeBackToLastLevelPage ());
	}
	void SetGame(){
		UpdateCoinsText();
		cam.SetActive(false);
		
		// Cleared here, so a later enable without a new request falls through to the main menu.
		GameConstants.PlayLevel = false;
		gpUiManager.SetActive(true);
		gpManager.SetActive (true);
		
	}
	void SetMm(){
		ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Back To Main Menu.");
		UpdateCoinsText();
		cam.SetActive(true);

		// The first arrival at the main menu only sets the flag; every later arrival shows the
		// back-to-home ad.
		if (GameConstants.gameJustStarted) {
			ShowBackToHomeAd();
		} else {
			GameConstants.gameJustStarted = true;
		}

		GameConstants.takeToMm = false;

		mainMenu.SetActive(true);
	}

	/// <summary>
	/// Restores the level page saved in OnOpenWeaponSelection by switching on automatic advancing
	/// for (lastPageShown - 1) page delays and then switching it off. Example: lastPageShown 3 with
	/// DelayBetweenPages 0.5 waits 1 second, enough for two automatic steps; with lastPageShown 1
	/// the wait is zero.
	/// </summary>
	IEnumerator TakeBackToLastLevelPage(){
		PagedRect currentScreenpage = levelSelection [GameConstants.modeType].GetComponent<PagedRect>();
		currentScreenpage.AutomaticallyMoveToNextPage = true;
		yield return new WaitForSeconds((GameConstants.lastPageShown - 1)*currentScreenpage.DelayBetweenPages);
		currentScreenpage.AutomaticallyMoveToNextPage = false;
	}


	IEnumerator ShowBanner(){
		yield return new WaitForSeconds (5);
		Debug.Log ("Banner Showing Through Co-Rountine");
	}

	void HideBanner(){
		bannerNotVisible = true;
	}

	void ShowBackToHomeAd(){
		ConsoliGSSUtills.showAd (1);
		ConsoliAds.Instance.LogScreen ("Back To home Ad Shown");
	}

	/// <summary>
	/// Back from weapon selection reopens the level pages of the current mode, not the mode screen.
	/// </summary>
	void OnBackPressed(){
		OnModeCardPressed(GameConstants.modeType);
        weaponSelection.SetActive(false);
    }

	void OnBackButtonPressed(){
		UpdateCoinsText ();
		SoundManager.instance.SetSelectionScreenMusic (false);
		mainMenu.SetActive (true);
		ModeSelection.SetActive (false);
		ShowBackToHomeAd ();
	}

	/// <summary>
	/// selectionNumber indexes levelSelection directly, so a value outside the array throws; mode
	/// selection is hidden once the pages are shown.
	/// </summary>
	void OnModeCardPressed(int selectionNumber){
		UpdateCoinsText ();
		levelSelectionMainObject.SetActive (true);
		levelSelection [selectionNumber].SetActive (true);
		ModeSelection.SetActive (false);
	}

	void OnBackToModeSelectionPressed(){
		UpdateCoinsText ();
		ModeSelection.SetActive (true);
		levelSelectionMainObject.SetActive (false);

		// Every mode's pages are hidden, so the next mode card shows only its own.
		for (int i = 0; i < levelSelection.Length; i++) {
			levelSelection [i].SetActive (false);
		}
	}

	void OnOpenWeaponSelection(){
		UpdateCoinsText ();
		// The page is saved before the pages are hidden, so SetLevelSelection can scroll back to
		// it on the next visit.
		GameConstants.lastPageShown = levelSelection [GameConstants.modeType].GetComponent<PagedRect>().CurrentPage;
		weaponSelection.SetActive (true);
		levelSelectionMainObject.SetActive (false);

		for (int i = 0; i < levelSelection.Length; i++) {
			levelSelection [i].SetActive (false);
		}
	}

	void ShowRateUsDialog(){
		UpdateCoinsText ();
		rateUsDialogue.SetActive (true);
	}

	void ShowAboutUsDialog(){
		UpdateCoinsText ();
		aboutUsDialogue.SetActive (true);
	}

	void ShowSettingsDialog(){
		UpdateCoinsText ();
		settingsDialogue.SetActive (true);
	}

	void ShowStoreDialog(){
		UpdateCoinsText ();
		storeDialogue.SetActive (true);
	}

	void OnPlayClicked(){
		UpdateCoinsText ();
		SoundManager.instance.SetMainMenuMusic (false);
		ModeSelection.SetActive (true);
		mainMenu.SetActive (false);
	}

	/// <summary>
	/// The doubleCoins flag is set before the rewarded video starts.
	/// </summary>
	public void doubleCoinsClicked(){
		GameConstants.doubleCoins = true;
		SoundManager.instance.PlayButtonClickSound ();
		ConsoliGSSUtills.showRewardedVideo ();
	}

	void UpdateCoinsText(){
		for(int i=0;i<coinsText.Length;i++){
			// A missing coins key reads as 100.
			coinsText[i].text = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 100).ToString ();
		}
	}

    /// <summary>
    /// Adds 100 to the stored coins and refreshes the labels; on a first run with no saved value
    /// that gives 100 + 100 = 200.
    /// </summary>
    public void doubleCoins()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 100) + 100);
        UpdateCoinsText();
    }
}
