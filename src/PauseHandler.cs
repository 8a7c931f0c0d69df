using UnityEngine;

/// <summary>
/// Buttons of the pause dialogue; each restores normal time scale before handing off through events.
/// </summary>
public class PauseHandler : MonoBehaviour
{
	public delegate void RestartButtonPressed ();

	public delegate void ShowControls ();

	public delegate void DoubleReward ();

	public static event RestartButtonPressed OnRestartPressed;

	public static event ShowControls ShowGameControls;

	public static event DoubleReward OnAddCoins;

	//--------------------------------------------------------------------------------------
	// Called when Resume Button is clicked
	public void ResumeClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Time.timeScale = 1f;

		if (ShowGameControls != null) {
			ShowGameControls ();
		}
		gameObject.SetActive (false);
	}

	//--------------------------------------------------------------------------------------
	// Called when Restart Button is clicked
	public void RestartClicked ()
	{
		GameConstants.PlayLevel = true;
		SoundManager.instance.PlayButtonClickSound ();
		Time.timeScale = 1f;

		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}

	//--------------------------------------------------------------------------------------
	// Called when Home Button is clicked: without PlayLevel the reload opens the main menu
	public void HomeClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		Time.timeScale = 1f;

		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}

	//--------------------------------------------------------------------------------------
	// Add Coins Clicked
	public void AddCoinsClicked ()
	{
		if (OnAddCoins != null) {
			OnAddCoins ();
		}
	}

	//--------------------------------------------------------------------------------------
}
