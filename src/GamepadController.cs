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
