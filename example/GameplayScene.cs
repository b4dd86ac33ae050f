// Does the part of the gameplay scene, which is not written here: creates its objects with the real classes
// of src/ and wires their fields as the scene's inspector would.
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object is built here, but none of their scripts run yet. Awake and Start come only with
/// the next Host.Step, and only for objects active in the hierarchy, so every field a script reads
/// in Awake must be wired in this constructor.
/// </summary>
public class GameplayScene {

	// Positions that uiHandler.showControls names; the others are plain buttons.
	public static readonly string[] controlNames = {
		"Joystick", "Fire", "Reload", "Zoom", "Control 4", "Control 5",
		"Control 6", "Switch Weapon", "Control 8", "Walk", "Run", "Health Pack",
	};

	public readonly GameHandler gameHandler;
	public readonly soundManagerGamePlay sound;
	public readonly uiHandler ui;
	public readonly Settings controlsSelection;
	public readonly Tutorial tutorial;
	public readonly FPSPlayer player;
	public readonly InputControl input;
	public readonly ChangeCrossHair crossHair;

	public GameplayScene() {
		player = Add<FPSPlayer>("Player", null);
		player.tag = "Player";
		// InputControl shares the player's object. Its fields are wired near the end, once the
		// controls it reads exist.
		input = player.gameObject.AddComponent<InputControl>();

		gameHandler = Add<GameHandler>("GameHandler", null);
		gameHandler.playerObject = player.gameObject;
		gameHandler.timeText = Add<Text>("TimeText", null);
		gameHandler.totalLevels = 15;
		// There is one entry per level, matching totalLevels. The tests expect 9 for level 4, so
		// two kills there show "2/9".
		gameHandler.totalCriminals = new int[] { 6, 8, 7, 1, 9, 5, 8, 6, 1, 7, 9, 8, 6, 7, 10 };

		sound = Add<soundManagerGamePlay>("SoundManager", null);
		// All three sources must be set before the first Host.Step, because the sound manager's
		// Awake sets their volumes.
		sound.gpMusic = Add<AudioSource>("GameplayMusic", sound.transform);
		sound.cutScene1Music = Add<AudioSource>("CutScene1Music", sound.transform);
		sound.fxSource = Add<AudioSource>("Effects", sound.transform);
		// Each clip is named so the one-shots kept in fxSource.shots can be told apart.
		sound.buttonClickedClip = new AudioClip { name = "ButtonClicked" };
		sound.dialogueBoxClip = new AudioClip { name = "DialogueBox" };
		sound.letterTypingClip = new AudioClip { name = "LetterTyping" };
		sound.levelCompleteClip = new AudioClip { name = "LevelComplete" };
		sound.levelFailClip = new AudioClip { name = "LevelFail" };
		sound.coinsIncrementClip = new AudioClip { name = "CoinsIncrement" };
		sound.grabTheCashClip = new AudioClip { name = "GrabTheCash" };

		ui = Add<uiHandler>("Canvas", null);
		Transform canvas = ui.transform;
		ui.gameHandlerScript = gameHandler;
		ui.soundHandler = sound;
		ui.fpsPlayerHandler = player;
		// This makes one Animation on each child of the canvas, in controlNames order.
		// ShownControls reads them back by their activeSelf flag.
		ui.controls = controlNames.Select(name => Add<Animation>(name, canvas).gameObject).ToArray();
		ui.controls[0].AddComponent<SimpleJoystick>();
		ui.controls[7].AddComponent<Image>();
		ui.controls[11].AddComponent<Button>();
		// Hidden objects stay inactive, so Host.Step neither awakens nor updates any script below
		// them until they are shown.
		ui.timerImage = Hidden("TimerImage", canvas);
		ui.criminalCount = Add<Text>("CriminalCount", canvas);
		ui.healthPacksText = Add<Text>("HealthPacks", canvas);
		ui.loading = Add<LaunchScene>("Loading", canvas).gameObject;
		ui.loading.SetActive(false);

		ui.ObjectiveDialogue = Hidden("ObjectiveDialogue", canvas);
		ui.objText = Add<Text>("ObjectiveText", ui.ObjectiveDialogue.transform);
		ui.okButton = Hidden("OK", ui.ObjectiveDialogue.transform);
		ui.skipButton = Hidden("Skip", ui.ObjectiveDialogue.transform);
		// The typing script sits under the hidden objective dialogue, so it gets no Awake or Start
		// until that dialogue is shown.
		LetterTyping typing = ui.objText.gameObject.AddComponent<LetterTyping>();
		typing.MyText = ui.objText;
		typing.uihandlerScript = ui;
		typing.soundHandler = sound;

		ui.PauseDialogue = Hidden("PauseDialogue", canvas);
		ui.resumeTextParent = Hidden("ResumeText", canvas);
		// Three child texts are named for the countdown, in the order the resume test expects them
		// to be enabled.
		ui.resumeText = new[] { "3", "2", "1" }.Select(name => Add<Text>(name, ui.resumeTextParent.transform).gameObject).ToArray();
		ui.SettingsDialog = Hidden("SettingsDialog", canvas);
		ui.musicSlider = Add<Slider>("MusicSlider", ui.SettingsDialog.transform);
		ui.soundSlider = Add<Slider>("SoundSlider", ui.SettingsDialog.transform);
		ui.levelFailDialogue = Hidden("LevelFailDialogue", canvas);
		ui.levelFailText = Add<Text>("LevelFailText", ui.levelFailDialogue.transform);
		ui.levelCompleteDialogue = Hidden("LevelCompleteDialogue", canvas);
		ui.coinsTextLevelComplete = Add<Text>("Coins", ui.levelCompleteDialogue.transform);
		ui.storeDialogue = Add<Animation>("StoreDialogue", canvas).gameObject;
		ui.storeDialogue.SetActive(false);

		controlsSelection = Add<Settings>("ControlsSelection", canvas);
		controlsSelection.gameObject.AddComponent<Animation>();
		// The Settings object is its own dialogue. It is switched off only further down, after the
		// tutorial is wired to it.
		controlsSelection.settingsDialogue = controlsSelection.gameObject;
		controlsSelection.showControlsOnly = true;
		controlsSelection.joystickImage = Add<Image>("JoystickMode", controlsSelection.transform);
		controlsSelection.buttonsImage = Add<Image>("ButtonsMode", controlsSelection.transform);
		controlsSelection.soundManager = sound;
		controlsSelection.uiHandlerScript = ui;
		ui.controlsSelection = controlsSelection.gameObject;

		tutorial = Add<Tutorial>("Tutorial", canvas);
		tutorial.joyStick = ui.controls[0];
		tutorial.fireButton = ui.controls[1];
		tutorial.reloadButton = ui.controls[2];
		tutorial.zoomButton = ui.controls[3];
		tutorial.walkButton = ui.controls[9];
		tutorial.runButton = ui.controls[10];
		tutorial.swipeScreen = Hidden("SwipeScreen", tutorial.transform);
		tutorial.tutorialBar = Hidden("TutorialBar", tutorial.transform);
		tutorial.tutorialText = Add<Text>("TutorialText", tutorial.tutorialBar.transform);
		tutorial.soundManager = sound;
		tutorial.uiHandlerScript = ui;
		controlsSelection.tutorialObj = tutorial.gameObject;
		// Both dialogs are switched off only after all their fields are set, so neither runs
		// before it is opened.
		ui.controlsSelection.SetActive(false);
		tutorial.gameObject.SetActive(false);

		// This must follow the AddComponent calls on controls 0 and 7, or these lookups return
		// null.
		input.changeWeaponButton = ui.controls[7].GetComponent<Image>();
		input.pistolImage = new Sprite { name = "Pistol" };
		input.shotgunImage = new Sprite { name = "Shotgun" };
		input.mp5Image = new Sprite { name = "MP5" };
		input.akImage = new Sprite { name = "AK" };
		input.joystickValue = ui.controls[0].GetComponent<SimpleJoystick>();

		// The tag and the Camera component make this the object that Camera.main finds.
		crossHair = Add<ChangeCrossHair>("Main Camera", null);
		crossHair.tag = "MainCamera";
		crossHair.gameObject.AddComponent<Camera>();
		crossHair.fpsPlayer = player;
	}

	/// <summary>
	/// The names of the on-screen controls shown now, in their order.
	/// </summary>
	public string[] ShownControls() {
		// Each control's own flag is checked, not its parents', and the controlNames order is
		// kept.
		return ui.controls.Where(c => c.activeSelf).Select(c => c.name).ToArray();
	}

	/// <summary>
	/// With a null parent the object is a root.
	/// </summary>
	public static T Add<T>(string name, Transform parent) where T : Component, new() {
		return Child(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// This returns a bare object with no component, already inactive.
	/// </summary>
	static GameObject Hidden(string name, Transform parent) {
		GameObject gameObject = Child(name, parent);
		gameObject.SetActive(false);
		return gameObject;
	}

	/// <summary>
	/// The GameObject constructor registers the object with the host, so it takes part in later
	/// frames even before it is parented.
	/// </summary>
	static GameObject Child(string name, Transform parent) {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent);
		return gameObject;
	}
}
