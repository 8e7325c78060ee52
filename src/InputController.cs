using UnityEngine;

/// <summary>
/// Watches the input devices each frame. ActiveJoystickID is -1 before any device is seen, 0 with no
/// joystick (touch, mouse or keys) and from 1 the place of the first joystick in Input.GetJoystickNames.
/// </summary>
public class InputController : MonoBehaviour {

	public enum InputType { Touch, Gamepad, Remote }

	private static int activeJoystickID = -1;
	public static int ActiveJoystickID { get { return activeJoystickID; } private set { activeJoystickID = value; } }
	/// <summary>A joystick whose name says it is a remote counts as the remote.</summary>
	public static InputType currentInput;

	private static int pressHandledFrame = -1;
	private static string joystickName;
	/// <summary>The gamepad's directions, in the order of GPSelectableElement.Neighbour.</summary>
	private static readonly KeyCode[] directionKeys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };

	/// <summary>The pointer pressed this frame, or with pointerOnly false also the jump key or the gamepad's
	/// first button. A press is handled once: later asks in the same frame get false.</summary>
	public static bool JumpButtonDown (bool pointerOnly = false) {
		bool down = Input.GetMouseButtonDown(0) || !pointerOnly && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.JoystickButton0));
		if (!down || pressHandledFrame == Time.frameCount)
			return false;
		pressHandledFrame = Time.frameCount;
		return true;
	}

	public static bool JumpButtonUp (bool pointerOnly = false) {
		return Input.GetMouseButtonUp(0) || !pointerOnly && (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.JoystickButton0));
	}

	/// <summary>The gamepad direction pushed this frame, as a GPSelectableElement.Neighbour, or -1.</summary>
	public static int DirectionDown () {
		return System.Array.FindIndex(directionKeys, Input.GetKeyDown);
	}

	/// <summary>The gamepad's click button, its first one, pressed or let go this frame.</summary>
	public static bool ClickButtonDown () {
		return Input.GetKeyDown(KeyCode.JoystickButton0);
	}

	public static bool ClickButtonUp () {
		return Input.GetKeyUp(KeyCode.JoystickButton0);
	}

	void Update () {
		string[] names = Input.GetJoystickNames();
		int id = 0;
		for (int i = 0; i < names.Length && id == 0; i++) {
			if (!string.IsNullOrEmpty(names[i]))
				id = i + 1;
		}
		string padName = id == 0 ? "" : names[id - 1];
		// Another pad in the same slot is a change too.
		if (id != ActiveJoystickID || padName != joystickName) {
			ActiveJoystickID = id;
			joystickName = padName;
			currentInput = id == 0 ? InputType.Touch : padName.ToUpper().Contains("REMOTE") ? InputType.Remote : InputType.Gamepad;
			if (GPIconController.Instance != null)
				GPIconController.Instance.InputModeChanged();
		}
	}
}
