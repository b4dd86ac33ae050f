/*
 * Teaches the controls one step at a time. A coroutine types each hint letter by letter, then
 * reveals and animates the matching control. After the fifth step it hides the bar, resets the
 * control scales and shows all controls. The coroutine, GetNextText and TaskCompleted all read
 * index, so both methods must run before index is incremented.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour 
{
	public GameObject walkButton;
	public GameObject runButton;
	public GameObject joyStick;
	public GameObject fireButton;
	public GameObject reloadButton;
	public GameObject zoomButton;
	public GameObject swipeScreen;
	public GameObject tutorialBar;
	public Text tutorialText;
	public soundManagerGamePlay soundManager;
	public uiHandler uiHandlerScript;
	public int index;
	string str;
	string joystickText = "Use Joystick to Move";
	string walkRunText = "Press to Move Around";
	string fireText = "Tap to Shoot";
	string reloadText = "Press to Reload Bullets";
	string zoomText ="Tap to Zoom ";
	string swipeText = "Swipe for Rotation";

	void Start () 
	{
		index = 0;

		swipeScreen.SetActive(false);
		tutorialBar.SetActive(true);
		StartCoroutine(StartTextAnimation());
	}

	IEnumerator StartTextAnimation()
	{
		// Five passes cover index 0 to 4, and each pass costs 1 s, plus 0.08 s per letter, plus 5
		// s; "Tap to Shoot" has 12 letters and takes about 6.96 s.
		for(int j = 0; j < 5 ; j++) 
		{
			uiHandlerScript.hideControls();
			tutorialText.text = string.Empty;
			str = GetNextText();
			yield return new WaitForSeconds(1.0f);

			for (int i = 0; i < str.Length; i++)
			{
				tutorialText.text += str[i];
				soundManager.playLetterTypingSound();	
				yield return new WaitForSeconds(0.08f);
			}

			TaskCompleted();

			index ++;
			yield return new WaitForSeconds(5.0f);
		}

		tutorialBar.SetActive(false);
		ArrangeScales();
		uiHandlerScript.showControls();
	}

	void TaskCompleted()
	{
		// Step 0 follows the saved scheme: either the joystick alone, or the walk and run buttons,
		// with walk's animation starting 0.5 s after run's.
		if(index == 0)
		{
			if(MyGameConstants.isJoystick)
			{
				joyStick.SetActive(true);
			}
			else
			{
				walkButton.SetActive(true);
				runButton.SetActive(true);
				runButton.GetComponent<Animation>().Play();
				StartCoroutine(PlayWalkButtonAnim());
			}
		}
		else if(index == 1)
		{
			fireButton.SetActive(true);
			fireButton.GetComponent<Animation>().Play();
		}
		else if(index == 2)
		{
			reloadButton.SetActive(true);
			reloadButton.GetComponent<Animation>().Play();
		}
		else if(index == 3)
		{
			zoomButton.SetActive(true);
			zoomButton.GetComponent<Animation>().Play();
		}
		else if(index == 4)
		{
			swipeScreen.SetActive(true);
		}
	}

	IEnumerator PlayWalkButtonAnim()
	{
		yield return new WaitForSeconds(0.5f);
		walkButton.GetComponent<Animation>().Play();
	}

	/// <summary>
	/// Sets the final sizes, with fire at 1.5 by 1.5; walk and run are resized only in button mode,
	/// matching the only case in which they are revealed.
	/// </summary>
	void ArrangeScales()
	{
		if(!MyGameConstants.isJoystick)
		{
			walkButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			runButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}

		fireButton.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
		reloadButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		zoomButton.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	/// <summary>
	/// Any index above 4 returns an empty string, so the typing loop adds no letters.
	/// </summary>
	string GetNextText()
	{
		if(index == 0)
		{
			if(MyGameConstants.isJoystick)
			{
				return joystickText;
			}
			else
			{
				return walkRunText;
			}
		}
		else if(index == 1)
		{
			return fireText;
		}
		else if(index == 2)
		{
			return reloadText;
		}
		else if(index == 3)
		{
			return zoomText;
		}
		else if(index == 4)
		{
			return swipeText;
		}

		return string.Empty;
	}
}
