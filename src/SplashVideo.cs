using UnityEngine;

public class SplashVideo : MonoBehaviour {

	void Start () {
        MyGameConstants.sceneToLoad = 1;
		// Playback pauses Unity until the movie ends or any input cancels it.
		Handheld.PlayFullScreenMovie ("PelderixSplash.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		// Loads build index 1, set just above, once playback returns.
		Application.LoadLevel (MyGameConstants.sceneToLoad);
	}
}
