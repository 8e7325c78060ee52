using UnityEngine;

/// <summary>
/// The mini game's interface: its HUD button, coin counter, info text, collected power-ups and the result.
/// </summary>
public class Panel_MiniGame : Panel {

	public GameObject hudButton;
	public GameObject coinCounter;
	public GameObject info;
	public UILabel coinsLabel;
	public GameObject Result;
	public UILabel resultLabel;
	/// <summary>An icon for each power-up, in the order of StateSwitcher.PowerUps.</summary>
	public GameObject[] powerUpIcons = new GameObject[0];

	public void RefreshHUDButton (bool show) {
		hudButton.SetActive(show);
	}

	public void SetCoinCounter (bool show) {
		coinCounter.SetActive(show);
	}

	public void DisableInfo () {
		info.SetActive(false);
	}

	public void Collected (StateSwitcher.PowerUps powerUp) {
		powerUpIcons[(int)powerUp].SetActive(true);
	}

	/// <summary>Shows the result with the shield layers won.</summary>
	public void ShowResult (int layers) {
		Result.SetActive(true);
		resultLabel.text = layers.ToString();
	}
}
