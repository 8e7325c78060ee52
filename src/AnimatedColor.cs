using UnityEngine;

/// <summary>
/// Simple script that lets you control the Color value of an object with an animation.
/// </summary>

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class AnimatedColor : MonoBehaviour
{
	UIWidget mWidget;
	
	public Color color = Color.white;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	/// <summary>
	/// Runs after animation each frame; RequireComponent ensures mWidget is found.
	/// </summary>
	void LateUpdate ()
	{
		mWidget.color = color;
	}
}
