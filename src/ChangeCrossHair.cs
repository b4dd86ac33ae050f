/*
 * Each frame, casts a ray from the screen centre along this camera's forward direction and tells
 * fpsPlayer whether the first deciding collider is an enemy, so the crosshair can change.
 */
using UnityEngine;
using System.Linq;

public class ChangeCrossHair : MonoBehaviour {


	public FPSPlayer		fpsPlayer;
	public bool 			isEnemyDetected;

	public Camera 			myCamera;

	public float 			DetectorLength=20000;


	// Use this for initialization
	void Start () {
		myCamera = this.GetComponent<Camera> ();
	}
	


	void Update () {

		//CHECK ONLY IN CENTER POINT OF SCREEN
		Vector3 screenCentre=new Vector3(Screen.width/2, Screen.height/2,0);
		var rayOrigin=myCamera.ScreenToWorldPoint(screenCentre);
		// RaycastAll returns hits in no set order, so they are sorted nearest first and the loop
		// stops at the closest deciding collider.
		var hits = Physics
					.RaycastAll(rayOrigin, transform.forward, DetectorLength)
					.OrderBy(h=>h.distance)
					.ToArray();


		if (hits.Length == 0) {
			isEnemyDetected=false;
		}

		// If there are hits but none match a checked layer or name, isEnemyDetected keeps last
		// frame's value.
		for(int i=0; i<hits.Length; i++){

			RaycastHit raycasthit=hits[i];

			if(raycasthit.collider)
			{
				if(raycasthit.collider.gameObject.layer==26)
				{
					isEnemyDetected=false;
						break;
				}



			}


			if(raycasthit.collider)
			{
				if(raycasthit.collider.name.Contains("Criminal")){
						if(raycasthit.collider.gameObject.layer==13|| raycasthit.collider.gameObject.layer==27){
							isEnemyDetected=true;
							break;
						}
					}
				
				if(raycasthit.collider.gameObject.layer==10){
						isEnemyDetected=false;
						break;
					}
				
				if(raycasthit.collider.gameObject.layer==19){
									isEnemyDetected=false;
									break;
							}
			}

		}


			
	
		fpsPlayer.ChangeCrossHair (isEnemyDetected);
			
	}
}
