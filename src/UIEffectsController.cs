using UnityEngine;

/// <summary>
/// Interface effects: the countdown before a paused round goes on. It runs in real time while the game is
/// paused, shows each step on its label, and lets time and the song run again at its end.
/// </summary>
public class UIEffectsController : MonoBehaviour {

	public static UIEffectsController Instance;

	public UILabel countdownLabel;
	private int stepsLeft;
	private float interval;
	private float timer;

	void Awake () {
		Instance = this;
	}

	public void Countdown (int steps, float interval) {
		stepsLeft = steps;
		this.interval = interval;
		timer = interval;
		PanelsController.Instance.CountingDown = true;
		if (countdownLabel != null)
			countdownLabel.text = steps.ToString();
	}

	void Update () {
		if (stepsLeft <= 0)
			return;
		timer -= Time.unscaledDeltaTime;
		if (timer > 0f)
			return;
		timer += interval;
		stepsLeft--;
		if (countdownLabel != null)
			countdownLabel.text = stepsLeft > 0 ? stepsLeft.ToString() : string.Empty;
		if (stepsLeft == 0) {
			PanelsController.Instance.CountingDown = false;
			Time.timeScale = 1f;
			MiniGameController.Instance.ResumePatternMusic();
		}
	}
}
