using UnityEngine;

/// <summary>
/// The first-play tutorial: its own fire and reload buttons stand in for the game's controls, which
/// stay hidden until Done.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
	public delegate void HideControls (bool show);

	public delegate void FirePressed (bool check);

	public delegate void ReloadPressed (bool check);

	public static event HideControls OnHideControls;

	public static event FirePressed OnFirePressed;

	public static event ReloadPressed OnReloadPressed;

	//--------------------------------------------------------------------------------------
	// Called at the start of the script, after the objective dialogue has shown the controls
	void Start ()
	{
		if (OnHideControls != null) {
			OnHideControls (false);
		}
	}

	//--------------------------------------------------------------------------------------
	// Tutorial's fire button
	public void FireButtonPressed (bool check)
	{
		if (OnFirePressed != null) {
			OnFirePressed (check);
		}
	}

	//--------------------------------------------------------------------------------------
	// Tutorial's reload button
	public void ReloadButtonPressed (bool check)
	{
		if (OnReloadPressed != null) {
			OnReloadPressed (check);
		}
	}

	//--------------------------------------------------------------------------------------
	// Called when Done Button is clicked: the tutorial is not shown again
	public void DoneClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
		PlayerPrefs.SetInt (MyPlayerPrefs.startTutorial, 1);

		if (OnHideControls != null) {
			OnHideControls (true);
		}
		gameObject.SetActive (false);
	}

	//--------------------------------------------------------------------------------------
}
