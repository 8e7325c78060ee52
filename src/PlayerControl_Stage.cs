using UnityEngine;

/// <summary>
/// The player on the stage before the run.
/// </summary>
public class PlayerControl_Stage : PlayerControl {

	public bool running;

	public void StartRunning () {
		running = true;
		GameController.Instance.StartRun();
	}
}
