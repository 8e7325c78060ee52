using UnityEngine;

/// <summary>
/// Simple script that lets you control the alpha value of an object with an animation.
/// </summary>

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	UIWidget mWidget;
	UIPanel mPanel;

	[Range(0f, 1f)] public float alpha = 1f;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		LateUpdate();
	}

	/// <summary>
	/// Runs after animation each frame, so the animated alpha is pushed to the widget or panel.
	/// </summary>
	void LateUpdate ()
	{
		if (mWidget != null) mWidget.alpha = alpha;
		if (mPanel != null) mPanel.alpha = alpha;
	}
}
