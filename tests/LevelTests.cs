/*
 * Plays levels through SceneTest's command lines and checks the gameplay screens: loading,
 * objective, controls, guns, health, timer, winning, failing, unlocking, pause and the minimap.
 * Each test starts from the fresh main menu that the SceneTest constructor builds. It saves any
 * PlayerPrefs it needs before opening a level, because the game reads them as it goes. It then
 * reads results through Active, Text, Get, Pref and the console Log, where ads are written as
 * lines.
 */
using UI.Pagination;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	/// <summary>
	/// Looked up again on every read instead of being kept, so each assertion sees whichever Player
	/// is active at that moment.
	/// </summary>
	static InputControl Input {
		get { return Get<InputControl> ("Player"); }
	}

	[Fact]
	public void LevelStartShowsLoadingThenSetsTheLevelThenTheObjective ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 2);
		OpenLevels (0);
		// Card 2 opens because EasyModeLevelsUnlocked is 2. The waits add up as follows: at 0.04 s
		// the loading screen with a hint is up; at 2.14 s the level is already set up behind it;
		// at 7.14 s there is neither loading nor objective; and at 9.14 s the objective shows.
		// This is why Play waits 9.5 s.
		Do ("click LevelSelection LevelCardClicked 2", "click WeaponSelection PlayClicked", "wait 0.04");
		Assert.True (Active ("RealLoading"));
		Assert.StartsWith ("Hint: ", Text ("Hint"));

		Do ("wait 2.1");
		Assert.Equal ("0/3", Text ("Enemies"));
		Assert.Equal ("Kill 3 enemies.", Get<GamePlayUiManager> ("GamePlayUi").objectiveTextField.text);
		Assert.Equal (Program.Find ("Start").transform.position, Program.Find ("Player").transform.position);
		Assert.Equal (new Vector3 (0, 90, 0), Program.Find ("FPSCamera").transform.eulerAngles);
		Assert.Equal (Program.Find ("FriendStart2").transform.position, Program.Find ("Friend2").transform.position);
		Assert.True (Active ("Weapons"));
		// No gun was chosen in weapon selection, so the first weapon is 1. Choosing gun 2 there
		// gives 2 (see MenuTests).
		Assert.Equal (1, Get<PlayerWeapons> ("Weapons").firstWeapon);

		Do ("wait 5");
		Assert.False (Active ("RealLoading"));
		Assert.False (Active ("ObjectiveDialogue"));
		Do ("wait 2");
		Assert.True (Active ("ObjectiveDialogue"));
	}

	[Fact]
	public void ObjectiveOkShowsTheControlsAndRunsTheTimer ()
	{
		Play (0);
		Assert.False (Active ("Map"));
		Do ("click ObjectiveDialogue OkButtonClicked", "wait 0.2");
		Assert.False (Active ("ObjectiveDialogue"));
		Assert.True (Active ("Map"));
		Assert.True (Active ("Reload"));
		Assert.False (Active ("Tutorial"));
		float fill = Get<Image> ("TimerBar").fillAmount;
		Do ("wait 2");
		// The bar loses 0.01 in 2 seconds, which is 0.005 a second, so a full bar lasts about 200
		// seconds.
		Assert.Equal (fill - 0.01f, Get<Image> ("TimerBar").fillAmount, 4);
	}

	[Fact]
	public void TutorialOnTheFirstPlayOnly ()
	{
		// Passing false leaves startTutorial unsaved, so the tutorial takes the place of the
		// reload control and still passes button presses on to the input.
		PlayAndOk (0, 0, false);
		Assert.True (Active ("Tutorial"));
		Assert.False (Active ("Reload"));
		Do ("click Tutorial FireButtonPressed true", "click Tutorial ReloadButtonPressed true");
		Assert.True (Input.fireHold);
		Assert.True (Input.reloadHold);

		Do ("click Tutorial DoneClicked");
		Assert.Equal (1, Pref (MyPlayerPrefs.startTutorial));
		Assert.False (Active ("Tutorial"));
		Assert.True (Active ("Reload"));

		// The restart goes through loading again, hence the 9.5 s wait. With startTutorial now
		// saved as 1, the tutorial stays hidden.
		Do ("click GamePlayUi ShowPauseDialogue", "click PauseDialogue RestartClicked", "wait 9.5", "click ObjectiveDialogue OkButtonClicked", "wait 0.2");
		Assert.False (Active ("Tutorial"));
		Assert.True (Active ("Reload"));
	}

	[Fact]
	public void ControlsReachThePlayersInput ()
	{
		PlayAndOk (0);
		Assert.True (Active ("Fire"));
		Assert.True (Active ("Arrows"));
		Assert.False (Active ("Joystick"));
		Do ("click GamePlayUi FireButtonPressed true", "click GamePlayUi ToggleButtonPressed", "click GamePlayUi ReloadButtonPressed true",
			"click GamePlayUi SprintButtonPressed true", "click GamePlayUi GrenadeButtonPressed");
		// The sprint press alone also set forwardHold. After sprint is released, holding walk
		// keeps it set.
		Assert.True (Input.fireHold && Input.toggleState && Input.reloadHold && Input.sprintHold && Input.forwardHold && Input.grenadePress);
		Do ("click GamePlayUi SprintButtonPressed false", "click GamePlayUi WalkButtonPressed true");
		Assert.False (Input.sprintHold);
		Assert.True (Input.forwardHold);

		PlayerPrefs.SetInt (MyPlayerPrefs.isAutoShoot, 1);
		GameConstants.isJoystick = true;
		// Settings changed during play take effect when the pause dialogue is left: auto shoot
		// hides Fire, and the joystick replaces the arrows.
		Do ("click GamePlayUi ShowPauseDialogue", "click PauseDialogue ResumeClicked");
		Assert.False (Active ("Fire"));
		Assert.True (Active ("Joystick"));
		Assert.False (Active ("Arrows"));
	}

	[Fact]
	public void SwitchGunSkipsGunsNotBoughtAndShowsTheNext ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.m4Purchased, 1);
		PlayAndOk (0);
		var button = Get<Image> ("SwitchGun");
		// The sprite names the gun the next press picks. With the M4 bought, presses alternate
		// selectedGun between 2 and 0.
		Assert.Equal ("M4", button.sprite.name);
		Do ("click GamePlayUi SwitchGunsPressed");
		Assert.Equal (2, Input.selectedGun);
		Assert.Equal ("Rifle", button.sprite.name);
		Do ("click GamePlayUi SwitchGunsPressed");
		Assert.Equal (0, Input.selectedGun);
		Assert.Equal ("M4", button.sprite.name);
	}

	[Fact]
	public void FiringAndReloadingUpdateTheBullets ()
	{
		PlayAndOk (0);
		// Two bursts of fire with a release between them take 2 of the 30 loaded bullets. Reload
		// then refills 30 from the 90 held, leaving 88.
		Do ("click GamePlayUi FireButtonPressed true", "wait 0.1", "click GamePlayUi FireButtonPressed false", "wait 0.02",
			"click GamePlayUi FireButtonPressed true", "wait 0.1");
		Assert.Equal ("28/90", Text ("Bullets"));
		Do ("click GamePlayUi ReloadButtonPressed true", "wait 0.1");
		Assert.Equal ("30/88", Text ("Bullets"));
	}

	[Fact]
	public void DamageHealthPacksAndDeath ()
	{
		PlayAndOk (0);
		var health = Get<Image> ("HealthBar");
		var pack = Get<Button> ("HealthPack");
		// Full health is 100, so 30 damage leaves 0.7. The pack button is usable only while health
		// is down and a pack is left.
		Do ("click Player ApplyDamage 30");
		Assert.Equal (0.7f, health.fillAmount, 4);
		Assert.True (pack.interactable);

		Do ("click GamePlayUi HealthPackUsed");
		Assert.Equal (1f, health.fillAmount);
		Assert.Equal ("0", Text ("HealthPacks"));
		// The default of 1 matches the single pack owned with nothing saved, so a saved 0 proves
		// it was used up.
		Assert.Equal (0, Pref (MyPlayerPrefs.healthPacks, 1));
		Assert.False (pack.interactable);
		Do ("click Player ApplyDamage 30");
		Assert.False (pack.interactable);
		Assert.False (Active ("LevelFailDialogue"));

		Do ("click Player ApplyDamage 69.5");
		Assert.Equal (0f, health.fillAmount);
		Assert.True (Active ("LevelFailDialogue"));
	}

	[Fact]
	public void TimerDrainsOutsidePauseAndFailsWhenEmpty ()
	{
		PlayAndOk (0);
		var timer = Get<Image> ("TimerBar");
		Do ("click GamePlayUi ShowPauseDialogue");
		float fill = timer.fillAmount;
		Do ("wait 2");
		Assert.Equal (fill, timer.fillAmount);
		// The 2 paused seconds did not count. From 0.999 after PlayAndOk, 180 more seconds leave
		// about 0.099, and the next 10 empty the bar.
		Do ("click PauseDialogue ResumeClicked", "wait 180");
		Assert.False (Active ("LevelFailDialogue"));
		Do ("wait 10");
		Assert.True (Active ("LevelFailDialogue"));
	}

	[Fact]
	public void InfiniteTimeStopsTheTimer ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.infiniteTime, 1);
		PlayAndOk (0);
		Do ("wait 5");
		Assert.Equal (1f, Get<Image> ("TimerBar").fillAmount);
	}

	[Fact]
	public void KillingEveryEnemyWinsAfterSlowMotion ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 1);
		PlayAndOk (1);
		// Level 1 has two enemies. The last kill sets timeScale to 0.05 for the slow motion.
		Do ("click Enemy1 ApplyDamage 100");
		Assert.Equal ("1/2", Text ("Enemies"));
		Do ("click Enemy2 ApplyDamage 100");
		Assert.Equal ("2/2", Text ("Enemies"));
		Assert.Equal (0.05f, Time.timeScale);
		// The complete dialogue appears between 79 and 80.1 s after the last kill, which is why
		// Win waits 80.1. Coins go from the default 100 to 200, and the saved 1 becomes 2 because
		// level 1 was the highest open.
		Do ("wait 79");
		Assert.False (Active ("LevelCompleteDialogue"));

		Do ("wait 1.1");
		Assert.True (Active ("LevelCompleteDialogue"));
		Assert.Equal ("200", Text ("Coins"));
		Assert.Equal (2, Pref (MyPlayerPrefs.EasyModeLevelsUnlocked));
		Assert.DoesNotContain ("[ad] interstitial 2", Log);
		Do ("wait 3.5");
		Assert.Contains ("[ad] interstitial 2", Log);

		// Once the level is won, lethal damage no longer fails it.
		Do ("click Player ApplyDamage 100");
		Assert.False (Active ("LevelFailDialogue"));
	}

	[Fact]
	public void NextLevelUnlocksOnlyFromTheHighestOfThatModeAndNotPastTheLast ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 3);
		PlayAndOk (0);
		// Winning raises the count only when the level's index equals the saved count. Here 3
		// stays 3 after level 0, while hell mode goes from 0 to 1.
		Win (1);
		Assert.Equal (3, Pref (MyPlayerPrefs.EasyModeLevelsUnlocked));

		Do ("click LevelCompleteDialogue HomeClicked", "wait 0.02");
		PlayAndOk (0, 1);
		Win (1);
		Assert.Equal (1, Pref (MyPlayerPrefs.HellModeLevelsUnlocked));
		Assert.Equal (3, Pref (MyPlayerPrefs.EasyModeLevelsUnlocked));

		// The last card has index TotalLevels. Winning it keeps the count there, and Next does not
		// move currentLevel past it.
		PlayerPrefs.SetInt (MyPlayerPrefs.HellModeLevelsUnlocked, GameConstants.TotalLevels);
		Do ("click LevelCompleteDialogue HomeClicked", "wait 0.02");
		PlayAndOk (GameConstants.TotalLevels, 1);
		Win (10);
		Assert.Equal (GameConstants.TotalLevels, Pref (MyPlayerPrefs.HellModeLevelsUnlocked));
		Do ("click LevelCompleteDialogue NextClicked");
		Assert.Equal (GameConstants.TotalLevels, GameConstants.currentLevel);
	}

	[Fact]
	public void FailReleasesFireHidesControlsAndShowsTheAd ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.doubleHealth, 1);
		PlayAndOk (0);
		Do ("click GamePlayUi FireButtonPressed true", "click Player ApplyDamage 100");
		Assert.True (Active ("LevelFailDialogue"));
		// Failing drops a held fire button and hides the controls. The ad follows about 3.6 s
		// later.
		Assert.False (Input.fireHold);
		Assert.False (Active ("Reload"));
		Assert.False (Active ("DoubleHealthButton"));
		Do ("wait 3.6");
		Assert.Contains ("[ad] interstitial 2", Log);

		// After a fail, killing the last enemy and waiting out the slow motion does not complete
		// the level.
		Do ("click Enemy1 ApplyDamage 100", "wait 81");
		Assert.False (Active ("LevelCompleteDialogue"));
	}

	[Fact]
	public void DoubleCoinsThenNextOpensTheLevelListOnThePageLastViewed ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.startTutorial, 1);
		OpenLevels (0);
		Do ("click EasyLevels NextPage", "click LevelSelection LevelCardClicked 0", "click WeaponSelection PlayClicked", "wait 9.5",
			"click ObjectiveDialogue OkButtonClicked");
		Win (1);
		Do ("click LevelCompleteDialogue AddCoinsClicked");
		Assert.Equal ("300", Text ("Coins"));

		// Coins are 100 saved + 100 won + 100 doubled = 300. Next leads back to the level list,
		// not the next level. One second later the list shows the page NextPage turned to, with
		// automatic paging off.
		Do ("click LevelCompleteDialogue NextClicked", "wait 0.02");
		Assert.True (Active ("EasyLevels"));
		Assert.Equal (1, GameConstants.currentLevel);
		Do ("wait 1");
		var pages = Get<PagedRect> ("EasyLevels");
		Assert.Equal (2, pages.CurrentPage);
		Assert.False (pages.AutomaticallyMoveToNextPage);
	}

	[Fact]
	public void RestartPlaysTheLevelAgainAndHomeGoesToTheMainMenu ()
	{
		PlayAndOk (0);
		Do ("click Player ApplyDamage 100", "click LevelFailDialogue RestartClicked");
		// Restart first shows the dummy loading screen, then the real one a frame later.
		Assert.True (Active ("DummyLoading"));
		Do ("wait 0.02");
		Assert.True (Active ("RealLoading"));
		Do ("wait 9.5", "click ObjectiveDialogue OkButtonClicked", "click Player ApplyDamage 100", "click LevelFailDialogue HomeClicked", "wait 0.02");
		Assert.True (Active ("MainMenu"));
		Assert.False (Active ("GamePlay"));
	}

	[Fact]
	public void PauseStopsTheTimerAndHidesTheControls ()
	{
		PlayAndOk (0);
		Do ("click GamePlayUi ShowPauseDialogue");
		Assert.True (Active ("PauseDialogue"));
		Assert.False (Active ("Reload"));
		Assert.True (Get<GamePlayUiManager> ("GamePlayUi").isGamePaused);
		// Coins can be doubled from the pause dialogue too: 100 becomes 200.
		Do ("click PauseDialogue AddCoinsClicked");
		Assert.Equal ("200", Text ("Coins"));

		Do ("click PauseDialogue ResumeClicked");
		Assert.False (Active ("PauseDialogue"));
		Assert.True (Active ("Reload"));
		Assert.Equal (1f, Time.timeScale);
		Do ("click GamePlayUi ShowPauseDialogue", "click PauseDialogue HomeClicked", "wait 0.02");
		Assert.True (Active ("MainMenu"));
	}

	[Fact]
	public void MinimapNamesTheLevelTogglesFollowsAndTracksEnemies ()
	{
		PlayerPrefs.SetInt (MyPlayerPrefs.HellModeLevelsUnlocked, 2);
		PlayAndOk (2, 1);
		var map = Get<bl_MiniMap> ("Map");
		// The name shows the level index plus one.
		Assert.Equal ("Hell Mode - Level 3", map.LevelName);
		Assert.Equal (3, MapManager.mapObjs.Count);
		var corners = new Vector3[4];
		Get<RectTransform> ("MapCanvas").GetWorldCorners (corners);
		// Every icon of the three objects lies inside the map canvas corners, and at least one
		// lies exactly on its top edge.
		foreach (var icon in MapManager.mapObjs) {
			Assert.InRange (icon.mapIcon.transform.position.x, corners [0].x, corners [2].x);
			Assert.InRange (icon.mapIcon.transform.position.y, corners [0].y, corners [1].y);
		}
		Assert.Contains (MapManager.mapObjs, icon => icon.mapIcon.transform.position.y == corners [1].y);

		Do ("click Map ToggleMap");
		Assert.True (map.enlarged);
		Assert.Equal (480, map.height);
		Program.Find ("Player").transform.position = new Vector3 (5, 0, 7);
		Do ("wait 0.1");
		// The player's x and z, negated, become the map camera's local x and y.
		Assert.Equal (new Vector3 (-5, -7, 0), Program.Find ("MapCamera").transform.localPosition);
		Do ("click Map ToggleMap");
		Assert.False (map.enlarged);
		Assert.Equal (200, map.height);

		var first = MapManager.mapObjs [0].mapIcon;
		// Killing an enemy removes its icon from mapObjs and destroys the icon's GameObject.
		Do ("click Enemy1 ApplyDamage 100");
		Assert.Equal (2, MapManager.mapObjs.Count);
		Assert.DoesNotContain (first.gameObject, Engine.objects);
	}
}
