/// <summary>
/// Whether a tutorial runs; missions do not count while one does.
/// </summary>
public class TutorialController {

	public static TutorialController Instance = new TutorialController();

	public bool active;

	public bool IsActive () {
		return active;
	}
}
