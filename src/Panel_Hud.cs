/// <summary>
/// The HUD during a run.
/// </summary>
public class Panel_Hud : Panel {

	/// <summary>Pauses the run.</summary>
	public void Button_Options () {
		PanelsController.Instance.OpenPanel(PanelsController.Instance.PausePanel);
	}
}
