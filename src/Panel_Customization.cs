using System.Collections.Generic;

/// <summary>
/// The customization shop: one category of items at a time in a grid the gamepad moves through. An item is
/// buyable when the player can afford it and its entry in the save's shoppedItems has status 1, not bought yet
/// (bought items have another status). Swiping turns its pages while it is open.
/// </summary>
public class Panel_Customization : Panel {

	public GameController.ItemType category;
	public int columns = 3;
	public CustomizationItem selectedItem;

	public int GetAmountOfBuyableItemsInCategory (GameController.ItemType type, int compareValue, bool ignorePrice) {
		if (compareValue == -1)
			compareValue = GameController.Instance.GetPlayerCoins();
		int amount = 0;
		foreach (DBItem item in Utilities.GetCustomizationDBItems(GameController.Instance.GetPlayerGender())) {
			if (item.subcategory != (int)type || !GameController.Instance.GetSaveDataContainer().playerSaveData.shoppedItems.Exists(s => s.code == item.code && s.status == 1))
				continue;
			if (ignorePrice || item.GetItemType().price <= compareValue)
				amount++;
		}
		return amount;
	}

	public int GetAmountOfBuyableItems (int compareValue) {
		int amount = 0;
		foreach (GameController.ItemType type in System.Enum.GetValues(typeof(GameController.ItemType)))
			amount += GetAmountOfBuyableItemsInCategory(type, compareValue, false);
		return amount;
	}

	private static bool IsBought (int code) {
		return GameController.Instance.GetSaveDataContainer().playerSaveData.shoppedItems.Exists(s => s.code == code && s.status != 1);
	}

	protected override void SDLPanel_OnOpen () {
		SetSwipe(true);
	}

	protected override void SDLPanel_OnClose () {
		SetSwipe(false);
		base.SDLPanel_OnClose();
	}

	private void SetSwipe (bool active) {
		SwipeDetect swipe = GetComponentInChildren<SwipeDetect>();
		if (swipe != null)
			swipe.PanelActive = active;
	}

	public void Button_Left () {
		TurnPage(-1);
	}

	public void Button_Right () {
		TurnPage(1);
	}

	// Steps through the categories, round from the last to the first.
	private void TurnPage (int step) {
		int count = System.Enum.GetValues(typeof(GameController.ItemType)).Length;
		category = (GameController.ItemType)(((int)category + count + step) % count);
	}

	public void SelectGridItemNeighbour_Up () {
		SelectGridItem(-columns);
	}

	public void SelectGridItemNeighbour_Down () {
		SelectGridItem(columns);
	}

	public void SelectGridItemNeighbour_Left () {
		SelectGridItem(-1);
	}

	public void SelectGridItemNeighbour_Right () {
		SelectGridItem(1);
	}

	// Moves the gamepad selection by the offset among the grid's items, in their order.
	private void SelectGridItem (int offset) {
		List<GPSelectableElement> grid = new List<GPSelectableElement>(GetComponentsInChildren<GPSelectableElement>());
		grid.RemoveAll(e => e.GetComponent<CustomizationItem>() == null);
		int index = grid.IndexOf(PanelsController.Instance.GamepadController.lastSelectedElement) + offset;
		if (index >= 0 && index < grid.Count)
			PanelsController.Instance.GamepadController.Select(grid[index]);
	}

	/// <summary>Selects the item under the gamepad selection; a bought item is put on.</summary>
	public void Button_SelectItem () {
		GPSelectableElement element = PanelsController.Instance.GamepadController.lastSelectedElement;
		selectedItem = element == null ? null : element.GetComponent<CustomizationItem>();
		if (selectedItem == null)
			return;
		if (IsBought(selectedItem.itemCode))
			GameController.Instance.GetSaveDataContainer().playerSaveData.customization[selectedItem.subcategory] = selectedItem.itemCode;
	}
}
