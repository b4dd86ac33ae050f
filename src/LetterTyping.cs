/*
 * Types a string into MyText one character every 0.08 seconds after a one-second delay, playing a
 * sound per letter. When typing ends it shows the OK button and nearly freezes time; SkipPrinting
 * instead stops typing and shows the whole string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class LetterTyping : MonoBehaviour {

    public Text MyText;
    public uiHandler uihandlerScript;
    public soundManagerGamePlay soundHandler;

    Coroutine printingCoroutine;

    public void StartPrinting(string str) {
        printingCoroutine = StartCoroutine(StartTextAnimation(str));
    }

    IEnumerator StartTextAnimation(string str) {
        yield return new WaitForSeconds(1f);
        // When shouldSkip is set, as restartButtonClicked does, the skip button appears before
        // typing starts.
        if (MyGameConstants.shouldSkip) {
            uihandlerScript.skipButton.SetActive(true);
        }
        for (int i = 0; i < str.Length; i++) {
            MyText.text += str[i];
            soundHandler.playLetterTypingSound();
            yield return new WaitForSeconds(0.08f);
        }
        uihandlerScript.okButton.SetActive(true);
        Time.timeScale = 0.00001f;
    }

    public void SkipPrinting(string str) {
        StopCoroutine(printingCoroutine);
        MyText.text = str;
    }
}
