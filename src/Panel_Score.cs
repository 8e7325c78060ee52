using System.Collections;
using UnityEngine;

/// <summary>
/// The score after a level: it shows the run's distance in meters on its ScoreCounter, then waits while the
/// menu HUD counts the coins.
/// </summary>
public class Panel_Score : Panel {

	public enum ScoreState { Universal, CountCoins, Finished }

	public ScoreState scoreState;
	public bool isPlaying;

	/// <summary>How long the distance shows before the coins are counted.</summary>
	public float countTime = 1f;

	protected override void SDLPanel_OnOpen () {
		scoreState = ScoreState.Universal;
		isPlaying = true;
		StartCoroutine(Count());
	}

	private IEnumerator Count () {
		// The counter sets up its digits on its first frame.
		yield return null;
		GetComponentInChildren<ScoreCounter>().SendMessage("WriteScore", (int)GameController.Instance.ScrollController.GetMetersF());
		yield return new WaitForSeconds(countTime);
		scoreState = ScoreState.CountCoins;
		PanelsController.Instance.MenuHUD.UpdateCoinLabel();
	}

	/// <summary>Called by the menu HUD once its coin count has finished.</summary>
	public void FinishedCountingCoins () {
		scoreState = ScoreState.Finished;
		isPlaying = false;
	}
}
