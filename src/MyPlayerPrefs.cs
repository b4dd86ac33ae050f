/*
 * Holds the string keys passed to PlayerPrefs, so that every script reading or writing a saved
 * value uses the same spelling.
 */
using UnityEngine;

public class MyPlayerPrefs : MonoBehaviour
{
	public static string levelsUnlocked = "LevelsUnlocked";
	/// <summary>
	/// Stored as an int: 0 selects the on-screen buttons and any other value selects the joystick,
	/// as Settings reads and writes it.
	/// </summary>
	public static string controlsSelected = "ControlsSelected";
	public static string coins = "Coins";
	public static string healthPacks = "HealthPacks";
	public static string gun= "Gun";
	public static string gun1 = "Gun1";
	public static string gun2 = "Gun2";
	public static string gun3 = "Gun3";
	public static string gun4 = "Gun4";
	public static string musicValue = "MusicValue";
	public static string fxValue = "FXValue";
	public static string removeAds = "RemoveAds";
	public static string noReload = "NoReload";
	public static string doubleHealth = "DoubleHealth";
	public static string unlimitedHealth = "UnlimitedHealth";
	public static string controlsSelection = "ControlsSelection";
}
