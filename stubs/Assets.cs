// Small replacements of the vehicle-physics asset's parts that the game calls (settings, car
// controller, camera config, tyre grip) and of ToastPlugin, which shows a device's toast: printed here.
using UnityEngine;

public class RCC_Settings {
	public static RCC_Settings Instance = new RCC_Settings ();

	public enum MobileController { TouchScreen, Gyro, SteeringWheel, Joystick }
	public enum ControllerType { Keyboard, Mobile }

	public MobileController mobileController;
	public ControllerType controllerType;
}

public class RCC_CarControllerV3 : MonoBehaviour {
	public float brakeInput;
}

public class RCC_CameraConfig : MonoBehaviour {
	public static RCC_CameraConfig instance;
	public bool isEnter;

	void Awake () {
		instance = this;
	}
}

public class HandleTyreGrip : MonoBehaviour {
	public float downforce;
}

namespace ToastPlugin {

	public static class ToastHelper {
		public static void ShowToast (string message, bool isLong) {
			Debug.Log ("Toast: " + message);
		}
	}
}
