// A plain stand-in for the CnControls on-screen joystick: the host sets the axis (Engine.axis).
using UnityEngine;

namespace CnControls {
	public static class CnInputManager {
		public static float GetAxis (string axisName) => Engine.axis;
	}
}
