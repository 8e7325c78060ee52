/// <summary>
/// Shows a completed mission through the game's toast.
/// </summary>
public class MissionNotification {

	public static MissionNotification instance = new MissionNotification();

	public void Show (Mission mission) {
		if (GameNotification.instance != null)
			GameNotification.instance.Show(mission.GetName());
	}
}
