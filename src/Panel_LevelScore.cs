/// <summary>
/// The score of a story level; running while it counts.
/// </summary>
public class Panel_LevelScore : Panel {

	public bool running;

	public bool IsEnabled {
		get { return gameObject.activeInHierarchy; }
	}
}
