/// <summary>
/// The gamepad's selection among the GPSelectableElements: selecting one deselects the last, moving goes to
/// the selected element's neighbour, and clicking or pressing acts on it.
/// </summary>
public class GamepadController {

	public GPSelectableElement lastSelectedElement;

	public void Select (GPSelectableElement element) {
		if (lastSelectedElement != null && lastSelectedElement != element)
			lastSelectedElement.SetSelected(false);
		element.SetSelected(true);
		lastSelectedElement = element;
	}

	/// <summary>Each frame: the pad's directions move the selection; its click button presses it and, let go, clicks it.
	/// A selection no longer showing is left alone.</summary>
	public void ReadInput () {
		if (lastSelectedElement == null || !lastSelectedElement.gameObject.activeInHierarchy)
			return;
		int direction = InputController.DirectionDown();
		if (direction != -1)
			Move((GPSelectableElement.Neighbour)direction);
		if (InputController.ClickButtonDown())
			Press(true);
		else if (InputController.ClickButtonUp())
			Click();
	}

	public void Move (GPSelectableElement.Neighbour direction) {
		if (lastSelectedElement == null)
			return;
		GPSelectableElement next = lastSelectedElement.GetNeighbour(direction);
		if (next != null)
			Select(next);
	}

	public void Click () {
		if (lastSelectedElement != null)
			lastSelectedElement.GPOnClick();
	}

	public void Press (bool isPressed) {
		if (lastSelectedElement != null)
			lastSelectedElement.GPOnPress(isPressed);
	}
}
