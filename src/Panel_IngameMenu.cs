/// <summary>
/// The main menu over the stage.
/// </summary>
public class Panel_IngameMenu : Panel {

	/// <summary>Starts play as the menu HUD's play button does.</summary>
	public void Button_Play () {
		PanelsController.Instance.MenuHUD.Button_Play();
	}

	public void Hide () {
		gameObject.SetActive(false);
	}
}
