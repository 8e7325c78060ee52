/// <summary>
/// The score after a level: it counts the distance, then waits while the menu HUD counts the coins.
/// </summary>
public class Panel_Score : Panel {

	public enum ScoreState { Universal, CountCoins, Finished }

	public ScoreState scoreState;
	public bool isPlaying;

	/// <summary>Called by the menu HUD once its coin count has finished.</summary>
	public void FinishedCountingCoins () {
		scoreState = ScoreState.Finished;
		isPlaying = false;
	}
}
