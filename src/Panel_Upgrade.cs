/// <summary>
/// The upgrade shop; it shows the price of each upgrade's next level.
/// </summary>
public class Panel_Upgrade : Panel {

	public int[] upgradePrices = new int[0];

	/// <summary>Upgrades whose next level costs no more than the value (-1: the player's coins).</summary>
	public int GetAmountOfBuyableUpgrades (int compareValue) {
		if (compareValue == -1)
			compareValue = GameController.Instance.GetPlayerCoins();
		return System.Array.FindAll(upgradePrices, price => price <= compareValue).Length;
	}
}
