using UnityEngine;

/// <summary>
/// A piece of the scrolling world: where it starts and how wide it is.
/// </summary>
public class ScrollItem {

	public Transform transform;
	public float width;

	public ScrollItem (Transform transform, float width) {
		this.transform = transform;
		this.width = width;
	}
}
