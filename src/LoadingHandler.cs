/*
 * Shows a random hint when the loading screen starts, then after three seconds swaps in another
 * random pick, which may repeat the first. It then blinks a second loading image on and off every
 * three seconds, three times. Waits total eighteen seconds, and the image ends hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingHandler : MonoBehaviour
{
	public GameObject loadingImage2;

	public Text hintText;

	string[] hints = {
		"Hint: Switch b/w auto and manual shooting for better experience.",
		"Hint: Use the clickable map to observe the enemy's movement.",
		"Hint: Go for the head shot for a rapid kill.",
		"Hint: Use your grenades wisely.",
		"Hint: Build up a strategy before entering in a enemy's area.",
		"Hint: Use Boxes as a shield while reloading."
	};

	void Start ()
	{
		StartCoroutine (LoadIt ());
	}

	IEnumerator LoadIt ()
	{
		// Random.Range with int arguments excludes the upper bound, so any pick stays a valid
		// index into hints.
		hintText.text = hints [Random.Range (0, hints.Length)];
		yield return new WaitForSeconds (3f);
		hintText.text = hints [Random.Range (0, hints.Length)];
		loadingImage2.SetActive (true);
		yield return new WaitForSeconds (3f);
		loadingImage2.SetActive (false);
		yield return new WaitForSeconds (3f);
		loadingImage2.SetActive (true);
		yield return new WaitForSeconds (3f);
		loadingImage2.SetActive (false);
		yield return new WaitForSeconds (3f);
		loadingImage2.SetActive (true);
		yield return new WaitForSeconds (3f);
		loadingImage2.SetActive (false);
	}
}
