/*
 * Holds a hostage's animator, health values and animation state flags as public fields.
 */
using UnityEngine;

public class HostageScript : MonoBehaviour {

	public Animator 		animator;
	
	public int 				health;
	public int 				healthReductionRate;
	
	//--- ANIMATIONS
	public bool 			isKneel, isAgony, isHostage;
	public bool 			isKneelDeath, isAgonyDeath, isDeath;


}
