/// <summary>
/// The upgrades of the upgrade shop.
/// </summary>
public static class UpgradeContainer {

	/// <summary>How many upgrades the player can afford now.</summary>
	public static int BuyableCount () {
		Panel_Upgrade upgrade = PanelsController.Instance.Upgrade;
		return upgrade == null ? 0 : upgrade.GetAmountOfBuyableUpgrades(-1);
	}
}
