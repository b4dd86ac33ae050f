// Replacement for the asset-store CnControls package: the on-screen joystick, holding the values that a
// touch on it gives (the host sets them), and the touchpad camera script, a type only.
using UnityEngine;

namespace CnControls {

	public class SimpleJoystick : MonoBehaviour {
		public bool joystickUp;
		public float horizontalJoyStick_Movement;
		public float verticalJoyStick_Movement;
	}
}

namespace Examples.Scenes.TouchpadCamera {

	public class RotateCamera : MonoBehaviour {
	}
}
