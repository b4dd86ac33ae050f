/*
 * Drives the gameplay HUD and dialogs. Start reads saved settings, gun flags and health packs, and
 * the other methods show or hide the control buttons and open the objective, pause, fail, complete
 * and store dialogs. Play is paused by setting Time.timeScale to 0.00001 and resumed by setting it
 * back to 1. End screens freeze play three seconds after opening through the timeScale coroutine,
 * and any button handler that sets buttonPressed cancels that freeze. Objective text is typed by
 * the LetterTyping component on objText and indexed by the current level. Scene changes set
 * MyGameConstants fields and then activate the loading object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class uiHandler : MonoBehaviour {

    public GameObject ObjectiveDialogue;
    public GameObject PauseDialogue;
    public GameObject SettingsDialog;
    public GameObject levelFailDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject controlsSelection;
    public GameObject[] controls;
    public GameHandler gameHandlerScript;
    public GameObject resumeTextParent;
    public GameObject[] resumeText;

    public Text levelFailText;
    public GameObject loading;
    public Text criminalCount;
    public bool objectiveDialogueShown;
    public GameObject timerImage;

    /// <summary>
    /// Indexed by gameHandlerScript.currentLevel; the fifteen entries cover indexes 0 to 14, so a
    /// higher level index throws when the objective is shown or skipped.
    /// </summary>
    string[] objectiveTexts = new string[] {
        "Get to the roof and clear the area.",
        "Make sure the towers are clear. Get rid of any resistance.",
        "Let's see if you can make it to the next building.",
        "There seems to be a hostage situation. Take control and rescue.",
        "The staircase is buzzing with gangsters. Make a way for yourself.",
        "Rescue more hostages from the basement.",
        "Get to the subway. Overcome your hurdles.",
        "Clear the subway lobby.",
        "The life of this hostage depends on you. You have 10 seconds.",
        "Find an alternate way to enter the Subway terminal. The main entrance is blocked.",
        "Sewers seems to have men. Eliminate everyone there.",
        "Take control of the terminal station.",
        "Take over the train compartment. You've got company.",
        "There's resistance in the train. Neutralize the situation.",
        "There seems to be a menace. Clear all the compartments. Find the health packs if you need health.",
    };

    public Text objText;
    public bool buttonPressed;

    public GameObject okButton;
    public GameObject skipButton;

    public Text coinsTextLevelComplete;

    public soundManagerGamePlay soundHandler;

    public bool noReload;
    public GameObject storeDialogue;

    public bool startTimer;

    public Slider musicSlider;
    public Slider soundSlider;

    public Text healthPacksText;
    public FPSPlayer fpsPlayerHandler;
    /// <summary>
    /// Cached in Start so showControls and ConsumeHealthPack need not read PlayerPrefs again.
    /// </summary>
    bool shouldEnableSwitchWeaponButton;
    int noOfHealthPacks;

    // Use this for initialization
    void Start () {
        // Start sets full speed so the level runs no matter how a previous dialog left the time
        // scale.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt(MyPlayerPrefs.noReload, 0) == 1) {
            noReload = true;
        }

        musicSlider.value = soundHandler.musicValue;
        soundSlider.value = soundHandler.soundValue;

        // Owning any one of the three extra guns is enough; otherwise showControls keeps
        // controls[7] hidden.
        if((PlayerPrefs.GetInt(MyPlayerPrefs.gun2, 0) == 1) || (PlayerPrefs.GetInt(MyPlayerPrefs.gun3, 0) == 1) || (PlayerPrefs.GetInt(MyPlayerPrefs.gun4, 0) == 1)) {
            shouldEnableSwitchWeaponButton = true;
        }

        noOfHealthPacks = PlayerPrefs.GetInt(MyPlayerPrefs.healthPacks, 0);
        healthPacksText.text = noOfHealthPacks.ToString();

        UpdateCriminalCount();
    }

    public void MusicSliderValueChanged() {
        soundHandler.musicValueChanged(musicSlider.value);
    }

    public void SoundSliderValueChanged() {
        soundHandler.soundValueChanged(soundSlider.value);
    }

    public void stopThePlayer() {
        controls[0].GetComponent<CnControls.SimpleJoystick>().joystickUp = true;
    }

    public void playCutSceneSound() {
        soundHandler.playCutScene1(true);
    }

    public void showControls() {
        // Every control is enabled first and specific ones are then turned off, so the checks
        // below must come after this loop.
        for (int i = 0; i < controls.Length; i++) {
            controls[i].SetActive(true);
        }

        if (noReload) {
            controls[2].SetActive(false);
        }

        if (!shouldEnableSwitchWeaponButton) {
            controls[7].SetActive(false);
        }

        // Joystick mode hides controls[9] and controls[10]; otherwise controls[0], the element
        // holding the SimpleJoystick, is hidden.
        if (MyGameConstants.isJoystick) {
            controls[9].SetActive(false);
            controls[10].SetActive(false);
        }
        else {
            controls[0].SetActive(false);
        }

        // Keeps controls[4] hidden while the timer is showing, matching timerControls.
        if (timerImage.activeSelf) {
            controls[4].SetActive(false);
        }
    }

    public void hideControls() {
        // Releases the joystick and fire hold before the buttons are deactivated.
        stopThePlayer();
        gameHandlerScript.playerObject.GetComponent<InputControl>().fireHold = false;
        for (int i = 0; i < controls.Length; i++) {
            controls[i].SetActive(false);
        }
    }

    public void SkipButtonClicked() {
        soundHandler.playButtonClickedSound();
        // Stopping the typing coroutine means its end never runs, so this handler enables the OK
        // button itself and the time scale is left unchanged.
        objText.GetComponent<LetterTyping>().SkipPrinting(objectiveTexts[gameHandlerScript.currentLevel]);
        skipButton.SetActive(false);
        okButton.SetActive(true);
    }

    public void showObjectiveDialogue() {
        // Invoke finds the method by name, so renaming showObjective breaks this call without a
        // compile error.
        Invoke("showObjective", 2f);
    }

    public void showObjective() {
        // The flag lets only the first call per scene open the dialog; later calls from
        // objDialogue or showObjectiveDialogue do nothing.
        if (!objectiveDialogueShown) {
            objectiveDialogueShown = true;
            hideControls();
            soundHandler.dialogueBoxSound();
            ObjectiveDialogue.SetActive(true);
            objText.GetComponent<LetterTyping>().StartPrinting(objectiveTexts[gameHandlerScript.currentLevel]);
        }
    }

    /// <summary>
    /// Freezes play three seconds after an end screen opens, unless a button was pressed since it
    /// opened; then it only clears the flag for the next use.
    /// </summary>
    IEnumerator timeScale() {
        buttonPressed = false;
        // WaitForSeconds uses scaled time, so this is three real seconds at time scale 1.
        yield return new WaitForSeconds(3f);
        if (!buttonPressed) {
            Time.timeScale = 0.00001f;
        }
        else {
            buttonPressed = false;
        }
    }

    public void showPauseDialogue() {
        soundHandler.playButtonClickedSound();
        soundHandler.playGp(false);
        hideControls();
        PauseDialogue.SetActive(true);
        ConsoliGSSUtills.showAd(3);

        Time.timeScale = 0.00001f;
    }


    public void showLevelCompleteDialogue() {
        soundHandler.playGp(false);
        soundHandler.playLevelComplete();

        // Unlocks a level only when the highest unlocked one is beaten. With levelsUnlocked at 3,
        // finishing level 3 saves 4, while replaying level 1 leaves it at 3.
        if (gameHandlerScript.currentLevel == PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0)) {
            PlayerPrefs.SetInt(MyPlayerPrefs.levelsUnlocked, PlayerPrefs.GetInt(MyPlayerPrefs.levelsUnlocked, 0) + 1);
        }

        // A saved total of 10000 still gets 150 and becomes 10150, after which no more coins are
        // added.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) <= 10000) {
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 150);
        }

        hideControls();
        levelCompleteDialogue.SetActive(true);
        StartCoroutine(DisplayIncrementingCoins());
        Invoke("DisplayADAndLogEventLevelComplete", 1.5f);
        // Started by name so the coroutine can be referred to as a string; renaming timeScale
        // breaks this line.
        StartCoroutine("timeScale");
    }

    IEnumerator DisplayIncrementingCoins() {
        int exactCoins = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0);
        // With 1000 saved coins, the display starts at 850 and, after one second, climbs 870, 890
        // and so on to 990, then 1000 in eight steps.
        int calculatedCoins = exactCoins - 150;
        coinsTextLevelComplete.text = calculatedCoins.ToString();
        yield return new WaitForSeconds(1f);
        while (calculatedCoins < exactCoins) {
            // Mathf.Min makes the last step land exactly on the saved total instead of
            // overshooting it.
            calculatedCoins = Mathf.Min(calculatedCoins + 20, exactCoins);
            coinsTextLevelComplete.text = calculatedCoins.ToString();
            soundHandler.playCoinsIncrementSoundLevelComplete();
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void DisplayADAndLogEventLevelComplete() {
        // Adds 1 to turn the zero-based level index into the number shown to players.
        ConsoliGSSUtills.logScreen("Level " + (gameHandlerScript.currentLevel + 1) + " completed");
        ConsoliGSSUtills.showAd(2);
    }

    public void showLevelFailDialogueTimeUp() {
        soundHandler.playGp(false);
        soundHandler.playLevelFail();
        hideControls();
        levelFailText.text = "You were supposed to rescue hostage in given time";
        levelFailDialogue.SetActive(true);
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    public void showLevelFailDialogue() {
        soundHandler.playGp(false);
        soundHandler.playLevelFail();
        hideControls();
        levelFailText.text = "You lost your health. Want to try again?";
        levelFailDialogue.SetActive(true);
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    private void DisplayADAndLogEventLevelFail() {
        Debug.Log("DisplayADAndLogEventLevelFail ()");
        ConsoliGSSUtills.logScreen("Level "+(gameHandlerScript.currentLevel + 1) + " failed");
        ConsoliGSSUtills.showAd(2);
    }

    public void showHostageKilledDialogue() {
        hideControls();
        levelFailText.text = "Oh shoot! You killed an innocent man.";
        levelFailDialogue.SetActive(true);
        Invoke("DisplayADAndLogEventLevelFail", 1.5f);
        StartCoroutine("timeScale");
    }

    public void showokButton() {
        okButton.SetActive(true);
    }

    public void okButtonClicked() {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        soundHandler.playGp(true);
        // Setting the flag cancels any pending freeze from the timeScale coroutine.
        buttonPressed = true;
        ObjectiveDialogue.SetActive(false);
        Time.timeScale = 1;
        startTimer = true;

        // On the first level, when no controls choice is saved, the selection dialog opens and
        // showControls is not called here.
        if (MyGameConstants.currentLevel == 0 && PlayerPrefs.GetInt(MyPlayerPrefs.controlsSelection, 0) == 0) {
            soundHandler.dialogueBoxSound();
            controlsSelection.SetActive(true);
        }
        else {
            showControls();
        }
    }

    public void playLevelNineSound() {
        soundHandler.playGrabTheCash();
    }

    public void SettingsButtonClicked() {
        soundHandler.playButtonClickedSound();
        SettingsDialog.SetActive(true);
    }

    public void resumeButtonClicked() {
        soundHandler.playButtonClickedSound();
        buttonPressed = true;

        PauseDialogue.SetActive(false);
        resumeTextParent.SetActive(true);
        StartCoroutine(afterResume());


    }

    IEnumerator afterResume() {
        for (int i = 0; i < resumeText.Length; i++) {
            resumeText[i].GetComponent<Text>().enabled = true;
            // Play is still at time scale 0.00001 here, so this scaled wait lasts about one real
            // second, and each resumeText element shows for roughly a second in turn.
            yield return new WaitForSeconds(0.00001f);
            resumeText[i].GetComponent<Text>().enabled = false;
        }
        resumeTextParent.SetActive(false);
        showControls();
        // Time resumes only after the whole resume sequence has played.
        Time.timeScale = 1;
        soundHandler.playGp(true);
    }

    public void restartButtonClicked() {
        soundHandler.playButtonClickedSound();
        buttonPressed = true;
        Time.timeScale = 1;
        // shouldSkip makes LetterTyping show the skip button when the objective is typed in the
        // reloaded scene.
        MyGameConstants.shouldSkip = true;
        MyGameConstants.sceneToLoad = 2;
        loading.SetActive(true);

    }


    public void homeButtonClicked() {
        soundHandler.playButtonClickedSound();
        buttonPressed = true;
        Time.timeScale = 1;
        ConsoliGSSUtills.showAd(1);
        MyGameConstants.shouldSkip = false;
        MyGameConstants.sceneToLoad = 1;
        loading.SetActive(true);
    }

    public void nextButtonClicked() {
        buttonPressed = true;
        soundHandler.playButtonClickedSound();
        MyGameConstants.shouldSkip = false;
        // After the last level, only scene 2 is requested and currentLevel is left unchanged.
        // Otherwise the next level index is stored, weapon selection is flagged, and scene 1 is
        // requested.
        if (gameHandlerScript.currentLevel == (gameHandlerScript.totalLevels - 1)) {
            MyGameConstants.sceneToLoad = 2;
        }
        else {
            MyGameConstants.currentLevel = gameHandlerScript.currentLevel + 1;
            MyGameConstants.takeToWeaponSelection = 1;
            MyGameConstants.sceneToLoad = 1;
        }

        loading.SetActive(true);
    }

    public void objDialogue() {
        soundHandler.playCutScene1(false);
        Invoke("showObjective", 1.5f);
    }

    void UpdateCriminalCount() {
        // Shows kills over the level's total, such as "3/8"; the total is indexed by
        // MyGameConstants.currentLevel.
        criminalCount.text = gameHandlerScript.killCount.ToString() + "/" + gameHandlerScript.totalCriminals[MyGameConstants.currentLevel].ToString();
    }

    public void timerControls() {
        // The timer image replaces controls[4] while it is shown; timerOffControls swaps them
        // back.
        controls[4].SetActive(false);
        timerImage.SetActive(true);
    }

    public void timerOffControls() {
        controls[4].SetActive(true);
        timerImage.SetActive(false);
    }

    public void storeButtonUp() {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        storeDialogue.SetActive(true);
    }

    public void crossClicked2() {
        soundHandler.playButtonClickedSound();
        soundHandler.dialogueBoxSound();
        storeDialogue.GetComponent<Animation>().Play("storeDialogueGone");
        // The store dialog stays active for 1.5 seconds so the close animation can play before
        // hideStoreDialogue deactivates it.
        Invoke("hideStoreDialogue", 1.5f);
    }

    public void hideStoreDialogue() {
        storeDialogue.SetActive(false);
    }

    public void ConsumeHealthPack() {
        soundHandler.playButtonClickedSound();
        // With no packs left, only the click sound plays.
        if (noOfHealthPacks > 0) {
            fpsPlayerHandler.HealPlayer(50);
            noOfHealthPacks--;
            // The new count is saved immediately, so a used pack stays used even if the level is
            // left.
            PlayerPrefs.SetInt(MyPlayerPrefs.healthPacks, noOfHealthPacks);
            healthPacksText.text = noOfHealthPacks.ToString();
            TurnOffHealthPackButton();
        }
    }

    public void HealthPackButton(bool val) {
        controls[11].GetComponent<Button>().interactable = val;
    }

    void TurnOffHealthPackButton() {
        // The button is disabled only if hitPoints is above 75 after healing; this method never
        // re-enables it.
        if (fpsPlayerHandler.hitPoints > 75) {
            HealthPackButton(false);
        }
    }
}
