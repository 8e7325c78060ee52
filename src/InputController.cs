using UnityEngine;

/// <summary>
/// Watches the input devices each frame. ActiveJoystickID is -1 before any device is seen, 0 with no
/// joystick (touch, mouse or keys) and from 1 the place of the first joystick in Input.GetJoystickNames.
/// </summary>
public class InputController : MonoBehaviour {

	public static int ActiveJoystickID { get; private set; } = -1;

	void Update () {
		string[] names = Input.GetJoystickNames();
		int id = 0;
		for (int i = 0; i < names.Length && id == 0; i++) {
			if (!string.IsNullOrEmpty(names[i]))
				id = i + 1;
		}
		if (id != ActiveJoystickID) {
			ActiveJoystickID = id;
			if (GPIconController.Instance != null)
				GPIconController.Instance.InputModeChanged();
		}
	}
}
