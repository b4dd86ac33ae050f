/*
 * Static values shared between scripts: scene to load, current level and flags.
 */
using UnityEngine;

public class MyGameConstants : MonoBehaviour {
	
	public static int sceneToLoad = 0;
	public static int currentLevel;
	public static int takeToWeaponSelection;

	public static bool  isJoystick;
	public static bool shouldSkip;



}
