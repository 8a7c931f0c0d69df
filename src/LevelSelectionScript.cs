using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// Drives the level-selection screen: shows locks per mode from saved progress and hands off to
/// weapon selection through a static event.
/// </summary>
public class LevelSelectionScript : MonoBehaviour
{
	// Levels Cards
	public Transform[] easyModeLevelCards;
	/// <summary>
	/// Must be at least as long as easyModeLevelCards, because the unlock loop indexes both arrays
	/// with the same counter.
	/// </summary>
	public Transform[] hellModeLevelCards;

	/// <summary>
	/// Holds the chosen level between the video request and the rewarded-video callback that starts
	/// it.
	/// </summary>
	int levelNo;
	/// <summary>
	/// events
	/// </summary>
	public delegate void BackPressed(); 

	public static event BackPressed OnBackPressed; 	

	public delegate void OpenWeaponSelection(); 

	public static event OpenWeaponSelection OnOpenWeaponSelection; 	
	//--------------------------------------------------------------------------------------
	// Called when script is enabled
	void OnEnable ()
	{
		// Registers this screen with the ad manager so a finished rewarded video can call
		// startWatchVideoLevel on it.
		ConsoliAds.Instance.levelSelectionScript = this;
		unlockLevels (); 
		// Clears the flag so a level opened normally is never treated as a video-unlocked one.
		GameConstants.isWatchVideoLevel = false;
	}
	//--------------------------------------------------------------------------------------
	// Called at the start of the script
	void Start ()
	{
		SoundManager.instance.SetSelectionScreenMusic (true);
	}

	//--------------------------------------------------------------------------------------
	// Lock and Unlock Levels according to the number of cleared levels
	void unlockLevels ()
	{
		for (int i=0; i < easyModeLevelCards.Length; i++) {
			// The stored value is the highest unlocked index, inclusive; with nothing saved it is
			// 0, so level 0 is always open. A stored value of 3 opens cards 0 to 3.
			if (i <= PlayerPrefs.GetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 0)) {
				// Child 0 of each card is expected to be the lock and child 1 the watch-video
				// button; reordering the card hierarchy breaks this.
				easyModeLevelCards [i].GetChild (0).gameObject.SetActive (false); // Enable and Disable Locks
				easyModeLevelCards [i].GetChild (1).gameObject.SetActive (false); // Enable and Disable Watch Video To Play Button
			} else {
				easyModeLevelCards [i].GetChild (0).gameObject.SetActive (true); // Enable and Disable Locks
				easyModeLevelCards [i].GetChild (1).gameObject.SetActive (true); // Enable and Disable Watch Video To Play Button
			}
			if (i <= PlayerPrefs.GetInt (MyPlayerPrefs.HellModeLevelsUnlocked, 0)) {
				hellModeLevelCards [i].GetChild (0).gameObject.SetActive (false); // Enable and Disable Locks
				hellModeLevelCards [i].GetChild (1).gameObject.SetActive (false); // Enable and Disable Watch Video To Play Button
			} else {
				hellModeLevelCards [i].GetChild (0).gameObject.SetActive (true); // Enable and Disable Locks
				hellModeLevelCards [i].GetChild (1).gameObject.SetActive (true); // Enable and Disable Watch Video To Play Button
			}			
		}
	} 

	//--------------------------------------------------------------------------------------
	// Called when Back Button is clicked
	public void backButtonPressed ()
	{
		SoundManager.instance.PlayButtonClickSound ();

		if (OnBackPressed != null) {
			OnBackPressed ();
		}
	} 

	//--------------------------------------------------------------------------------------
	// Called when Watch Video To Play button is clicked
	public void watchVideoToPlay (int value)
	{
		SoundManager.instance.PlayButtonClickSound ();
		levelNo = value;

		// Only requests the video; the level starts later through startWatchVideoLevel, which
		// reads the levelNo kept here.
		ConsoliGSSUtills.showRewardedVideo();
	}

	//--------------------------------------------------------------------------------------
	// Called when the Video has finished playing
	public void startWatchVideoLevel ()
	{
		// Marks the level as played through a video, which bypasses the unlock check in
		// LevelCardClicked.
		GameConstants.isWatchVideoLevel = true;
		GameConstants.currentLevel = levelNo;
		ManageNextScreen ();
	}

	//--------------------------------------------------------------------------------------
	// Called when the Level is not unlocked
	public void LockClicked ()
	{
		SoundManager.instance.PlayButtonClickSound ();
	}

	//--------------------------------------------------------------------------------------
	// Called when the level card is clicked
	public void LevelCardClicked (int levelNumber)
	{	
		levelNo = levelNumber;
		SoundManager.instance.PlayButtonClickSound ();  

		// Checks only the progress of the current mode, so a level unlocked in one mode stays
		// locked in the other. A locked card does nothing.
		if ((PlayerPrefs.GetInt (MyPlayerPrefs.EasyModeLevelsUnlocked, 0) >= levelNo && GameConstants.modeType == 0) || (PlayerPrefs.GetInt (MyPlayerPrefs.HellModeLevelsUnlocked, 0) >= levelNo && GameConstants.modeType == 1)) {
			GameConstants.currentLevel = levelNo;
			ManageNextScreen ();
		}
	}

	//--------------------------------------------------------------------------------------
	private void ManageNextScreen ()
	{
		if (OnOpenWeaponSelection != null) {
			OnOpenWeaponSelection ();
		}
	}
}
