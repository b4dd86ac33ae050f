using UnityEngine;

public class Enemy_Hostage_Script : MonoBehaviour {
	
	public GameObject 			friend, hostage;
	public Animation			animation;
	// Use this for initialization
	void Start () {

		// Expects the first child to carry an Animation with a "walk" clip.
		this.animation = this.transform.GetChild(0).GetComponent<Animation>();
		this.animation.Play ("walk");
		}
	// Update is called once per frame
	void Update () {

		

	}

}
