// Replacement for the NGUI kit's buttons, centring and camera: a button keeps its click delegates and its state.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state = State.Normal;
	public bool isEnabled = true;

	public void SetState (State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
	public static bool buttonIsPressed;
	public List<EventDelegate> onClick = new List<EventDelegate> ();
	public string normalSprite;
	public string pressedSprite;

	void OnClick ()
	{
		if (isEnabled)
			EventDelegate.Execute (onClick);
	}
}

/// <summary>Springs its panel so that a child comes to the clip region's centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	public void CenterOn (Transform target)
	{
		UIPanel panel = GetComponent<UIPanel> ();
		Vector3 clipCenter = new Vector3 (panel.baseClipRegion.x + panel.clipOffset.x, panel.baseClipRegion.y + panel.clipOffset.y, 0f);
		Vector3 offset = panel.transform.InverseTransformPoint (target.position) - clipCenter;
		SpringPanel.Begin (panel.gameObject, panel.transform.localPosition - new Vector3 (offset.x, offset.y, 0f), springStrength);
	}
}

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera {
		get {
			UICamera[] all = FindObjectsOfType<UICamera> ();
			return all.Length > 0 ? all [0].camera : null;
		}
	}
}
