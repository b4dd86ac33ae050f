/*
 * Drives the settings panel. It loads the music and sound sliders from the sound manager and shows
 * the saved control scheme. Each choice is written back to both PlayerPrefs and
 * MyGameConstants.isJoystick. The close button leaves the panel in one of three ways, depending on
 * the scene and the mode.
 */
using UnityEngine;
using UnityEngine.UI;


public class Settings : MonoBehaviour 
{
	public GameObject settingsDialogue;
	public Image joystickImage;
	public Image buttonsImage;
	public Slider musicSlider;
	public Slider soundSlider;
	public bool showControlsOnly;
	public soundManagerGamePlay soundManager;
	public uiHandler uiHandlerScript;

	public GameObject tutorialObj;

	void Start ()
	{

		// The sliders are filled only when the panel is not in controls-only mode.
		if(!showControlsOnly)
		{
			musicSlider.value = soundManager.musicValue;
			soundSlider.value = soundManager.soundValue;
		}

		// A missing key reads as 0, so on a first run the buttons are selected rather than the
		// joystick.
		if(PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelected, 0) == 0)
		{
			joystickImage.enabled = false;
			buttonsImage.enabled = true;
			MyGameConstants.isJoystick = false;
		}
		else
		{
			joystickImage.enabled = true;
			buttonsImage.enabled = false;
			MyGameConstants.isJoystick = true;
		}
	}
	
	public void CrossButtonClicked()
	{

		soundManager.playButtonClickedSound();

		// When sceneToLoad is 1, the dialogue plays its exit animation and is hidden 1.5 s later.
		// Controls-only mode does the same, but first marks the controls choice as seen and then
		// activates the tutorial. In any other case the whole object is switched off at once.
		if(MyGameConstants.sceneToLoad == 1)
		{
			soundManager.dialogueBoxSound();
			settingsDialogue.GetComponent<Animation>().Play("settingGoneAnim");
			Invoke("HideSettingDialogue", 1.5f);
		}
		else if(showControlsOnly)
		{
			if(PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelection, 0) == 0)
			{
				PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelection, 1);
			}

			soundManager.dialogueBoxSound();
			settingsDialogue.GetComponent<Animation>().Play("settingGoneAnim");
			Invoke("HideSettingDialogue", 1.5f);
			tutorialObj.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void HideSettingDialogue()
	{
		settingsDialogue.SetActive(false);
	}
	
	public void RateUsClicked()
	{
		soundManager.playButtonClickedSound();
		PlayerPrefs.SetInt("RateUs", 1);
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}
	
	public void MusicSliderValueChanged()
	{
		soundManager.musicValueChanged(musicSlider.value);
	}
	
	public void SoundSliderValueChanged()
	{
		soundManager.soundValueChanged(soundSlider.value);
	}
	
	public void JoystickButtonClicked()
	{
		soundManager.playButtonClickedSound();
		MyGameConstants.isJoystick = true;
		joystickImage.enabled = true;
		buttonsImage.enabled = false;

		PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, 1);
	}
	
	public void ButtonsButtonClicked()
	{
		soundManager.playButtonClickedSound();
		MyGameConstants.isJoystick = false;
		buttonsImage.enabled = true;
		joystickImage.enabled = false;

		PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, 0);
	}
}
