/*
 * Checks the menus from the start screen on: coin labels, music timing, dialogs, the rate-us
 * prompt, the exit ad, mode and level selection with locked cards, weapon buying and the billing
 * items. Ads, links and billing are seen only as lines written to the console, which SceneTest
 * gathers in Log. BillingId takes the item id from the "not paid" line, so that a test can report
 * that purchase as successful by calling PurchaseSuccessful itself.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	static string[] CoinLabels ()
	{
		// The distinct texts of all coin labels. A single element means every label agrees.
		return Game.coinsText.Select (t => t.text).Distinct ().ToArray ();
	}

	string BillingId ()
	{
		return Regex.Match (Log, @"\[billing\] (\S+) not paid").Groups [1].Value;
	}

	[Fact]
	public void StartOpensMainMenuWithSavedCoinsAndMusicLater ()
	{
		Assert.True (Active ("MainMenu"));
		Assert.Equal (new[] { "100" }, CoinLabels ());
		Assert.DoesNotContain ("[ad]", Log);
		var music = Get<SoundManager> ("SoundManager").mainMenuMusic;
		// The main menu music starts between 1.4 and 1.6 s after the start.
		Do ("wait 1.4");
		Assert.False (music.isPlaying);
		Do ("wait 0.2");
		Assert.True (music.isPlaying);

		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 250);
		// Starting again reads the saved 250. Only this second start writes an interstitial ad
		// line.
		Program.Start ();
		Assert.Equal (new[] { "250" }, CoinLabels ());
		Assert.Contains ("[ad] interstitial 1", Log);
	}

	[Fact]
	public void DialogsOpenFromMainMenuAndClose ()
	{
		foreach (var dialog in new[] { "AboutUs", "Settings", "Store" }) {
			Do ("click MainMenu " + dialog + "Clicked");
			Assert.True (Active (dialog + "Dialogue"));
			// A dialog is closed by deactivating its object directly.
			Do ("click " + dialog + "Dialogue SetActive false");
			Assert.False (Active (dialog + "Dialogue"));
		}
	}

	[Fact]
	public void RateUsOpensOnEveryThirdVisitUntilRated ()
	{
		Do ("click MainMenu PlayButtonClicked", "click ModeSelection BackClicked");
		Assert.False (Active ("RateUsDialogue"));
		Do ("click MainMenu PlayButtonClicked", "click ModeSelection BackClicked");
		// The prompt shows on the second return, not the first. After rating, RateIt still counts
		// up to 7, but the prompt stays hidden.
		Assert.True (Active ("RateUsDialogue"));
		Do ("click RateUsDialogue SetActive false");

		PlayerPrefs.SetInt ("RateUs", 1);
		for (int i = 0; i < 3; i++)
			Do ("click MainMenu PlayButtonClicked", "click ModeSelection BackClicked");
		Assert.False (Active ("RateUsDialogue"));
		Assert.Equal (7, Pref ("RateIt"));
	}

	[Fact]
	public void PrivacyPolicyOpensItsAddress ()
	{
		Do ("click MainMenu PrivacyPolicy");
		Assert.Contains ("[url] http://studio.example/privacy-policy/", Log);
	}

	[Fact]
	public void EscapeShowsTheExitAdAtMostOnceASecond ()
	{
		for (int i = 0; i < 60; i++)
			Do ("key Escape", "wait 0.02");
		Assert.Equal (2, Regex.Matches (Log, @"\[ad\] interstitial 0").Count);
	}

	[Fact]
	public void PlayOpensModeSelectionAndBackShowsTheAd ()
	{
		var sound = Get<SoundManager> ("SoundManager");
		// The 1.6 s wait lets the main menu music start first, so the switch to the selection
		// music can be seen.
		Do ("wait 1.6", "click MainMenu PlayButtonClicked");
		Assert.True (Active ("ModeSelection"));
		Assert.False (Active ("MainMenu"));
		Assert.True (sound.selectionScreenMusic.isPlaying);
		Assert.False (sound.mainMenuMusic.isPlaying);

		Do ("click ModeSelection BackClicked");
		Assert.True (Active ("MainMenu"));
		Assert.False (sound.selectionScreenMusic.isPlaying);
		Assert.Contains ("[ad] interstitial 1", Log);
	}

	[Fact]
	public void ModeCardShowsThatModesLocksAndBackReturns ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 2);
		OpenLevels (1);
		var cards = Get<LevelSelectionScript> ("LevelSelection");
		Assert.True (Active ("HellLevels"));
		Assert.False (Active ("EasyLevels"));
		// Child 0 of a card is active on locked cards. With nothing saved for hell mode, hell card
		// 0 is open and card 1 locked; with 2 saved for easy mode, easy card 2 is open and card 3
		// locked.
		Assert.False (cards.hellModeLevelCards [0].GetChild (0).gameObject.activeSelf);
		Assert.True (cards.hellModeLevelCards [1].GetChild (0).gameObject.activeSelf);
		Assert.True (cards.hellModeLevelCards [1].GetChild (1).gameObject.activeSelf);
		Assert.False (cards.easyModeLevelCards [2].GetChild (0).gameObject.activeSelf);
		Assert.True (cards.easyModeLevelCards [3].GetChild (0).gameObject.activeSelf);

		Do ("click LevelSelection backButtonPressed");
		Assert.True (Active ("ModeSelection"));
		Assert.False (Active ("LevelSelection"));
		Assert.False (Game.levelSelection [1].activeSelf);
	}

	[Fact]
	public void OpenCardOpensWeaponSelectionLockedOrOtherModesDoesNothing ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 2);
		OpenLevels (1);
		Do ("click LevelSelection LevelCardClicked 2");
		Assert.False (Active ("WeaponSelection"));

		// Hell card 2 is locked, and so is easy card 3. Only an open card leads on and sets
		// currentLevel.
		Do ("click LevelSelection backButtonPressed", "click ModeSelection ModeCardClicked 0", "click LevelSelection LevelCardClicked 3");
		Assert.True (Active ("LevelSelection"));
		Assert.False (Active ("WeaponSelection"));

		Do ("click LevelSelection LevelCardClicked 2");
		Assert.True (Active ("WeaponSelection"));
		Assert.False (Active ("LevelSelection"));
		Assert.Equal (2, GameConstants.currentLevel);
	}

	[Fact]
	public void WatchVideoOpensTheLockedLevelAndNextReturnsToMainMenu ()
	{
		OpenLevels (0);
		// The rewarded video opens level 1 even though it is locked.
		Do ("click LevelSelection watchVideoToPlay 1");
		Assert.Contains ("[ad] rewarded video", Log);
		Assert.True (Active ("WeaponSelection"));
		Assert.Equal (1, GameConstants.currentLevel);

		Do ("click WeaponSelection PlayClicked", "wait 9.5", "click ObjectiveDialogue OkButtonClicked");
		Assert.Equal ("Kill 2 enemies.", Text ("ObjectiveText"));
		Win (2);
		// A level opened by video leads back to the main menu after a win, not to the level list.
		Do ("click LevelCompleteDialogue NextClicked", "wait 0.02");
		Assert.True (Active ("MainMenu"));
		Assert.False (Active ("LevelSelection"));

		Play (0);
		Assert.True (Active ("GamePlay"));
	}

	[Fact]
	public void WeaponSelectionBackChooseBuyAndPlay ()
	{
		OpenLevels (0);
		Do ("click LevelSelection LevelCardClicked 0", "click WeaponSelection BackClicked");
		Assert.True (Active ("EasyLevels"));
		Assert.False (Active ("WeaponSelection"));

		Do ("click LevelSelection LevelCardClicked 0", "click WeaponSelection GunClicked 2");
		// With the default 100 coins, gun 2 cannot be bought and the gun stays 1. With 450 coins
		// it costs 300, leaving 150. Selecting it again later costs nothing more.
		Assert.Equal (0, Pref (MyPlayerPrefs.shotGunPurchased));
		Assert.Equal (1, GameConstants.currentGun);

		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 450);
		Do ("click WeaponSelection GunClicked 2");
		Assert.Equal (1, Pref (MyPlayerPrefs.shotGunPurchased));
		Assert.Equal (new[] { "150" }, CoinLabels ());
		Do ("click WeaponSelection GunClicked 3");
		Assert.Equal (0, Pref (MyPlayerPrefs.m4Purchased));
		Do ("click WeaponSelection GunClicked 1", "click WeaponSelection GunClicked 2");
		Assert.Equal (150, Pref (MyPlayerPrefs.coins));
		Assert.Equal (2, GameConstants.currentGun);

		Do ("click WeaponSelection PlayClicked", "wait 0.04");
		Assert.True (Active ("GamePlay"));
		Assert.Equal (2, Get<PlayerWeapons> ("Weapons").firstWeapon);
	}

	[Fact]
	public void UnlockAllAnswersUnpaidAndAPurchaseUnlocksEveryLevel ()
	{
		Do ("click MainMenu PlayButtonClicked", "click ModeSelection unloackAllButtonClicked");
		// Without payment nothing unlocks. Reporting the logged item id as paid hides the button
		// for good and opens even the last hell card.
		Assert.Equal (0, Pref (MyPlayerPrefs.EasyModeLevelsUnlocked));
		Assert.True (Active ("UnlockAllButton"));

		Get<ModeSelectionHandler> ("ModeSelection").PurchaseSuccessful (BillingId ());
		Assert.False (Active ("UnlockAllButton"));
		Do ("click ModeSelection BackClicked", "click MainMenu PlayButtonClicked");
		Assert.False (Active ("UnlockAllButton"));
		Do ("click ModeSelection ModeCardClicked 1", "click LevelSelection LevelCardClicked " + GameConstants.TotalLevels);
		Assert.True (Active ("WeaponSelection"));
	}

	[Fact]
	public void StoreCoinPackAnswersUnpaidAndAPurchaseAddsCoins ()
	{
		Do ("click MainMenu StoreClicked", "click StoreDialogue BuyCoinsClicked");
		Assert.Equal (new[] { "100" }, CoinLabels ());

		var store = Get<StoreHandler> ("StoreDialogue");
		// An unrelated item id changes nothing. The coin pack's own id adds 1000 to the 100.
		store.PurchaseSuccessful ("another_item");
		store.PurchaseSuccessful (BillingId ());
		Assert.Equal (new[] { "1100" }, CoinLabels ());
	}

	[Fact]
	public void DoubleCoinsFromTheMenuAdds100 ()
	{
		Do ("click GameManager doubleCoinsClicked");
		Assert.Contains ("[ad] rewarded video", Log);
		Assert.Equal (new[] { "200" }, CoinLabels ());
		// The rewarded video adds 100 coins, and the double-coins flag is left false afterwards.
		Assert.False (GameConstants.doubleCoins);
	}
}
