/*
 * Runs the timed hostage rescue on levels 3 and 8: one second after start, the criminal's AI is
 * disabled and the timer UI started. A countdown then fails the level at zero unless CriminalDied
 * stops it first, and HostageDied makes a remaining criminal play its firing animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HostageLevel : MonoBehaviour {

	public GameObject 			hostage;
	public GameObject 			criminal;

	public GameHandler 			gameHandler;
	public uiHandler 			uiHandlerScript;
	public float				currentLevelTime=40;
	
	bool 						isCriminalDied;
	bool once;


	// Use this for initialization
	void Start () {
	
		once=true;
		Invoke ("DisableAI", 1);
	}

	void DisableAI(){
		
		uiHandlerScript.timerControls ();
		criminal.GetComponent<AI>().enabled=false;
		criminal.GetComponent<Animation>().Play ();

	}



	
	// Update is called once per frame
	void Update () {

		if (MyGameConstants.currentLevel == 3 || MyGameConstants.currentLevel==8) {
			if(uiHandlerScript.startTimer==true && isCriminalDied==false){
			
				currentLevelTime -= Time.deltaTime;
			
			// once makes sure the failure is handled a single time, so the fail dialogue is not
			// shown again on later frames.
			if(once == true && gameHandler.isLevelComplete==false && gameHandler.isLevelFailed==false){

				if (currentLevelTime <= 0) {

						once=false;
						gameHandler.isLevelFailed=true;
						uiHandlerScript.hideControls();
						uiHandlerScript.showLevelFailDialogueTimeUp();

				}
				// The int cast drops the fraction, so 3.7 seconds left displays as 3.
				gameHandler.timeText.text=gameHandler.ToMinuteSeconds((int)currentLevelTime);
					}	
				}
			
			}
		
	
		}
	
	public void CriminalDied(){
		hostage.GetComponent<Animator> ().SetBool ("flag", true);
		criminal.GetComponent<Animation>().PlayQueued ("Death_3");
		isCriminalDied = true;
		uiHandlerScript.timerOffControls ();

	}

	public void HostageDied(){

		if (criminal != null) {

						criminal.GetComponent<Animation> ().Stop ();
						criminal.GetComponent<Animation> ().PlayQueued ("Fire");
				}
	
	}


}
