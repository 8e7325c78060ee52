using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the panels and the stack of open ones. Opening a panel shows it on top (the panel below stays in the
/// stack, hidden unless the new one is an overlay); closing removes it and opens the panel below again.
/// Also runs the screen fade and the gamepad selection.
/// </summary>
public class PanelsController : MonoBehaviour {

	public static PanelsController Instance;

	public Panel_MenuHUD MenuHUD;
	public Panel_IngameMenu MainMenu;
	public Panel_Hud HudPanel;
	public Panel PausePanel;
	public Panel OptionsInMenu;
	public Panel QuitPanel;
	public Panel InApp;
	public Panel Offers;
	public Panel IntroductionPanel;
	public Panel Analytics;
	public Panel Revive;
	public Panel_Score Score;
	public Panel_GameOver GameOver;
	public Panel_LevelScore LevelScore;
	public Panel HallOfFame;
	public Panel_Customization Customization;
	public Panel_Upgrade Upgrade;
	public Panel_MiniGame MiniGameUI;

	public List<Panel> PanelStack = new List<Panel>();
	public GamepadController GamepadController = new GamepadController();
	public bool CountingDown;

	/// <summary>The black screen of the fade, when the scene has one.</summary>
	public UIWidget FadeWidget;
	private float fadeAlpha;
	private float fadeTarget;
	private float fadeSpeed;

	void Awake () {
		Instance = this;
	}

	/// <summary>Opens the scene's first panels: the main menu with the menu HUD over it, the world map's HUD or the mini game's interface.</summary>
	void Start () {
		if (GameController.Instance.sceneLoaded == GameController.Scenes.WorldMap)
			OpenPanel(MenuHUD);
		else if (GameController.Instance.sceneLoaded == GameController.Scenes.MiniGame)
			OpenPanel(MiniGameUI);
		else {
			OpenPanel(MainMenu);
			OpenPanel(MenuHUD, true);
		}
	}

	void Update () {
		GamepadController.ReadInput();
		if (!IsFading())
			return;
		fadeAlpha = Mathf.MoveTowards(fadeAlpha, fadeTarget, fadeSpeed * Time.unscaledDeltaTime);
		if (FadeWidget != null)
			FadeWidget.alpha = fadeAlpha;
	}

	public Panel getTopPanel () {
		return PanelStack.Count > 0 ? PanelStack[PanelStack.Count - 1] : null;
	}

	/// <param name="overlay">True to keep the panel below showing.</param>
	public void OpenPanel (Panel panel, bool overlay = false) {
		Panel top = getTopPanel();
		if (top == panel)
			return;
		// The menu HUD stays showing under the shop and the options.
		if (top != null && !overlay && !(top == MenuHUD && (panel == InApp || panel == OptionsInMenu)))
			top.Closed();
		AddToStack(panel);
		panel.gameObject.SetActive(true);
		panel.Opened();
	}

	public void ClosePanel (Panel panel) {
		bool wasTop = getTopPanel() == panel;
		PanelStack.Remove(panel);
		panel.Closed();
		Panel top = getTopPanel();
		// The menu HUD sits over the panel below without closing it, so that panel is not opened again.
		if (wasTop && top != null && panel != MenuHUD) {
			top.gameObject.SetActive(true);
			// The menu HUD shows again the layout of the panel it sits over.
			if (top == MenuHUD && PanelStack.Count > 1)
				PanelStack[PanelStack.Count - 2].SetHudLayout();
			top.Opened();
		}
	}

	/// <summary>Goes back from the top panel to the one below it.</summary>
	public void TriggerBack () {
		if (PanelStack.Count > 1)
			ClosePanel(getTopPanel());
	}

	/// <summary>Puts a panel that is already showing on top of the stack.</summary>
	public void AddToStack (Panel panel) {
		PanelStack.Remove(panel);
		PanelStack.Add(panel);
	}

	public bool IsFading () {
		return fadeAlpha != fadeTarget;
	}

	/// <summary>Fades the black screen away, back to the player.</summary>
	public void FadeToPlayer () {
		Fade(0f, 0.5f);
	}

	/// <param name="toBlack">True to fade to black, false to fade back from it.</param>
	public void LoadFadeToBlack (float time, bool toBlack) {
		Fade(toBlack ? 1f : 0f, time);
	}

	private void Fade (float target, float time) {
		fadeTarget = target;
		fadeSpeed = time > 0f ? 1f / time : float.MaxValue;
	}
}
