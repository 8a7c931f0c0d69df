/*
 * Turns end-of-level button clicks into shared GameConstants flags and static events for
 * subscribers. The navigation clicks reset Time.timeScale to 1, because the pause screen and the
 * level-complete slow motion leave it lowered.
 */
using UnityEngine;
public class LevelEndHandler : MonoBehaviour {
    public delegate void NextButtonPressed();
    public delegate void RestartButtonPressed();
    public delegate void DoubleReward();

    public static event NextButtonPressed OnNextPressed;
    public static event RestartButtonPressed OnRestartPressed;
    public static event DoubleReward OnAddCoins;
    public void NextClicked() {
        GameConstants.nextClicked = true;
        SoundManager.instance.PlayButtonClickSound();
        Time.timeScale = 1f;
        // The level index never advances past TotalLevels.
        if(GameConstants.currentLevel != GameConstants.TotalLevels)
            GameConstants.currentLevel++;
        // A watch-video level is cleared here; the click sets takeToMm and clears PlayLevel
        // instead.
        if(GameConstants.isWatchVideoLevel) {
            GameConstants.isWatchVideoLevel = false;
            GameConstants.takeToMm = true;
            GameConstants.PlayLevel = false;
        }
        if (OnNextPressed != null) OnNextPressed();
    }
    public void HomeClicked() {
        Time.timeScale = 1f;
        SoundManager.instance.PlayButtonClickSound();
        // Home and Restart raise the same event and differ only in whether PlayLevel is set.
        if (OnRestartPressed != null) OnRestartPressed();
    }
    public void RestartClicked() {
        GameConstants.PlayLevel = true;
        Time.timeScale = 1f;
        SoundManager.instance.PlayButtonClickSound();
        if (OnRestartPressed != null) OnRestartPressed();
    }
    public void AddCoinsClicked() {
        if(OnAddCoins != null)  OnAddCoins();
    }
}
