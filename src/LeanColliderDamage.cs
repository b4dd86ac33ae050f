/*
 * Passes damage received on this object to the player's FPSPlayer, which is found through
 * playerObj on the main camera's CameraKick.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour {

    private FPSPlayer FPSPlayerComponent;

    // Use this for initialization
    private void Start () {
        FPSPlayerComponent = Camera.main.GetComponent<CameraKick>().playerObj.GetComponent<FPSPlayer>();
    }

    public void ApplyDamage(float damage)
    {
        FPSPlayerComponent.ApplyDamage(damage);
    }
}
