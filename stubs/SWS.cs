// Replacement for the asset-store SWS waypoint mover: once started it moves its object from waypoint to
// waypoint at its speed, and stops at the last one.
using UnityEngine;

namespace SWS {

	public class splineMove : MonoBehaviour {
		public Vector3[] waypoints;
		public float speed = 5;
		int next = -1;

		public void StartMove() {
			next = 0;
		}

		void Update() {
			if (next < 0 || next >= waypoints.Length)
				return;
			transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
			if (Vector3.Distance(transform.position, waypoints[next]) == 0)
				next++;
		}
	}
}
