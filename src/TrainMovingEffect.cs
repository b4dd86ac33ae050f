/*
 * Starts the default Animation clip on both brick objects once, when the component starts.
 */
using UnityEngine;

public class TrainMovingEffect : MonoBehaviour {

	public GameObject brick1;
	public GameObject brick2;

	// Use this for initialization
	void Start () {
		brick1.GetComponent<Animation>().Play();
		brick2.GetComponent<Animation>().Play();
	}
}
