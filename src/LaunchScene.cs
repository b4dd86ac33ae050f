/*
 * Starts loading the stored scene in the background with activation held back; LoadScene must be
 * called afterwards to switch to it.
 */
using UnityEngine;
using System.Collections;

public class LaunchScene : MonoBehaviour {

	private AsyncOperation async;

	void Start () {
		StartCoroutine(LoadSceneRequest() ); 
	}
	public void LoadScene()
	{
		async.allowSceneActivation = true;
	}
	IEnumerator LoadSceneRequest() {
		async = Application.LoadLevelAsync(MyGameConstants.sceneToLoad); 
		async.allowSceneActivation = false;
		yield return new WaitForSeconds(4);
	}
}
