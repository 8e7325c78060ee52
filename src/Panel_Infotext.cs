/// <summary>
/// A panel of information with one button the gamepad selects first.
/// </summary>
public class Panel_Infotext : Panel {

	public GPSelectableElement defaultElement;

	public void GPSelectDefaultElement () {
		PanelsController.Instance.GamepadController.Select(defaultElement);
	}
}
