using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the state of the level being played: its number, the player, the kills and how it ended.
/// </summary>
public class GameHandler : MonoBehaviour {

	public GameObject 			playerObject;
	public Text 				timeText;
	public int 					totalLevels;
	/// <summary>
	/// Criminals to kill, one entry per level.
	/// </summary>
	public int[] 				totalCriminals;

	public int 					currentLevel;
	public int 					killCount;
	public bool 				isLevelComplete;
	public bool 				isLevelFailed;

	void Awake () {
		// Taken before any Start, since uiHandler reads both this and MyGameConstants.currentLevel.
		currentLevel = MyGameConstants.currentLevel;
	}

	/// <summary>
	/// Whole seconds as minutes and seconds, so 65 gives "01:05".
	/// </summary>
	public string ToMinuteSeconds(int seconds) {
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
