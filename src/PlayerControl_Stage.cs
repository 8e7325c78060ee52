/// <summary>
/// The player on the stage before the run.
/// </summary>
public class PlayerControl_Stage : PlayerControl {

	public bool running;

	/// <summary>Starts the run; after the player's death, play starts again in a fresh game room.</summary>
	public void StartRunning () {
		if (playerDead) {
			GameController.Instance.LoadGameRoom();
			return;
		}
		running = true;
		GameController.Instance.StartRun();
	}
}
