// Replacement for the NGUI kit's scroll view and spring: the view's content bounds are kept inside its panel's
// clip region, and the spring eases the view towards a target.
using UnityEngine;

[RequireComponent (typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	/// <summary>The content's bounds in the view's own space.</summary>
	public Bounds bounds;

	/// <summary>Brings the content back inside the clip region; true when it had to be moved.</summary>
	public bool RestrictWithinBounds (bool instant)
	{
		UIPanel panel = GetComponent<UIPanel> ();
		Vector2 clipCenter = new Vector2 (panel.baseClipRegion.x, panel.baseClipRegion.y) + panel.clipOffset;
		Vector3 offset = new Vector3 (Constrain (bounds.center.x, bounds.size.x, clipCenter.x, panel.baseClipRegion.z),
			Constrain (bounds.center.y, bounds.size.y, clipCenter.y, panel.baseClipRegion.w), 0f);
		if (offset.magnitude < 0.1f)
			return false;
		if (instant) {
			transform.localPosition += offset;
			panel.clipOffset -= (Vector2)offset;
		} else
			SpringPanel.Begin (gameObject, transform.localPosition + offset, 13f);
		return true;
	}

	// How far content of this centre and size moves so that it covers the clip, or starts at its edge when smaller.
	static float Constrain (float center, float size, float clipCenter, float clipSize)
	{
		float min = center - size / 2, max = center + size / 2, clipMin = clipCenter - clipSize / 2, clipMax = clipCenter + clipSize / 2;
		if (size <= clipSize)
			return min < clipMin ? clipMin - min : max > clipMax ? clipMax - max : 0f;
		return min > clipMin ? clipMin - min : max < clipMax ? clipMax - max : 0f;
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update ()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp (before, target, 1f - Mathf.Exp (-strength * Time.unscaledDeltaTime));
		if ((after - target).magnitude < 0.01f) {
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel> ();
		if (panel != null)
			panel.clipOffset -= (Vector2)(after - before);
	}

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel> () ?? go.AddComponent<SpringPanel> ();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
