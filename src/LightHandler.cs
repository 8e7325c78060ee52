using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's spotlights.
/// </summary>
public class LightHandler {

	public List<Transform> spotlights = new List<Transform>();

	private ScrollController scroll;

	public LightHandler (ScrollController scroll) {
		this.scroll = scroll;
	}

	/// <summary>Moves the spotlights to the right edge of the view.</summary>
	public void MoveSpotlightsToFront () {
		foreach (Transform light in spotlights)
			light.position = new Vector3(scroll.GetGameOffset() + ScreenInfo.cameraRight, light.position.y, light.position.z);
	}
}
