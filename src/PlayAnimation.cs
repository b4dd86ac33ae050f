/*
 * Plays the default clip on the logo's Animation when PlayFurtherAnimation is called.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour {

	public GameObject logo;

	public void PlayFurtherAnimation()
	{
		logo.GetComponent<Animation>().Play();
	}
	
}
