/*
 * Covers the Settings dialog both as the scene's controlsSelection and as a hand-built dialog from
 * SettingsDialog, along with the tutorial it can lead to. Choices are checked in MyGameConstants
 * and in PlayerPrefs, where they outlast one dialog and are read by the next within a test. What
 * the cross button does depends on MyGameConstants.sceneToLoad. The tutorial test steps frame by
 * frame and reads the typed hint text to recover each hint and count the sound played per letter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameplayScene;

public class SettingsTests : SceneTest {

	/// <summary>
	/// The settings dialog of the pause menu or the main menu, with its sliders.
	/// </summary>
	static Settings SettingsDialog(GameplayScene scene) {
		// The dialog is its own settingsDialogue and is stepped once before it is returned, so its
		// first frame has already read the saved controls choice and volumes.
		Settings settings = Add<Settings>("SettingsDialog", null);
		settings.gameObject.AddComponent<Animation>();
		settings.settingsDialogue = settings.gameObject;
		settings.joystickImage = Add<Image>("JoystickMode", settings.transform);
		settings.buttonsImage = Add<Image>("ButtonsMode", settings.transform);
		settings.musicSlider = Add<Slider>("MusicSlider", settings.transform);
		settings.soundSlider = Add<Slider>("SoundSlider", settings.transform);
		settings.soundManager = scene.sound;
		settings.uiHandlerScript = scene.ui;
		settings.tutorialObj = scene.tutorial.gameObject;
		Host.Step();
		return settings;
	}

	[Fact]
	public void ControlsChoiceIsKeptAndFollowed() {
		GameplayScene scene = Started();
		Settings choice = scene.controlsSelection;
		// Opening the choice dialog with isJoystick set shows buttons mode and clears the flag, so
		// the saved choice wins over the current flag.
		MyGameConstants.isJoystick = true;
		choice.gameObject.SetActive(true);
		Host.Step();
		Assert.Equal((false, true, false), (choice.joystickImage.enabled, choice.buttonsImage.enabled, MyGameConstants.isJoystick));

		// Picking joystick saves 1 under controlsSelected, and a dialog opened later turns
		// isJoystick back on from it.
		choice.JoystickButtonClicked();
		Assert.Equal((true, false, true, 1), (choice.joystickImage.enabled, choice.buttonsImage.enabled, MyGameConstants.isJoystick, PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelected)));
		MyGameConstants.isJoystick = false;
		Settings later = SettingsDialog(scene);
		Assert.Equal((true, false, true), (later.joystickImage.enabled, later.buttonsImage.enabled, MyGameConstants.isJoystick));

		// Picking buttons saves 0 and clears the flag.
		later.ButtonsButtonClicked();
		Assert.Equal((false, true, false, 0), (later.joystickImage.enabled, later.buttonsImage.enabled, MyGameConstants.isJoystick, PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelected)));
	}

	[Fact]
	public void ClosingTheDialogDependsOnWhereItWasOpened() {
		GameplayScene scene = Started();
		// With sceneToLoad 1 the cross plays settingGoneAnim and hides the dialog between 1.4 and
		// 1.6 seconds later, leaving the tutorial hidden.
		MyGameConstants.sceneToLoad = 1;
		Settings menu = SettingsDialog(scene);
		menu.CrossButtonClicked();
		Assert.Equal(new[] { "settingGoneAnim" }, menu.GetComponent<Animation>().played);
		Host.Run(1.4f);
		Assert.True(menu.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(menu.gameObject.activeSelf);
		Assert.False(scene.tutorial.gameObject.activeSelf);

		// With sceneToLoad 2 the choice dialog saves 1 under controlsSelection and brings up the
		// tutorial bar on the next frame.
		MyGameConstants.sceneToLoad = 2;
		Settings choice = scene.controlsSelection;
		choice.gameObject.SetActive(true);
		Host.Step();
		choice.CrossButtonClicked();
		Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelection));
		Assert.Equal(new[] { "settingGoneAnim" }, choice.GetComponent<Animation>().played);
		Host.Step();
		Assert.True(scene.tutorial.tutorialBar.activeSelf);
		Host.Run(1.6f);
		Assert.False(choice.gameObject.activeSelf);

		// A hand-built dialog, with sceneToLoad still 2, closes at once and plays no animation.
		Settings inGame = SettingsDialog(scene);
		inGame.CrossButtonClicked();
		Assert.False(inGame.gameObject.activeSelf);
		Assert.Empty(inGame.GetComponent<Animation>().played);
	}

	[Fact]
	public void SlidersChangeTheVolumesOutsideTheControlsOnlyDialog() {
		// Saved volumes fill the sliders on the first frame; moving a slider and calling its
		// handler sets the music or effects volume and saves it.
		PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, 0.3f);
		PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, 0.6f);
		GameplayScene scene = Started();
		Settings settings = SettingsDialog(scene);
		Assert.Equal((0.3f, 0.6f), (settings.musicSlider.value, settings.soundSlider.value));
		settings.musicSlider.value = 0.5f;
		settings.MusicSliderValueChanged();
		settings.soundSlider.value = 0.2f;
		settings.SoundSliderValueChanged();
		Assert.Equal((0.5f, 0.2f), (scene.sound.gpMusic.volume, scene.sound.fxSource.volume));
		Assert.Equal((0.5f, 0.2f), (PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue), PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue)));

		// The choice dialog shares the sliders here, and opening it keeps the slider at 0.9 rather
		// than going back to the saved 0.5.
		Settings choice = scene.controlsSelection;
		choice.musicSlider = settings.musicSlider;
		choice.soundSlider = settings.soundSlider;
		settings.musicSlider.value = 0.9f;
		choice.gameObject.SetActive(true);
		Host.Step();
		Assert.Equal(0.9f, choice.musicSlider.value);
	}

	[Fact]
	public void RateUsOpensTheStorePage() {
		// Rate us saves 1 under RateUs and opens the URL that RateUsURL returns.
		Settings settings = SettingsDialog(Started());
		settings.RateUsClicked();
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Equal(ConsoliAds.Instance.RateUsURL(), Application.openedURL);
	}

	[Fact]
	public void TutorialTypesFiveHintsRevealingEachControl() {
		GameplayScene scene = Started();
		Tutorial tutorial = scene.tutorial;
		// Controls are shown and two buttons scaled to 2 before the tutorial opens; its first
		// frame shows the bar and hides every control.
		scene.ui.showControls();
		tutorial.fireButton.transform.localScale = new Vector3(2, 2, 2);
		tutorial.walkButton.transform.localScale = new Vector3(2, 2, 2);
		tutorial.gameObject.SetActive(true);
		Host.Step();
		Assert.True(tutorial.tutorialBar.activeSelf);
		Assert.Empty(scene.ShownControls());

		// A hint is recorded when the text gets shorter, which marks the next hint starting, and
		// the last one is added after the loop, which ends when the bar closes or after 2500
		// frames.
		List<string> hints = new List<string>();
		string last = "";
		bool walkAndRunShown = false;
		for (int frame = 0; frame < 2500 && tutorial.tutorialBar.activeSelf; frame++) {
			Host.Step();
			if (tutorial.tutorialText.text.Length < last.Length)
				hints.Add(last);
			last = tutorial.tutorialText.text;
			// Walk and run must both be visible on some frame while the move hint shows.
			walkAndRunShown |= last == "Press to Move Around" && tutorial.walkButton.activeSelf && tutorial.runButton.activeSelf;
		}
		hints.Add(last);
		Assert.Equal(new[] { "Press to Move Around", "Tap to Shoot", "Press to Reload Bullets", "Tap to Zoom ", "Swipe for Rotation" }, hints);
		// One LetterTyping sound per typed character, so the count equals the summed hint lengths.
		Assert.Equal(hints.Sum(h => h.Length), Played(scene, "LetterTyping"));
		foreach (GameObject button in new[] { tutorial.runButton, tutorial.walkButton, tutorial.fireButton, tutorial.reloadButton, tutorial.zoomButton })
			Assert.Single(button.GetComponent<Animation>().played);
		Assert.True(walkAndRunShown);
		Assert.False(tutorial.tutorialBar.activeSelf);
		Assert.True(tutorial.swipeScreen.activeSelf);
		// The fire button ends at (1.5, 1.5, 1) and walk at 1 on x, not the 2 set before, so the
		// tutorial sets these scales itself.
		Assert.Equal((1.5f, 1.5f, 1f), (tutorial.fireButton.transform.localScale.x, tutorial.fireButton.transform.localScale.y, tutorial.fireButton.transform.localScale.z));
		Assert.Equal(1f, tutorial.walkButton.transform.localScale.x);
		Assert.True(tutorial.walkButton.activeSelf && tutorial.fireButton.activeSelf);

		Host.Clear();
		// In joystick mode the first hint reads Use Joystick to Move within 3 seconds and the
		// joystick shows.
		MyGameConstants.isJoystick = true;
		scene = Started();
		scene.tutorial.gameObject.SetActive(true);
		Host.Run(3);
		Assert.Equal("Use Joystick to Move", scene.tutorial.tutorialText.text);
		Assert.True(scene.tutorial.joyStick.activeSelf);
	}
}
