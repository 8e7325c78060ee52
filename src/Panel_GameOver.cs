/// <summary>
/// The game-over screen: it counts the time, then waits while the menu HUD counts the coins; a tap skips the
/// count.
/// </summary>
public class Panel_GameOver : Panel {

	public enum states { Time, Coins, Skip, Finished }

	public states state;

	/// <summary>How long the time is counted before the coins.</summary>
	public float countTime = 1f;

	protected override void SDLPanel_OnOpen () {
		state = states.Time;
		Invoke("CountCoins", countTime);
	}

	private void CountCoins () {
		state = states.Coins;
		PanelsController.Instance.MenuHUD.UpdateCoinLabel();
	}

	void OnClick () {
		if (state != states.Coins)
			return;
		state = states.Skip;
		PanelsController.Instance.MenuHUD.FinishCounting();
	}

	/// <summary>Called by the menu HUD once its coin count has finished.</summary>
	public void FinishedCounting () {
		state = states.Finished;
	}

	public bool HasFinished () {
		return state == states.Finished;
	}
}
