using UnityEngine;

/// <summary>
/// A guitar string; its animator plays the bend.
/// </summary>
public class MiniGameString : MonoBehaviour {

	public void StartBend () {
		GetComponent<Animator>().SetTrigger("Bend");
	}
}
