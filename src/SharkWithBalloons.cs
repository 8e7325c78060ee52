using UnityEngine;

/// <summary>
/// A shark held up by its "BalloonBundle".
/// </summary>
public class SharkWithBalloons : MonoBehaviour {

	/// <summary>The balloons pop, unless kept, and the shark falls.</summary>
	public void PlopAndFall (bool keepBalloons) {
		Transform balloons = transform.Find("BalloonBundle");
		if (balloons != null && !keepBalloons)
			balloons.gameObject.SetActive(false);
		GetComponentInChildren<SharkScript>().FallDown();
	}
}
