/// <summary>
/// The hall of fame; its list does not scroll while blocked.
/// </summary>
public class Panel_HallOfFame : Panel {

	public UIScrollView scrollView;

	public void BlockScrolling (bool block) {
		if (scrollView != null)
			scrollView.enabled = !block;
	}
}
