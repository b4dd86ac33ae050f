/*
 * Drives the gameplay screen through GameplayScene and the host's frame loop, and checks what
 * uiHandler shows, plays, saves and loads. Each case sets MyGameConstants and PlayerPrefs before
 * the scene starts, since scripts take them in Awake and Start. Host.Run(t) runs round(t / 0.02)
 * frames, so Run(1.4f) is 70 frames, and a pair of runs such as 1.4 then 0.2 pins an event between
 * two times. A timeScale of 0.00001 is how the screen freezes play, and 1 means running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayScreenTests : SceneTest {

	[Fact]
	public void ObjectiveIsTypedOnceThenOkStartsTheLevel() {
		MyGameConstants.currentLevel = 2;
		GameplayScene scene = Started();
		scene.ui.playCutSceneSound();
		Assert.True(scene.sound.cutScene1Music.isPlaying);
		scene.ui.showObjectiveDialogue();
		scene.ui.objDialogue();
		Assert.False(scene.sound.cutScene1Music.isPlaying);
		// The dialogue must still be hidden at 1.4 s and shown by 1.6 s after objDialogue.
		Host.Run(1.4f);
		Assert.False(scene.ui.ObjectiveDialogue.activeSelf);
		Host.Run(0.2f);
		Assert.True(scene.ui.ObjectiveDialogue.activeSelf);
		Assert.Empty(scene.ShownControls());
		Host.Run(0.95f);
		Assert.Equal("L", scene.ui.objText.text);
		Assert.Equal(1f, Time.timeScale);

		Host.Run(5);
		const string objective = "Let's see if you can make it to the next building.";
		Assert.Equal(objective, scene.ui.objText.text);
		// One typing sound plays per character, spaces and punctuation included, so 50 sounds for
		// this text.
		Assert.Equal(objective.Length, Played(scene, "LetterTyping"));
		Assert.True(scene.ui.okButton.activeSelf);
		Assert.False(scene.ui.skipButton.activeSelf);
		// Once the text is complete, the screen stays frozen until OK is tapped.
		Assert.Equal(0.00001f, Time.timeScale);

		scene.ui.okButtonClicked();
		Assert.False(scene.ui.ObjectiveDialogue.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(scene.ui.startTimer);
		Assert.Contains("Fire", scene.ShownControls());
	}

	[Fact]
	public void AfterARestartSkipPutsTheWholeObjectiveInAndOkOpensTheControlsChoice() {
		// With shouldSkip set, the objective gets a Skip button within 1.2 s, and OK then opens
		// the controls choice instead of the controls.
		MyGameConstants.shouldSkip = true;
		GameplayScene scene = Started();
		scene.ui.showObjective();
		Host.Run(1.2f);
		Assert.True(scene.ui.skipButton.activeSelf);
		scene.ui.SkipButtonClicked();
		Host.Run(1);
		Assert.Equal("Get to the roof and clear the area.", scene.ui.objText.text);
		Assert.True(scene.ui.okButton.activeSelf);
		Assert.False(scene.ui.skipButton.activeSelf);

		scene.ui.okButtonClicked();
		Assert.True(scene.ui.controlsSelection.activeSelf);
		Assert.Empty(scene.ShownControls());
	}

	[Fact]
	public void ControlsShownDependOnPurchasesAndMode() {
		PlayerPrefs.SetInt(MyPlayerPrefs.noReload, 1);
		GameplayScene scene = Started();
		scene.ui.showControls();
		// With noReload owned and joystick mode off, Joystick, Reload and Switch Weapon stay
		// hidden.
		Assert.Equal(new[] { "Fire", "Zoom", "Control 4", "Control 5", "Control 6", "Control 8", "Walk", "Run", "Health Pack" }, scene.ShownControls());
		MyGameConstants.isJoystick = true;
		scene.ui.showControls();
		// Joystick mode shows the joystick and drops Walk and Run.
		Assert.Equal(new[] { "Joystick", "Fire", "Zoom", "Control 4", "Control 5", "Control 6", "Control 8", "Health Pack" }, scene.ShownControls());

		scene.ui.timerControls();
		Assert.False(scene.ui.controls[4].activeSelf);
		Assert.True(scene.ui.timerImage.activeSelf);
		scene.ui.timerOffControls();
		Assert.True(scene.ui.controls[4].activeSelf);
		Assert.False(scene.ui.timerImage.activeSelf);

		// hideControls also releases a held fire and a pressed joystick.
		scene.input.fireNow();
		scene.input.joystickValue.joystickUp = false;
		scene.ui.hideControls();
		Assert.Empty(scene.ShownControls());
		Assert.False(scene.input.fireHold);
		Assert.True(scene.input.joystickValue.joystickUp);

		Host.Clear();
		// Host.Clear emptied PlayerPrefs, so only gun3 is owned now, and it brings back Reload and
		// Switch Weapon.
		PlayerPrefs.SetInt(MyPlayerPrefs.gun3, 1);
		scene = Started();
		scene.ui.showControls();
		Assert.Contains("Reload", scene.ShownControls());
		Assert.Contains("Switch Weapon", scene.ShownControls());
	}

	[Fact]
	public void PauseFreezesAndResumeCountsDownBeforePlayGoesOn() {
		GameplayScene scene = Started();
		scene.sound.playGp(true);
		scene.ui.showControls();
		scene.ui.showPauseDialogue();
		Assert.False(scene.sound.gpMusic.isPlaying);
		Assert.Empty(scene.ShownControls());
		Assert.True(scene.ui.PauseDialogue.activeSelf);
		// Pausing asks for ad placement 3, which shows up only as a Debug.lines entry.
		Assert.Contains("Ad placement 3: no ad shown", Debug.lines);
		Assert.Equal(0.00001f, Time.timeScale);

		scene.ui.resumeButtonClicked();
		Assert.False(scene.ui.PauseDialogue.activeSelf);
		List<string> texts = new List<string>();
		// The loop is capped at 1000 frames, so a countdown that never ends fails the test instead
		// of hanging.
		for (int frame = 0; frame < 1000 && Time.timeScale != 1; frame++) {
			// Each text is recorded the first time its Text is enabled, so the order of first
			// showing is what gets compared.
			texts.AddRange(scene.ui.resumeText.Where(t => t.GetComponent<Text>().enabled && !texts.Contains(t.name)).Select(t => t.name));
			Host.Step();
		}
		Assert.Equal(new[] { "3", "2", "1" }, texts);
		Assert.False(scene.ui.resumeTextParent.activeSelf);
		Assert.Contains("Fire", scene.ShownControls());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(scene.sound.gpMusic.isPlaying);
	}

	[Fact]
	public void LevelCompleteUnlocksRewardsCountsUpAndFreezes() {
		MyGameConstants.currentLevel = 4;
		PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 4);
		PlayerPrefs.SetInt(MyPlayerPrefs.coins, 1000);
		GameplayScene scene = Started();
		scene.ui.okButtonClicked();
		scene.ui.showLevelCompleteDialogue();
		// Beating level 4 with 4 unlocked raises the unlock to 5 and saves 150 more coins at once,
		// before the count-up.
		Assert.Equal(5, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
		Assert.Equal(1150, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
		Assert.True(scene.ui.levelCompleteDialogue.activeSelf);
		List<string> coins = new List<string> { scene.ui.coinsTextLevelComplete.text };
		// The loop covers 145 frames, or 2.9 s. The shown count rises 20 at a time from 1000, and
		// its last step is cut to 1150.
		for (int frame = 0; frame < 145; frame++) {
			Host.Step();
			if (coins.Last() != scene.ui.coinsTextLevelComplete.text)
				coins.Add(scene.ui.coinsTextLevelComplete.text);
		}
		Assert.Equal(new[] { "1000", "1020", "1040", "1060", "1080", "1100", "1120", "1140", "1150" }, coins);
		Assert.Contains("Screen: Level 5 completed", Debug.lines);
		Assert.Equal(1f, Time.timeScale);
		// The freeze comes between 2.9 and 3.1 s.
		Host.Run(0.2f);
		Assert.Equal(0.00001f, Time.timeScale);

		// A replay unlocks nothing, no coins come above 10000, and a button pressed first keeps play going.
		Host.Clear();
		PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, 6);
		PlayerPrefs.SetInt(MyPlayerPrefs.coins, 10001);
		scene = Started();
		scene.ui.showLevelCompleteDialogue();
		// Restart is tapped before the freeze, so play still runs at 3.2 s.
		scene.ui.restartButtonClicked();
		Host.Run(3.2f);
		Assert.Equal(6, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked));
		Assert.Equal(10001, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EachFailDialogueShowsItsMessageLogsAndFreezes() {
		Action<uiHandler>[] fails = { ui => ui.showLevelFailDialogue(), ui => ui.showLevelFailDialogueTimeUp(), ui => ui.showHostageKilledDialogue() };
		string[] messages = {
			"You lost your health. Want to try again?",
			"You were supposed to rescue hostage in given time",
			"Oh shoot! You killed an innocent man.",
		};
		// Host.Clear resets the scene before each case, but MyGameConstants is static, so the
		// level is set again.
		for (int i = 0; i < fails.Length; i++) {
			Host.Clear();
			MyGameConstants.currentLevel = 8;
			GameplayScene scene = Started();
			fails[i](scene.ui);
			Assert.True(scene.ui.levelFailDialogue.activeSelf);
			Assert.Equal(messages[i], scene.ui.levelFailText.text);
			// Each failure for currentLevel 8 logs level 9 by 2.9 s, then freezes by 3.1 s.
			Host.Run(2.9f);
			Assert.Contains("Screen: Level 9 failed", Debug.lines);
			Assert.Equal(1f, Time.timeScale);
			Host.Run(0.2f);
			Assert.Equal(0.00001f, Time.timeScale);
		}
	}

	[Fact]
	public void RestartHomeAndNextLoadTheirScene() {
		(Action<uiHandler> click, int level, bool skip, int scene, int nextLevel)[] cases = {
			(ui => ui.restartButtonClicked(), 5, true, 2, 5),
			(ui => ui.homeButtonClicked(), 5, false, 1, 5),
			(ui => ui.nextButtonClicked(), 5, false, 1, 6),
			(ui => ui.nextButtonClicked(), 14, false, 2, 14),
		};
		// Restart keeps the level and loads scene 2. Home and next load scene 1, with next moving
		// level 5 to 6, but next on level 14 loads scene 2 and stays at 14.
		foreach (var c in cases) {
			Host.Clear();
			MyGameConstants.currentLevel = c.level;
			// shouldSkip starts opposite to the expected value, so the assert proves the click set
			// it.
			MyGameConstants.shouldSkip = !c.skip;
			GameplayScene scene = Started();
			c.click(scene.ui);
			Host.Step();
			Assert.Equal(c.skip, MyGameConstants.shouldSkip);
			Assert.Equal(c.scene, MyGameConstants.sceneToLoad);
			Assert.Equal(c.nextLevel, MyGameConstants.currentLevel);
			Assert.Equal(c.scene, Application.loading.level);
		}
		Assert.Equal(1, MyGameConstants.takeToWeaponSelection);
	}

	[Fact]
	public void StoreClosesAfterItsAnimationAndHealthPacksHeal() {
		PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, 2);
		GameplayScene scene = Started();
		scene.ui.storeButtonUp();
		Assert.True(scene.ui.storeDialogue.activeSelf);
		scene.ui.crossClicked2();
		// Closing the store only plays its exit animation at first; the object is switched off 1.4
		// to 1.6 s later.
		Assert.Equal(new[] { "storeDialogueGone" }, scene.ui.storeDialogue.GetComponent<Animation>().played);
		Host.Run(1.4f);
		Assert.True(scene.ui.storeDialogue.activeSelf);
		Host.Run(0.2f);
		Assert.False(scene.ui.storeDialogue.activeSelf);

		Assert.Equal("2", scene.ui.healthPacksText.text);
		Button healthPack = scene.ui.controls[11].GetComponent<Button>();
		scene.player.hitPoints = 20;
		// Each pack heals 50, capped at the 100 maximum, so 20 becomes 70 and then 100. The button
		// is disabled at zero packs.
		scene.ui.ConsumeHealthPack();
		Assert.Equal((70f, 1, "1", true), (scene.player.hitPoints, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks), scene.ui.healthPacksText.text, healthPack.interactable));
		scene.ui.ConsumeHealthPack();
		Assert.Equal((100f, 0, "0", false), (scene.player.hitPoints, PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks), scene.ui.healthPacksText.text, healthPack.interactable));
		scene.player.hitPoints = 10;
		int clicks = Played(scene, "ButtonClicked");
		// With no packs left, the tap heals nothing but still plays one click.
		scene.ui.ConsumeHealthPack();
		Assert.Equal(10f, scene.player.hitPoints);
		Assert.Equal(clicks + 1, Played(scene, "ButtonClicked"));
	}

	[Fact]
	public void CriminalCountReadsKillsOfTheLevelsTotal() {
		MyGameConstants.currentLevel = 4;
		// The scene is built without starting it, so killCount is set before the first Step; level
		// 4's entry in totalCriminals is 9.
		GameplayScene scene = new GameplayScene();
		scene.gameHandler.killCount = 2;
		Host.Step();
		Assert.Equal("2/9", scene.ui.criminalCount.text);
	}

	[Fact]
	public void SoundSlidersStartFromTheKeptVolumesAndChangeThem() {
		PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, 0.3f);
		PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, 0.6f);
		GameplayScene scene = Started();
		// Both the sliders and the sources start from the kept volumes, not from the default of 1.
		Assert.Equal((0.3f, 0.6f), (scene.ui.musicSlider.value, scene.ui.soundSlider.value));
		Assert.Equal((0.3f, 0.6f), (scene.sound.gpMusic.volume, scene.sound.fxSource.volume));

		scene.ui.musicSlider.value = 0.8f;
		scene.ui.MusicSliderValueChanged();
		scene.ui.soundSlider.value = 0.1f;
		scene.ui.SoundSliderValueChanged();
		Assert.Equal((0.8f, 0.8f), (scene.sound.gpMusic.volume, scene.sound.cutScene1Music.volume));
		Assert.Equal((0.8f, 0.1f), (PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue), PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue)));
		scene.sound.playButtonClickedSound();
		// The one-shot is recorded with the new effects volume.
		Assert.Equal(0.1f, scene.sound.fxSource.shots.Last().volume);
	}
}
