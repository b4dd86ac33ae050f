/*
 * When a Player-tagged collider first enters this trigger, every object in enemies is switched on,
 * just once.
 */
using UnityEngine;
using System.Collections.Generic;


public class ActivateEnemy : MonoBehaviour {



	public List<GameObject> enemies;

	bool once;


	void OnTriggerEnter(Collider other) {

		#region TRIGGER

		// ============ PLAYER ==============

		if(other.tag.Equals("Player") && once==false) {

			once = true;
			
			foreach(GameObject enemy in enemies) {

				enemy.SetActive(true);

			}

		}
		#endregion

	}

}
