/*
 * Keeps the floor object active while colliders are inside this trigger and hides it when one
 * leaves; OnTriggerStay turns it back on while others remain.
 */
using UnityEngine;

public class floorHandler : MonoBehaviour {

	public GameObject floor;

	void Start () {
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		floor.gameObject.SetActive(true);
	}

	void OnTriggerStay(Collider other)
	{
		floor.gameObject.SetActive(true);
	}
	
	
	void OnTriggerExit(Collider other)
	{
		floor.gameObject.SetActive(false);
	}
}
