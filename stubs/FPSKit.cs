// Replacement for the FPS kit's FPSPlayer, CameraKick and AI scripts, with the members these scripts use.
using System;
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100;
	public float maximumHitPoints = 100;
	public bool crosshairEnabled = true;
	public bool restarting;
	// What ChangeCrossHair last reported: whether the crosshair rests on an enemy.
	public bool crosshairOnEnemy;

	public void ChangeCrossHair(bool onEnemy) {
		crosshairOnEnemy = onEnemy;
	}

	public void ApplyDamage(float damage) {
		hitPoints = Math.Max(hitPoints - damage, 0);
	}

	public void HealPlayer(float amount) {
		hitPoints = Math.Min(hitPoints + amount, maximumHitPoints);
	}
}

public class CameraKick : MonoBehaviour {
	public GameObject playerObj;
}

public class AI : MonoBehaviour {
	public float speedAmt;
	public float walkSpeed = 1;
	public float runSpeed = 4;

	/// <summary>
	/// Moves one frame's way towards the position at speedAmt.
	/// </summary>
	public void MoveTowards(Vector3 position) {
		transform.position = Vector3.MoveTowards(transform.position, position, speedAmt * Time.deltaTime);
	}
}
