/*
 * Drives the in-game HUD. On enable it reads saved coins, timer mode, health packs and auto-shoot
 * from PlayerPrefs, then runs a loading sequence that ends by pausing on the objective dialogue.
 * Each frame the timer bar drains unless the game is paused or the timer is unlimited; an empty
 * timer or health bar opens the fail dialogue, and reaching the kill count runs a slow-motion
 * delay before the complete dialogue. The levelComplete and levelFail flags let only the first of
 * the two end dialogues run. Button handlers pass input on through static events to any
 * subscriber.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class GamePlayUiManager : MonoBehaviour {
    public Sprite[] gunSprites;
    public Image switchGunButton;
    public GameObject[] firingControls;
    public GameObject fireButton;
    public GameObject[] map;
    public GameObject pauseDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject levelFailDialogue;
    public GameObject objectiveDialogue;
    public Text objectiveTextField;
    public Text bulletsCountTextField;
    public Text enemiesCountTextField;
    public Text healthPacksField;
    public Text totalCashText;
    public Image healthBar;
    public Button healthPackButton;
    public Image timerBar;
    public float decreaseAmount;
    public Text[] coinsText;
    public GameObject coinsToAdd;
    /// <summary>
    /// Zero-based index into gunSprites, seeded in Awake and advanced by SwitchGunsPressed.
    /// </summary>
    int currentGun;
    int totalGuns;
    int imageToShow;
    int healthPacksLeft;
    int levelType;
    int isAutoShoot;
    /// <summary>
    /// While isGamePaused is true the timer bar stops draining; SetControls(false) and the
    /// objective dialogue set it.
    /// </summary>
    public bool isGamePaused, isUnlimitedTime;
    /// <summary>
    /// Once either flag is set, neither end dialogue can open again, so repeated fail triggers from
    /// Update or the health bar are ignored.
    /// </summary>
    bool levelComplete, levelFail;
    public delegate void FirePressed(bool check);
    public delegate void TogglePressed();
    public delegate void ReloadPressed(bool check);
    public delegate void WalkPressed(bool check);
    public delegate void SprintPressed(bool check);
    public delegate void GrenadePressed();
    public delegate void SwitchPressed(int gun);
    public delegate void HealthPackressed();
    public static event FirePressed OnFirePressed;
    public static event TogglePressed OnTogglePressed;
    public static event ReloadPressed OnReloadPressed;
    public static event WalkPressed OnWalkPressed;
    public static event SprintPressed OnSprintPressed;
    public static event GrenadePressed OnGrenadePressed;
    public static event SwitchPressed OnSwitchGunsPressed;
    public static event HealthPackressed OnHealthPackPressed;
    public GameObject realLoading, dummyLoading;
    public GameObject doubleHealthButton;
    void OnEnable() {
        totalCashText.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 100).ToString();
        // The infiniteTime preference turns the countdown off; with it set to 1 the timer bar never
        // drains.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.infiniteTime, 0) == 1)
            isUnlimitedTime = true;
        StartCoroutine(ShowRealLoading());
        healthPacksLeft = PlayerPrefs.GetInt (MyPlayerPrefs.healthPacks, 1);
        UpdateHealthPackText ();
        isAutoShoot = PlayerPrefs.GetInt(MyPlayerPrefs.isAutoShoot, 0);
    }

    /// <summary>
    /// Both waits use scaled time, so a lowered Time.timeScale stretches them. After about 9
    /// seconds the objective dialogue sets isGamePaused, and the timer stays frozen until
    /// SetControls(true) is called.
    /// </summary>
    IEnumerator ShowRealLoading() {
        realLoading.SetActive(true);
        yield return new WaitForSeconds(7);
        realLoading.SetActive(false);
        yield return new WaitForSeconds(2);
        ShowObjectiveDialogue();
    }

    void Awake() {
        // GameConstants.currentGun is read as one-based, so a value of 1 gives index 0.
        currentGun = GameConstants.currentGun - 1;
        totalGuns = gunSprites.Length;
        HandleGunSprites();
    }
    void Update() {
        if (isGamePaused==false && isUnlimitedTime == false)
        {
            // fillAmount drops by decreaseAmount per scaled second; with decreaseAmount 0.01 a
            // full bar lasts about 100 seconds.
            timerBar.fillAmount -= decreaseAmount * Time.deltaTime;           
            if (timerBar.fillAmount <= 0.01f)
                ShowLevelFailDialogue();
        }
    }
    /// <summary>
    /// Passing true shows the controls and restarts the timer; passing false hides them and pauses
    /// it.
    /// </summary>
    public void SetControls(bool value) {
        SoundManager.instance.SetGp(value);
        isGamePaused = !value;
        for (int i = 0; i < firingControls.Length; i++)
            firingControls[i].SetActive(value);
        for (int i = 0; i < map.Length; i++)
            map[i].SetActive(value);
        // Indexes 2 and 3 are alternatives: joystick mode hides index 3, otherwise index 2 is
        // hidden. This means firingControls needs at least four entries when the joystick is used.
        if (GameConstants.isJoystick)
            firingControls[3].SetActive(false);
        else firingControls[2].SetActive(false);
        // The preference is read again on every call, so a change made while paused takes effect
        // on resume.
        isAutoShoot = PlayerPrefs.GetInt(MyPlayerPrefs.isAutoShoot, 0);
        // With auto shoot on the fire button stays hidden even when controls are enabled.
        if (isAutoShoot == 1)
            fireButton.SetActive(false);
        else
            fireButton.SetActive(value);
    }
    public void FireButtonPressed(bool condition) {
        // Each forwarder raises its event only when something is subscribed, which avoids invoking
        // a null delegate.
        if (OnFirePressed != null) OnFirePressed(condition);
    }
    public void ToggleButtonPressed() {
        if (OnTogglePressed != null) OnTogglePressed();
    }
    public void ReloadButtonPressed(bool check) {
        if (OnReloadPressed != null) OnReloadPressed(check);
    }
    public void WalkButtonPressed(bool check) {
        if (OnWalkPressed != null) OnWalkPressed(check);
    }
    public void SprintButtonPressed(bool check) {
        if (OnSprintPressed != null) OnSprintPressed(check);
    }
    public void GrenadeButtonPressed() {
        if (OnGrenadePressed != null) OnGrenadePressed();
    }
    /// <summary>
    /// Advances to the next gun and recurses past any gun that has not been bought. With three
    /// sprites and only the M4 bought, pressing at 0 goes to 1, then recurses and ends at 2.
    /// </summary>
    public void SwitchGunsPressed() {
        currentGun++;
        // Wraps to 0 once the index reaches the number of sprites.
        if (currentGun == totalGuns) currentGun = 0;
        if (currentGun == 1 && PlayerPrefs.GetInt(MyPlayerPrefs.shotGunPurchased, 0) != 1)
            SwitchGunsPressed();
        if (currentGun == 2 && PlayerPrefs.GetInt(MyPlayerPrefs.m4Purchased, 0) != 1)
            SwitchGunsPressed();
        // The sprite is refreshed only when a listener exists.
        if (OnSwitchGunsPressed != null) {
            HandleGunSprites();
            OnSwitchGunsPressed(currentGun);
        }
    }
    /// <summary>
    /// Shows the sprite of the next bought gun in the cycle, falling back to sprite 0. At gun 0 the
    /// shotgun takes precedence over the M4; at gun 1 with the M4 bought, sprite 2 is shown.
    /// </summary>
    void HandleGunSprites() {

       
        if (currentGun == 0 && PlayerPrefs.GetInt(MyPlayerPrefs.shotGunPurchased, 0)==1)
        {
            imageToShow = 1;
            switchGunButton.sprite = gunSprites[imageToShow];
        }
        else if (currentGun == 0 && PlayerPrefs.GetInt(MyPlayerPrefs.m4Purchased, 0)==1)
        {
            imageToShow = 2;
            switchGunButton.sprite = gunSprites[imageToShow];
        }
        else if(currentGun==1&& PlayerPrefs.GetInt(MyPlayerPrefs.m4Purchased, 0) == 1)
        {
            imageToShow = 2;
            switchGunButton.sprite = gunSprites[imageToShow];
        }
        else
        {
            imageToShow = 0;
            switchGunButton.sprite = gunSprites[imageToShow];
        }
    }
    public void ShowPauseDialogue() {
        // Time is slowed almost to a stop rather than set to zero, so scaled time still advances,
        // very slowly.
        Time.timeScale = 0.0001f;
        SetControls(false);
        UpdateCoinsText();
        pauseDialogue.SetActive(true);
        ConsoliAds.Instance.LogScreen("Pause Ad Shown");

    }
    public void ShowLevelCompleteDialogue() {
        // The shared guard makes this a no-op after either end state has been reached.
        if (!levelFail && !levelComplete) {
            levelComplete = true;
            SetControls(false);
            // The next level in the current mode unlocks only when the saved count equals this
            // level's index and the level is not the last one. For example, with TotalLevels 10,
            // level 3 and a saved count of 3, the count becomes 4; replaying level 3 with a count
            // of 5 changes nothing.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.EasyModeLevelsUnlocked, 0) == GameConstants.currentLevel % (GameConstants.TotalLevels + 1) && GameConstants.currentLevel % (GameConstants.TotalLevels + 1) != GameConstants.TotalLevels && GameConstants.modeType == 0)
                PlayerPrefs.SetInt(MyPlayerPrefs.EasyModeLevelsUnlocked, GameConstants.currentLevel % (GameConstants.TotalLevels + 1) + 1);
            if (PlayerPrefs.GetInt(MyPlayerPrefs.HellModeLevelsUnlocked, 0) == GameConstants.currentLevel % (GameConstants.TotalLevels + 1) && GameConstants.currentLevel % (GameConstants.TotalLevels + 1) != GameConstants.TotalLevels && GameConstants.modeType == 1)
                PlayerPrefs.SetInt(MyPlayerPrefs.HellModeLevelsUnlocked, GameConstants.currentLevel % (GameConstants.TotalLevels + 1) + 1);

            // Adds a flat 100-coin reward; a missing coins entry counts as 100.
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 100) + 100);
            UpdateCoinsText();
            SoundManager.instance.playerDied = true;
            SoundManager.instance.PlayLevelCompleteSound();
            levelCompleteDialogue.SetActive(true);
            // The logged level number is one-based.
            string mytext = (GameConstants.currentLevel + 1).ToString();

            if (GameConstants.modeType == 0)
                ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + mytext + " of Facile Mode Completed.");
            else
                ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + mytext + " of Hard Mode Completed.");
            // ShowAd waits 3.5 scaled seconds before requesting the ad.
            StartCoroutine(ShowAd(2));
        }
    }
    void ShowLevelFailDialogue() {
        if (!levelComplete && !levelFail) {
            SoundManager.instance.PlayLevelFailSound();
            SoundManager.instance.playerDied = true;
            // If double health is already owned, its offer button is hidden.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 1)
                doubleHealthButton.SetActive(false);
            // Releases the fire input so shooting stops before the controls are hidden.
            FireButtonPressed(false);
            levelFail = true;
            SetControls(false);
            UpdateCoinsText();
            levelFailDialogue.SetActive(true);
            string mytext = (GameConstants.currentLevel + 1).ToString();
            if (GameConstants.modeType == 0)
                ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + mytext + " of Facile Mode Failed.");
            else
                ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + mytext + " of Hard Mode Failed.");
            StartCoroutine(ShowAd(2));
        }
    }
    IEnumerator ShowAd(int id) {
        yield return new WaitForSeconds(3.5f);
        ConsoliGSSUtills.showAd(id);
    }
    /// <summary>
    /// Shows the coin overlay after 1.5 seconds and hides it 0.6 seconds later with a stamp sound,
    /// then refreshes every coin label.
    /// </summary>
    IEnumerator AddWiningCoins() {
        yield return new WaitForSeconds(1.5f);
        coinsToAdd.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        SoundManager.instance.PlayStampSound();
        coinsToAdd.SetActive(false);
        UpdateCoinsText();
    }
    void ShowObjectiveDialogue() {
        isGamePaused = true;
        UpdateCoinsText();
        objectiveDialogue.SetActive(true);
    }
    public void SetObjectiveText(string objText) {
        objectiveTextField.text = objText;
    }
    public void UpdateHealthBar(float normalizedHp) {
        // A dead player forces the bar to zero, whatever value was passed in.
        if (GameConstants.playerDied)
            healthBar.fillAmount = 0f;
        else
            healthBar.fillAmount = normalizedHp;
        // A bar at or below 0.01 is snapped to empty and ends the level as a fail.
        if(healthBar.fillAmount <= 0.01f) {
            healthBar.fillAmount = 0f;
            ShowLevelFailDialogue();
        }
    }
    public void UpdateBulletsCount(string bulletsCount) {
        bulletsCountTextField.text = bulletsCount;
    }
    public void UpdateEnemiesCount(int totalEnemiesToKill, int enemiesKilledSoFar) {
        enemiesCountTextField.text = enemiesKilledSoFar.ToString() + "/" + totalEnemiesToKill.ToString();
        // Only an exact match triggers completion, for example 5/5.
        if(totalEnemiesToKill == enemiesKilledSoFar)
            StartCoroutine(LevelCompleteHandler());
    }
    IEnumerator LevelCompleteHandler() {
        // WaitForSeconds runs on scaled time, so at 0.05 the 4-second wait takes about 80 real
        // seconds before normal speed returns.
        Time.timeScale = 0.05f;
        yield return new WaitForSeconds(4);
        Time.timeScale = 1f;
        ShowLevelCompleteDialogue();
    }
    public void SetLevelType(int lt) {
        levelType = lt;
    }
    public void ShowLoading() {
        SoundManager.instance.SetGp(false);
        dummyLoading.SetActive (true);
    }
    /// <summary>
    /// Refreshing the count also disables the health pack button; it becomes usable again only
    /// through ShowHealthPackButton(true).
    /// </summary>
    void UpdateHealthPackText(){
        ShowHealthPackButton (false);
        healthPacksField.text = healthPacksLeft.ToString ();
    }
    public void HealthPackUsed(){
        // The new count is saved right away, so it carries over to later levels.
        healthPacksLeft--;
        PlayerPrefs.SetInt (MyPlayerPrefs.healthPacks, healthPacksLeft);
        UpdateHealthPackText ();
        if (OnHealthPackPressed != null)
            OnHealthPackPressed ();
    }
    public void ShowHealthPackButton(bool check){
        healthPackButton.interactable = check;
    }

    public void UpdateCoinsText(){
        for (int i = 0; i < coinsText.Length; i++)
            coinsText [i].text = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 100).ToString ();
    }
    
    /// <summary>
    /// Gives the same flat 100 coins as the level-complete reward.
    /// </summary>
    public void doubleCoins(){
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 100) + 100);
        UpdateCoinsText();
     }
}
