/*
 * Builds the whole GamePlay hierarchy in one call. Build creates each object through Make, adds
 * its components and assigns the public fields the scripts read, while LevelCards and Loading
 * build repeated sub-trees. Engine.LoadScene runs Build with its building flag set, so
 * Engine.Activate does nothing meanwhile and no Awake or OnEnable sees a half-wired object.
 * Afterwards only root objects left active, with their active children, are enabled, and inactive
 * ones wait for game code to switch them on.
 */
using System.Collections.Generic;
using UI.Pagination;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the "GamePlay" scene in code, as Unity would load it from the scene file: every object with
/// its components, and the scripts' public fields pointed at their objects. Art is left out.
/// </summary>
public static class GamePlayScene
{
	/// <summary>
	/// Creates a named object, optionally under parent, and sets its own active flag; passing false
	/// keeps it and everything below it out of the enable pass that follows the build.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name);
		if (parent != null)
			g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Same, but returns the component of type T added to the new object, so callers can set its
	/// fields and reach the object through gameObject.
	/// </summary>
	static T Make<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// A point on the plane with z 0, used for the local positions of level points, enemies and map
	/// rects.
	/// </summary>
	static Vector3 At (float x, float y)
	{
		return new Vector3 (x, y, 0);
	}

	public static void Build ()
	{
		// Each sound gets its own child object with one AudioSource, assigned to the matching
		// field; SoundManager is active, so its Awake sets SoundManager.instance when the scene is
		// enabled.
		var sound = Make<SoundManager> ("SoundManager");
		sound.mainMenuMusic = Make<AudioSource> ("MainMenuMusic", sound.gameObject);
		sound.selectionScreenMusic = Make<AudioSource> ("SelectionScreenMusic", sound.gameObject);
		sound.gamePlayMusic = Make<AudioSource> ("GamePlayMusic", sound.gameObject);
		sound.buttonClickSound = Make<AudioSource> ("ButtonClick", sound.gameObject);
		sound.dialogueBoxSound = Make<AudioSource> ("DialogueBox", sound.gameObject);
		sound.levelCompleteSound = Make<AudioSource> ("LevelComplete", sound.gameObject);
		sound.levelFailSound = Make<AudioSource> ("LevelFail", sound.gameObject);
		sound.stampSound = Make<AudioSource> ("Stamp", sound.gameObject);

		var gm = Make<GameManager> ("GameManager");
		// Created inactive, so ConsoliAds.Instance is set only once something activates this
		// object and its Awake runs.
		var ads = Make<ConsoliAds> ("ConsoliAds", null, false);
		ads.productName = "Game";
		gm.consoliInstance = ads.gameObject;
		gm.cam = Make ("MainCamera");

		var coins = new List<Text> ();
		gm.mainMenu = Make<MainMenuHandler> ("MainMenu", null, false).gameObject;
		var modes = Make<ModeSelectionHandler> ("ModeSelection", null, false);
		modes.unloackAllButton = Make ("UnlockAllButton", modes.gameObject);
		gm.ModeSelection = modes.gameObject;
		var levels = Make<LevelSelectionScript> ("LevelSelection", null, false);
		gm.levelSelectionMainObject = levels.gameObject;
		// Must be allocated before the two LevelCards calls, which store each mode's page object
		// at index modeType, 0 for easy and 1 for hell.
		gm.levelSelection = new GameObject[2];
		levels.easyModeLevelCards = LevelCards ("Easy", levels.gameObject, gm, 0);
		levels.hellModeLevelCards = LevelCards ("Hell", levels.gameObject, gm, 1);
		gm.weaponSelection = Make<WeaponSelection> ("WeaponSelection", null, false).gameObject;
		gm.rateUsDialogue = Make ("RateUsDialogue", null, false);
		gm.aboutUsDialogue = Make ("AboutUsDialogue", null, false);
		gm.settingsDialogue = Make ("SettingsDialogue", null, false);
		gm.storeDialogue = Make<StoreHandler> ("StoreDialogue", null, false).gameObject;
		// One Coins text under each of these five screens, in this order, gathered into
		// gm.coinsText.
		foreach (var screen in new[] { gm.mainMenu, gm.ModeSelection, gm.levelSelectionMainObject, gm.weaponSelection, gm.storeDialogue })
			coins.Add (Make<Text> ("Coins", screen));
		gm.coinsText = coins.ToArray ();

		var gp = Make<GamePlayManager> ("GamePlay", null, false);
		gm.gpManager = gp.gameObject;
		var player = Make ("Player", gp.gameObject);
		player.AddComponent<InputControl> ();
		player.AddComponent<FPSPlayer> ();
		var friends = player.AddComponent<PlayerFriends> ();
		gp.myPlayer = player;
		gp.fpsCam = Make ("FPSCamera", player);
		// Weapons must stay a direct child of Player, because WeaponBehavior.Start reads the
		// InputControl on its parent.
		var weapons = Make ("Weapons", player, false);
		weapons.AddComponent<PlayerWeapons> ();
		weapons.AddComponent<WeaponBehavior> ();
		gp.weaponObjectsToHide = new[] { weapons };
		var mapCamera = Make<Camera> ("MapCamera", player);
		mapCamera.gameObject.tag = "MapCamera";
		mapCamera.orthographicSize = 50;
		Make ("PlayerIcon", player).tag = "PlayerIcon";
		friends.friends = new[] { Make ("Friend1", gp.gameObject, false), Make ("Friend2", gp.gameObject, false) };

		gp.levelHandlerObj = Make<LevelHandler> ("Levels", gp.gameObject);
		// Builds ten inactive levels, where level n needs n kills and holds n enemies. For n = 3,
		// the start is at (30, -20) with pitch 10 and yaw 90, the friends are at (25, -25) and
		// (35, -25), the enemies are at (-20, -10), (20, 20) and (60, 50), and the text reads Kill
		// 3 enemies.
		for (int n = 1; n <= 10; n++) {
			var level = Make<LevelModel> ("Level" + n, gp.levelHandlerObj.gameObject, false);
			level.startPosition = Make ("Start", level.gameObject).transform;
			level.startPosition.localPosition = At (n * 10, -20);
			level.startPosition.eulerAngles = new Vector3 (10, n * 30, 0);
			level.friendPositions = new[] { Make ("FriendStart1", level.gameObject).transform, Make ("FriendStart2", level.gameObject).transform };
			level.friendPositions [0].localPosition = At (n * 10 - 5, -25);
			level.friendPositions [1].localPosition = At (n * 10 + 5, -25);
			level.totalEnemiesToKill = n;
			level.objectiveText = "Kill " + n + (n == 1 ? " enemy." : " enemies.");
			for (int e = 1; e <= n; e++) {
				// Enemies are active under an inactive level, so CharacterDamage.Start, which
				// registers mapIcon with MapManager, runs only after the level is switched on; the
				// icon itself starts hidden.
				var enemy = Make<CharacterDamage> ("Enemy" + e, level.gameObject);
				enemy.transform.localPosition = At (e * 40 - 60, e * 30 - 40);
				enemy.mapIcon = Make<Image> ("MapIcon", enemy.gameObject, false);
			}
		}

		var ui = Make<GamePlayUiManager> ("GamePlayUi", null, false);
		gm.gpUiManager = ui.gameObject;
		gp.gamePlayUiManager = gp.gpUiManager = ui;
		ui.firingControls = new[] { Make ("Reload", ui.gameObject), Make ("Grenade", ui.gameObject), Make ("Joystick", ui.gameObject), Make ("Arrows", ui.gameObject) };
		ui.fireButton = Make ("Fire", ui.gameObject);
		ui.switchGunButton = Make<Image> ("SwitchGun", ui.gameObject);
		// The order Rifle, Shotgun, M4 matches the one-based numbering of
		// GameConstants.currentGun.
		ui.gunSprites = new[] { new Sprite { name = "Rifle" }, new Sprite { name = "Shotgun" }, new Sprite { name = "M4" } };
		ui.healthPackButton = Make<Button> ("HealthPack", ui.gameObject);

		// The map starts hidden, as the other controls are shown with it: MapManager.Awake finds the
		// map camera by its tag, which needs the player active.
		var map = Make ("Map", ui.gameObject, false);
		var mapExtension = map.AddComponent<MapExtension> ();
		var miniMap = map.AddComponent<bl_MiniMap> ();
		var mapManager = map.AddComponent<MapManager> ();
		// The small map sits at (780, 460) with pivot and anchors at the top right, and the
		// unzoomed settings below repeat these values with height 200. The zoomed map is centred
		// at (400, 240) and is 480 high.
		var mapCanvas = Make ("MapCanvas", map).AddComponent<RectTransform> ();
		mapCanvas.rect = new Rect (200, 200);
		mapCanvas.pivot = mapCanvas.anchorMin = mapCanvas.anchorMax = new Vector2 (1, 1);
		mapCanvas.localPosition = At (780, 460);
		mapManager.mapCanvas = mapCanvas.gameObject;
		mapExtension.mapCamera = mapCamera.transform;
		mapExtension.mapCanvasObject = mapCanvas;
		mapExtension.mapHandlerScript = miniMap;
		mapExtension.playerPosition = player.transform;
		mapExtension.minAnchorPointsForUnZoomedMap = mapExtension.maxAnchorPointsForUnZoomedMap = mapExtension.pivotPointsForUnZoomedMap = new Vector2 (1, 1);
		mapExtension.renderPositionForUnZoomedMap = At (780, 460);
		miniMap.height = mapExtension.heightOfUnzoomedMap = 200;
		mapExtension.minAnchorPointsForZoomedMap = mapExtension.maxAnchorPointsForZoomedMap = mapExtension.pivotPointsForZoomedMap = new Vector2 (0.5f, 0.5f);
		mapExtension.renderPositionForZoomedMap = At (400, 240);
		mapExtension.heightOfzoomedMap = 480;
		ui.map = new[] { map };

		ui.bulletsCountTextField = Make<Text> ("Bullets", ui.gameObject);
		ui.enemiesCountTextField = Make<Text> ("Enemies", ui.gameObject);
		ui.healthPacksField = Make<Text> ("HealthPacks", ui.gameObject);
		ui.totalCashText = Make<Text> ("TotalCash", ui.gameObject);
		ui.healthBar = Make<Image> ("HealthBar", ui.gameObject);
		ui.timerBar = Make<Image> ("TimerBar", ui.gameObject);
		ui.decreaseAmount = 0.005f;
		ui.pauseDialogue = Make<PauseHandler> ("PauseDialogue", ui.gameObject, false).gameObject;
		ui.levelCompleteDialogue = Make<LevelEndHandler> ("LevelCompleteDialogue", ui.gameObject, false).gameObject;
		ui.levelFailDialogue = Make<LevelEndHandler> ("LevelFailDialogue", ui.gameObject, false).gameObject;
		// One Coins text per dialogue, in the order pause, level complete, level fail.
		ui.coinsText = new[] { Make<Text> ("Coins", ui.pauseDialogue), Make<Text> ("Coins", ui.levelCompleteDialogue), Make<Text> ("Coins", ui.levelFailDialogue) };
		var objective = Make<ObjectiveDialogueHandler> ("ObjectiveDialogue", ui.gameObject, false);
		ui.objectiveDialogue = objective.gameObject;
		// The objective handler and the UI share this one Text.
		objective.objectiveTextField = ui.objectiveTextField = Make<Text> ("ObjectiveText", objective.gameObject);
		gp.tutorial = Make<TutorialHandler> ("Tutorial", ui.gameObject, false).gameObject;
		ui.coinsToAdd = Make ("CoinsToAdd", ui.gameObject, false);
		ui.realLoading = Loading ("RealLoading", ui.gameObject);
		ui.dummyLoading = Loading ("DummyLoading", ui.gameObject);
		ui.doubleHealthButton = Make ("DoubleHealthButton", ui.gameObject);
	}

