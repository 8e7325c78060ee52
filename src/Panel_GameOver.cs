/// <summary>
/// The game-over screen: it counts the time, then waits while the menu HUD counts the coins.
/// </summary>
public class Panel_GameOver : Panel {

	public enum states { Time, Coins, Skip, Finished }

	public states state;

	/// <summary>Called by the menu HUD once its coin count has finished.</summary>
	public void FinishedCounting () {
		state = states.Finished;
	}

	public bool HasFinished () {
		return state == states.Finished;
	}
}
