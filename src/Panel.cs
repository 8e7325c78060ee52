using UnityEngine;

/// <summary>
/// Base of every panel: what happens when the PanelsController opens or closes it, its opening tweens, its
/// colliders and where the gamepad selection goes when it comes back into the panel.
/// </summary>
public class Panel : MonoBehaviour {

	public UITweener[] PanelOpeningTweens = new UITweener[0];
	public Collider[] colliders = new Collider[0];

	/// <summary>The element the gamepad selects when the selection comes back into this panel.</summary>
	public GPSelectableElement lastChildElement;

	/// <summary>True when the menu HUD sits over this panel: opening the panel sets the HUD's title and buttons below.</summary>
	public bool menuHud;
	public string hudTitle = "";
	public bool hudOptions;
	public bool hudPlay;
	public bool hudBackstage;
	public bool hudBack;

	void Awake () {
		InitFontSwitcher();
	}

	/// <summary>Readies the switcher of the font this panel's labels use, in the first awake of a text-bearing panel.</summary>
	protected void InitFontSwitcher () {
		foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
			if (label.bitmapFont != null) {
				label.bitmapFont.GetComponent<FontSwitcher>().Init();
				return;
			}
	}

	protected virtual void SDLPanel_OnOpen () {
	}

	protected virtual void SDLPanel_OnClose () {
		gameObject.SetActive(false);
	}

	internal void Opened () {
		SDLPanel_OnOpen();
		SetHudLayout();
		SelectLastChildElement();
	}

	/// <summary>Sets the menu HUD's title and buttons from the inspector values when the HUD sits over this panel.</summary>
	internal void SetHudLayout () {
		if (menuHud)
			PanelsController.Instance.MenuHUD.SetMenuHud(true, hudTitle, hudOptions, hudPlay, hudBackstage, hudBack, false, false);
	}

	internal void Closed () {
		SDLPanel_OnClose();
	}

	public virtual void Back () {
		PanelsController.Instance.ClosePanel(this);
	}

	public void PlayTweens (UITweener[] tweens, bool forward) {
		foreach (UITweener tween in tweens) {
			tween.ResetToBeginning();
			tween.Play(forward);
		}
	}

	public void LoadCollider () {
		colliders = GetComponentsInChildren<Collider>(true);
	}

	public virtual void SelectLastChildElement () {
		if (lastChildElement != null)
			PanelsController.Instance.GamepadController.Select(lastChildElement);
	}

	public virtual void GPSelectButtonFromPlayUp () {
		SelectLastChildElement();
	}

	public virtual void GPSelectButtonFromPlayLeft () {
		SelectLastChildElement();
	}

	public virtual void GPSelectButtonFromBackUp () {
		SelectLastChildElement();
	}

	public virtual void GPSelectButtonFromBackRight () {
		SelectLastChildElement();
	}
}
