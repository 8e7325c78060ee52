/// <summary>
/// The upgrades of the upgrade shop.
/// </summary>
public static class UpgradeContainer {

	/// <summary>How many upgrades the player can afford now.</summary>
	public static int BuyableCount () {
		Panel_Upgrade panel = PanelsController.Instance.Upgrade;
		return panel == null ? 0 : panel.GetAmountOfBuyableUpgrades(-1);
	}
}
