/*
 * Keeps the music and effects volumes in PlayerPrefs and applies them to three audio sources.
 * Music volume goes to both music sources, and every effect is a one-shot on fxSource. Awake
 * replays the kept volumes through the setters, so all three sources must be assigned before it
 * runs.
 */
using UnityEngine;

/// <summary>
/// Plays the gameplay scene's music and sound effects, and keeps their volumes.
/// </summary>
public class soundManagerGamePlay : MonoBehaviour {

	public AudioSource 			gpMusic;
	public AudioSource 			cutScene1Music;
	public AudioSource 			fxSource;

	public AudioClip 			buttonClickedClip;
	public AudioClip 			dialogueBoxClip;
	public AudioClip 			letterTypingClip;
	public AudioClip 			levelCompleteClip;
	public AudioClip 			levelFailClip;
	public AudioClip 			coinsIncrementClip;
	public AudioClip 			grabTheCashClip;

	public float 				musicValue;
	public float 				soundValue;

	void Awake () {
		// Loaded before any Start, so the sliders of uiHandler and Settings start from the kept values.
		musicValueChanged(PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue, 1));
		soundValueChanged(PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue, 1));
	}

	/// <summary>
	/// Because the value is written back, even the default of 1 is stored after the first Awake.
	/// </summary>
	public void musicValueChanged(float val) {
		musicValue = val;
		gpMusic.volume = val;
		cutScene1Music.volume = val;
		PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, val);
	}

	public void soundValueChanged(float val) {
		soundValue = val;
		fxSource.volume = val;
		PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, val);
	}

	public void playGp(bool val) {
		playMusic(gpMusic, val);
	}

	public void playCutScene1(bool val) {
		playMusic(cutScene1Music, val);
	}

	void playMusic(AudioSource music, bool val) {
		if (val)
			music.Play();
		else
			music.Stop();
	}

	/// <summary>
	/// Every effect plays on fxSource, so it takes the current soundValue; the tests record 0.1
	/// after the slider is set to 0.1.
	/// </summary>
	public void playButtonClickedSound() {
		fxSource.PlayOneShot(buttonClickedClip);
	}

	public void dialogueBoxSound() {
		fxSource.PlayOneShot(dialogueBoxClip);
	}

	public void playLetterTypingSound() {
		fxSource.PlayOneShot(letterTypingClip);
	}

	public void playLevelComplete() {
		fxSource.PlayOneShot(levelCompleteClip);
	}

	public void playLevelFail() {
		fxSource.PlayOneShot(levelFailClip);
	}

	public void playCoinsIncrementSoundLevelComplete() {
		fxSource.PlayOneShot(coinsIncrementClip);
	}

	public void playGrabTheCash() {
		fxSource.PlayOneShot(grabTheCashClip);
	}
}
