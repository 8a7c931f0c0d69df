/*
 * Holds one AudioSource per sound and exposes itself through the static instance set in Awake,
 * which other scripts use for every sound. The three music setters share SetMusic, while each
 * effect call simply plays its source.
 */
using UnityEngine;

/// <summary>
/// Music and sound effects, one AudioSource a sound; the music sources loop.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public bool playerDied;

	public AudioSource mainMenuMusic;
	public AudioSource selectionScreenMusic;
	public AudioSource gamePlayMusic;
	public AudioSource buttonClickSound;
	public AudioSource dialogueBoxSound;
	public AudioSource levelCompleteSound;
	public AudioSource levelFailSound;
	public AudioSource stampSound;

	//--------------------------------------------------------------------------------------
	// Called when the object is loaded
	void Awake ()
	{
		// The most recently awoken SoundManager becomes the instance.
		instance = this;
	}

	//--------------------------------------------------------------------------------------
	// Music
	public void SetMainMenuMusic (bool play)
	{
		SetMusic (mainMenuMusic, play);
	}

	public void SetSelectionScreenMusic (bool play)
	{
		SetMusic (selectionScreenMusic, play);
	}

	public void SetGp (bool play)
	{
		SetMusic (gamePlayMusic, play);
	}

	void SetMusic (AudioSource music, bool play)
	{
		// Loop is forced on at each call. Asking to play a track that is already playing leaves it
		// running instead of restarting it, and false stops it.
		music.loop = true;
		if (!play) {
			music.Stop ();
		} else if (!music.isPlaying) {
			music.Play ();
		}
	}

	//--------------------------------------------------------------------------------------
	// Sound effects
	public void PlayButtonClickSound ()
	{
		buttonClickSound.Play ();
	}

	public void PlayDialogueBoxSound ()
	{
		dialogueBoxSound.Play ();
	}

	public void PlayLevelCompleteSound ()
	{
		levelCompleteSound.Play ();
	}

	public void PlayLevelFailSound ()
	{
		levelFailSound.Play ();
	}

	public void PlayStampSound ()
	{
		stampSound.Play ();
	}
}
