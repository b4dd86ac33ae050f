/*
 * At start, sets a 0.03 near clip plane on level 7 and a 40 far clip plane on levels 12 to 14.
 */
using UnityEngine;

public class FarNearSettings : MonoBehaviour {

	void Start () {
		
		if((MyGameConstants.currentLevel == 7))
			this.GetComponent<Camera>().nearClipPlane = .03f;
		else if((MyGameConstants.currentLevel == 12)||(MyGameConstants.currentLevel == 13 )|| (MyGameConstants.currentLevel == 14)){
			this.GetComponent<Camera>().farClipPlane = 40;
		}
	
	}

}
