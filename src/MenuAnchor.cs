/*
 * Each frame pins the object to the top-left or top-right camera corner, moved inward by offset,
 * and scales it against a 1024-wide screen.
 */
using UnityEngine;

public class MenuAnchor : MonoBehaviour {
    private enum Anchor {
        Left,
        Right
    }

    [SerializeField]
    private Anchor anchor;

    [SerializeField]
    private Vector2 offset;

    [SerializeField]
    private float scale = 1f;

	void Update () {
        if (anchor == Anchor.Left) {
            transform.position = new Vector3(ScreenInfo.cameraLeft + offset.x, ScreenInfo.cameraTop - offset.y, 0f);
        } else {
            if (anchor == Anchor.Right) {
                transform.position = new Vector3(ScreenInfo.cameraRight - offset.x, ScreenInfo.cameraTop - offset.y, 0f);
            }
        }
        // With scale 1, a 2048-wide screen gives 0.5 and a 512-wide screen gives 2.
        float scaleFactor = (1024f / ScreenInfo.screenWidth) * scale;
        transform.localScale = new Vector3(scaleFactor, scaleFactor, 1f);
	}
}
