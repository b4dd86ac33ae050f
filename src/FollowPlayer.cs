/*
 * Each frame, moves an AI toward the player, walking within minRunningDistance and running beyond
 * it, until a PlayerPos trigger marks it near.
 */
using UnityEngine;
using System.Collections;

public class FollowPlayer : MonoBehaviour {

	public Transform 				player_;
	public float 					minRunningDistance;
	public bool						nearPlayer;

	// Update is called once per frame
	void Update () {

		if (nearPlayer == false) {
						if (Vector3.Distance (this.transform.position, player_.position) <= minRunningDistance) {
								this.GetComponent<AI> ().speedAmt = this.GetComponent<AI> ().walkSpeed;
						} else {
								this.GetComponent<AI> ().speedAmt = this.GetComponent<AI> ().runSpeed;
						}
			this.GetComponent<AI> ().MoveTowards (player_.position);
				}

		}

	void OnTriggerEnter(Collider col){
		if (col.tag.Equals ("PlayerPos"))
			StartCoroutine (delayed_bool_set (true));
		}

	/// <summary>
	/// Applies the value two seconds later; if an enter and an exit both happen within that window,
	/// the last coroutine to finish wins.
	/// </summary>
	IEnumerator delayed_bool_set(bool val){
		
				yield return new WaitForSeconds (2f);
				nearPlayer = val;
		}

	void OnTriggerExit(Collider col){
		if (col.tag.Equals ("PlayerPos"))
			StartCoroutine (delayed_bool_set (false));
		}

}
