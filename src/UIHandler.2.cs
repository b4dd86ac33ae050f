/*
 * Toggles the gameplay control group and the touch zone separately, as PanicScene does around its
 * scripted sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour {

	public GameObject touchZone;
	public GameObject gpControls;
	public Slider qualitySlider;

	void Start () {
	}
	
	void Update () {
	}

	public void SetControls(bool val)
	{
		gpControls.SetActive(val);
	}
	
	public void SetTouch(bool val)
	{
		touchZone.SetActive(val);
	}
}
