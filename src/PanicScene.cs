/*
 * Runs a scripted opening in which the crosshair and player input are off while the cop car
 * follows its spline and a car bomb goes off. After that the cop gets out of the car and control
 * passes back to the main camera. Each step starts the next one through Invoke by method name, so
 * renaming a method breaks the chain.
 */
using UnityEngine;
using SWS;

public class PanicScene : MonoBehaviour {

	public Transform mainCamTransform;
	public FPSPlayer fpsPlayerHandler;
	public Transform animatedCamera;
	public GameObject friends;
	public GameObject explosionInCar;
	public GameObject fireInCar;
	public GameObject smokeOfFire;
	public GameObject copCar;
	public GameObject cop;
	public string carOpenDoorAnim;
	public string carCloseDoorAnim;
	public string copOutAnim;
	public UIHandler uiHandler;

	void Start () {

		fpsPlayerHandler.crosshairEnabled = false;

		uiHandler.SetControls(false);
		uiHandler.SetTouch(false);

		copCar.GetComponent<splineMove>().StartMove();
		Invoke("BombExplosion", 5.0f);
	}
	
	
	void BombExplosion()
	{
		explosionInCar.SetActive(true);
		Invoke("BombExploded", 0.1f);
	}

	void BombExploded()
	{
		fireInCar.SetActive(true);
		smokeOfFire.SetActive(true);
	}
	
	/// <summary>
	/// Public entry point for the second half: the door animation plays, the cop appears 0.15 s
	/// later, and the player is enabled 3 s after that.
	/// </summary>
	public void CarReachedAtSPot()
	{
		copCar.GetComponent<Animation>().Play(carOpenDoorAnim);
		Invoke("ComeOutFromCar", 0.15f);
	}
	
	void ComeOutFromCar()
	{
		cop.GetComponent<Animation>().Play(copOutAnim);
		Invoke("EnablePlayer", 3.0f);
	}
	
	void EnablePlayer()
	{
		mainCamTransform.GetComponent<Camera>().enabled = true;
		animatedCamera.GetComponent<Camera>().enabled = false;
		cop.SetActive(false);
		fpsPlayerHandler.crosshairEnabled = true;

		uiHandler.SetControls(true);
		uiHandler.SetTouch(true);
	}
}
