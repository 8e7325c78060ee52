using UnityEngine;

/// <summary>
/// The neon where coins are hit; its animator plays the pulse.
/// </summary>
public class MiniGameNeon : MonoBehaviour {

	public void StartPulse () {
		GetComponent<Animator>().SetTrigger("Pulse");
	}
}
