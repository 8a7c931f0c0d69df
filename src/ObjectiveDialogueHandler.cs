using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectiveDialogueHandler : MonoBehaviour
{
	private string objectiveText;

	public Text objectiveTextField;

	public delegate void ShowGamePlayControls ();

	public delegate void DoubleReward ();

	public static event ShowGamePlayControls ShowControls;

	public static event DoubleReward OnAddCoins;

	//--------------------------------------------------------------------------------------
	// Called when the script starts
	void Start ()
	{
		SoundManager.instance.PlayDialogueBoxSound ();
	}

	//--------------------------------------------------------------------------------------
	// Sets the text for the dialogue box.
	public void SetObjectiveText (string text)
	{
		objectiveText = text;
		objectiveTextField.text = objectiveText;
	}

	//--------------------------------------------------------------------------------------
	// Called when the ok button is clicked
	public void OkButtonClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		// Restores normal game time before showing the controls.
		Time.timeScale = 1;

		if (ShowControls != null) {
			ShowControls ();
		}

		// Deactivates the dialogue after 0.1 seconds; this wait depends on timeScale being 1
		// again, as set above.
		StartCoroutine (HideDialogue ());
	}

	//--------------------------------------------------------------------------------------
	// Hides current even before the end of its duration
	IEnumerator HideDialogue ()
	{
		yield return new WaitForSeconds (0.1f);
		gameObject.SetActive (false);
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
