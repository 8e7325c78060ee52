/// <summary>
/// The hall of fame: counts what the game sends in the save.
/// </summary>
public class HOFController {

	public static HOFController instance = new HOFController();

	public void SendInfo (HOFInfo info) {
		info.Count(GameController.Instance.GetSaveDataContainer().hallOfFameSaveData);
	}
}