	/// <summary>A mode's level list, two pages of cards, each card with its Lock and WatchVideo.</summary>
	static Transform[] LevelCards (string mode, GameObject levelSelection, GameManager gm, int modeType)
	{
		// Builds the inactive two-page list for one mode and records it in
		// gm.levelSelection[modeType]. It returns the ten cards in order, named from the mode plus
		// Level1 to Level10, such as EasyLevel1.
		var pages = Make<PagedRect> (mode + "Levels", levelSelection, false);
		pages.NumberOfPages = 2;
		gm.levelSelection [modeType] = pages.gameObject;
		var cards = new Transform[10];
		for (int i = 0; i < cards.Length; i++) {
			cards [i] = Make (mode + "Level" + (i + 1), pages.gameObject).transform;
			Make ("Lock", cards [i].gameObject);
			Make ("WatchVideo", cards [i].gameObject);
		}
		return cards;
	}

	/// <summary>
	/// Builds an inactive LoadingHandler under ui, with a hidden second loading image and a hint
	/// Text, and returns the handler's object for the UI field.
	/// </summary>
	static GameObject Loading (string name, GameObject ui)
	{
		var loading = Make<LoadingHandler> (name, ui, false);
		loading.loadingImage2 = Make ("LoadingImage2", loading.gameObject, false);
		loading.hintText = Make<Text> ("Hint", loading.gameObject);
		return loading.gameObject;
	}
}
