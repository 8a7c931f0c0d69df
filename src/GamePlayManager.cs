/*
 * Connects the gameplay scene's UI buttons, tutorial, level setup, player, weapon and enemy events
 * to the player's InputControl and the HUD. OnEnable subscribes handlers to static events on those
 * classes, and OnDisable removes the same handlers. Awake caches the player's components, applies
 * the gun chosen in the menus and collects the friend objects; a later SetStartPositions event
 * from LevelHandler then moves the player and those friends and reveals the weapons. Health,
 * bullet and kill events go to gamePlayUiManager for display, while gpUiManager handles the
 * controls, the loading screen and the health-pack button. The next and restart buttons both
 * reload the GamePlay scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UI.Pagination;

public class GamePlayManager : MonoBehaviour {
	public GameObject fpsCam;
	public GameObject myPlayer;
	/// <summary>
	/// These three are taken from myPlayer in Awake and are used by the input and healing handlers.
	/// </summary>
	InputControl playerInputControl;
    FPSPlayer playerContoller;
    PlayerFriends playerFriends;
    /// <summary>
    /// Element 0 must carry PlayerWeapons, because Awake writes the chosen gun there; all of these
    /// objects are switched on in SetStartPositions.
    /// </summary>
    public GameObject[] weaponObjectsToHide;
	public GamePlayUiManager gamePlayUiManager;

	/// <summary>
	/// Filled from PlayerFriends in Awake; its length, not the level's array, sets how many friends
	/// SetStartPositions places.
	/// </summary>
	GameObject[] friendsPosition;
    Transform playerCurrentPosition;

    /// <summary>
    /// Starts at -1 because Start invokes EnemyDied once after 2 seconds with no kill, which raises
    /// it to 0 and pushes the first count to the HUD; the first real kill then makes it 1.
    /// </summary>
    private int enemiesKilledSoFar = -1;
    /// <summary>
    /// Set only by the LevelHandler event; until that event fires, the HUD receives 0 as the total.
    /// </summary>
    private int totalEnemiesToKill;

	public LevelHandler levelHandlerObj;
	public GamePlayUiManager gpUiManager;
    public GameObject tutorial;

    void OnEnable()
    {
		TutorialHandler.OnHideControls += new TutorialHandler.HideControls (OnHideControls);
		TutorialHandler.OnFirePressed +=  new TutorialHandler.FirePressed (OnFirePressed);
		TutorialHandler.OnReloadPressed += new TutorialHandler.ReloadPressed (OnReloadPressed);

        FPSPlayer.UpdateHealthPoints += new FPSPlayer.UpdateHealth(UpdateHealthPoints);
        FPSPlayer.ShowHpButton += new FPSPlayer.ShowHp(ShowHpButton);
        FPSPlayer.OnFirePressed += new FPSPlayer.FirePressed(OnFirePressed);

        CharacterDamage.EnemyDied += new CharacterDamage.UpdateEnemyCount(EnemyDied);

        WeaponBehavior.UpdateBulletsCount += new WeaponBehavior.UpdateBullets(UpdateBulletsCount);

        LevelHandler.SetTotalEnemiesToKill += new LevelHandler.EnemiesToKill (SetTotalEnemiesToKill);
		LevelHandler.SetLevelType += new LevelHandler.LevelType (SetLevelType);
		LevelHandler.SetStartPositions += new LevelHandler.Positioning (SetStartPositions);
		LevelHandler.SetObjectiveText += new LevelHandler.ObjectiveText (SetObjectiveText);

        GamePlayUiManager.OnFirePressed += new GamePlayUiManager.FirePressed(OnFirePressed);
        GamePlayUiManager.OnTogglePressed += new GamePlayUiManager.TogglePressed(OnTogglePressed);
        GamePlayUiManager.OnReloadPressed += new GamePlayUiManager.ReloadPressed(OnReloadPressed);
        GamePlayUiManager.OnSprintPressed += new GamePlayUiManager.SprintPressed(OnSprintPressed);
        GamePlayUiManager.OnWalkPressed += new GamePlayUiManager.WalkPressed(OnWalkPressed);
        GamePlayUiManager.OnGrenadePressed += new GamePlayUiManager.GrenadePressed(OnGrenadePressed);
        GamePlayUiManager.OnSwitchGunsPressed += new GamePlayUiManager.SwitchPressed(OnSwitchGunsPressed);
        GamePlayUiManager.OnHealthPackPressed +=  new GamePlayUiManager.HealthPackressed(OnHealthPackPressed);

		ObjectiveDialogueHandler.ShowControls +=  new ObjectiveDialogueHandler.ShowGamePlayControls(ShowControls);
        ObjectiveDialogueHandler.OnAddCoins += new ObjectiveDialogueHandler.DoubleReward(doubleCoinsClicked);

        LevelEndHandler.OnNextPressed += new LevelEndHandler.NextButtonPressed(OnNextPressed);
        LevelEndHandler.OnRestartPressed += new LevelEndHandler.RestartButtonPressed(OnRestartPressed);
        LevelEndHandler.OnAddCoins += new LevelEndHandler.DoubleReward(doubleCoinsClicked);

		PauseHandler.OnRestartPressed += new PauseHandler.RestartButtonPressed(OnRestartPressed);
        PauseHandler.ShowGameControls +=  new PauseHandler.ShowControls(ShowGameControls);
        PauseHandler.OnAddCoins += new PauseHandler.DoubleReward(doubleCoinsClicked);
    }

    void OnDisable()
    {
        TutorialHandler.OnHideControls -= new TutorialHandler.HideControls(OnHideControls);
		TutorialHandler.OnFirePressed -=  new TutorialHandler.FirePressed (OnFirePressed);
		TutorialHandler.OnReloadPressed -= new TutorialHandler.ReloadPressed (OnReloadPressed);

		GamePlayUiManager.OnFirePressed -= new GamePlayUiManager.FirePressed(OnFirePressed);
        GamePlayUiManager.OnTogglePressed -= new GamePlayUiManager.TogglePressed(OnTogglePressed);
        GamePlayUiManager.OnReloadPressed -= new GamePlayUiManager.ReloadPressed(OnReloadPressed);
        GamePlayUiManager.OnSprintPressed -= new GamePlayUiManager.SprintPressed(OnSprintPressed);
        GamePlayUiManager.OnWalkPressed -= new GamePlayUiManager.WalkPressed(OnWalkPressed);
        GamePlayUiManager.OnGrenadePressed -= new GamePlayUiManager.GrenadePressed(OnGrenadePressed);
        GamePlayUiManager.OnSwitchGunsPressed -= new GamePlayUiManager.SwitchPressed(OnSwitchGunsPressed);
        GamePlayUiManager.OnHealthPackPressed -= new GamePlayUiManager.HealthPackressed(OnHealthPackPressed);

        FPSPlayer.UpdateHealthPoints -= new FPSPlayer.UpdateHealth(UpdateHealthPoints);
        FPSPlayer.ShowHpButton -= new FPSPlayer.ShowHp(ShowHpButton);
        FPSPlayer.OnFirePressed -= new FPSPlayer.FirePressed(OnFirePressed);

        CharacterDamage.EnemyDied -= new CharacterDamage.UpdateEnemyCount(EnemyDied);

        WeaponBehavior.UpdateBulletsCount -= new WeaponBehavior.UpdateBullets(UpdateBulletsCount);

		LevelHandler.SetTotalEnemiesToKill -= new LevelHandler.EnemiesToKill (SetTotalEnemiesToKill);
		LevelHandler.SetLevelType -= new LevelHandler.LevelType (SetLevelType);
		LevelHandler.SetStartPositions -= new LevelHandler.Positioning (SetStartPositions);
		LevelHandler.SetObjectiveText -= new LevelHandler.ObjectiveText (SetObjectiveText);

		ObjectiveDialogueHandler.ShowControls -=  new ObjectiveDialogueHandler.ShowGamePlayControls(ShowControls);
        ObjectiveDialogueHandler.OnAddCoins -= new ObjectiveDialogueHandler.DoubleReward(doubleCoinsClicked);

        LevelEndHandler.OnNextPressed -= new LevelEndHandler.NextButtonPressed(OnNextPressed);
        LevelEndHandler.OnRestartPressed -= new LevelEndHandler.RestartButtonPressed(OnRestartPressed);
        LevelEndHandler.OnAddCoins -= new LevelEndHandler.DoubleReward(doubleCoinsClicked);

        PauseHandler.OnRestartPressed -= new PauseHandler.RestartButtonPressed(OnRestartPressed);
        PauseHandler.ShowGameControls -= new PauseHandler.ShowControls(ShowGameControls);
        PauseHandler.OnAddCoins -= new PauseHandler.DoubleReward(doubleCoinsClicked);
    }

	
	void Awake (){ 
		// Gives the weapon component the gun stored in GameConstants by the menus.
		weaponObjectsToHide [0].GetComponent<PlayerWeapons> ().firstWeapon = GameConstants.currentGun;
		playerInputControl = myPlayer.GetComponent<InputControl> ();
		playerContoller = myPlayer.GetComponent<FPSPlayer> ();
        playerFriends = myPlayer.GetComponent<PlayerFriends>();

        GetFriendsCurrentPosition();
	}

	void Start () {
		// Invoked by name, so renaming EnemyDied stops this initial HUD update without a compile
		// error.
		Invoke ("EnemyDied", 2);
	}

	void OnHideControls(bool val){
		gpUiManager.SetControls (val);
	}

	void OnFirePressed(bool condition){
		playerInputControl.FirePressed (condition);
	}

	void OnTogglePressed(){
		playerInputControl.TogglePressed ();
	}

	void OnReloadPressed(bool check){
		playerInputControl.ReloadPressed (check);
	}

	/// <summary>
	/// Sprint also holds forward, so sprinting always moves forward; releasing it releases both.
	/// </summary>
	void OnSprintPressed(bool check){
		playerInputControl.SprintButtonPressed (check);
		playerInputControl.ForwardButtonPressed(check);
	}

	void OnWalkPressed(bool check){
		playerInputControl.ForwardButtonPressed (check);
	}

	void OnGrenadePressed(){
		playerInputControl.GrendadePressed ();
	}

	void OnSwitchGunsPressed(int gunNumber){
		playerInputControl.SwitchGunsPressed (gunNumber);
	}

	IEnumerator ShowLevelComplete(){
        yield return new WaitForSeconds(2f);
        gamePlayUiManager.ShowLevelCompleteDialogue ();    
    }

	void UpdateHealthPoints(float hp){
		gamePlayUiManager.UpdateHealthBar (hp);
	}

	void EnemyDied ()
	{ 
		// Each death event adds one, and the HUD gets the total and the current count together.
		enemiesKilledSoFar++;
		gamePlayUiManager.UpdateEnemiesCount (totalEnemiesToKill, enemiesKilledSoFar);
	}

	void UpdateBulletsCount(string bulletsCount){
		gamePlayUiManager.UpdateBulletsCount (bulletsCount);
    }

	void SetTotalEnemiesToKill (int value){
		totalEnemiesToKill = value;
	}

	void SetLevelType (int lt){
		gamePlayUiManager.SetLevelType (lt);
	}

    void GetFriendsCurrentPosition()
    {
        friendsPosition = playerFriends.GetFriendPosition();
    }

    /// <summary>
    /// Places the player at the level's spawn point and turns the camera to the spawn's yaw only,
    /// with pitch and roll set to zero. friendsPositions needs at least as many entries as
    /// friendsPosition, or the loop throws.
    /// </summary>
    void SetStartPositions(Transform playerPosition, Transform[] friendsPositions)
    {
		myPlayer.transform.position = playerPosition.position;
		fpsCam.transform.eulerAngles = new Vector3 (0, playerPosition.eulerAngles.y, 0);

        for (int i = 0; i < friendsPosition.Length; i++)
        {
            friendsPosition[i].transform.localPosition = friendsPositions[i].position;
			friendsPosition[i].transform.localRotation = friendsPositions [i].localRotation;
			friendsPosition[i].SetActive(true);
        }

		// The weapon objects become visible only after the positions are set.
		for (int i = 0; i < weaponObjectsToHide.Length; i++) {
			weaponObjectsToHide [i].SetActive (true);
		}

    }

	void ShowControls(){
        // The tutorial opens while the startTutorial preference is 0, which is also the value when
        // it was never saved; the controls are enabled either way.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.startTutorial, 0) == 0)
        {
            tutorial.SetActive(true);
        }

		gamePlayUiManager.SetControls (true);
	}

	void SetObjectiveText(string objText){
		gamePlayUiManager.SetObjectiveText (objText);
	}

	void OnNextPressed(){
		gpUiManager.ShowLoading ();
		// Reloads the same scene as OnRestartPressed; the two differ only through state kept
		// outside this method.
		Application.LoadLevel ("GamePlay");
	}

	void OnRestartPressed(){
		gpUiManager.ShowLoading ();
		Application.LoadLevel ("GamePlay");
	}

	void ShowGameControls(){
		gpUiManager.SetControls (true);
	}

	void OnHealthPackPressed(){
        // Each press heals 50 points.
        myPlayer.GetComponent<FPSPlayer>().HealPlayer(50, false);
	}

    void ShowHpButton(){
		gpUiManager.ShowHealthPackButton (true);
	}

    /// <summary>
    /// Same behavior as GameManager.doubleCoinsClicked, reached here from the objective, level-end
    /// and pause dialogs.
    /// </summary>
    void doubleCoinsClicked()
    {
        GameConstants.doubleCoins = true;
        SoundManager.instance.PlayButtonClickSound();
        ConsoliGSSUtills.showRewardedVideo();
    }

}
