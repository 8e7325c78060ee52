using UnityEngine;

/// <summary>
/// Switches the player between its control states.
/// </summary>
public class StateSwitcher : MonoBehaviour {

	public enum PowerUps {
		DoubleCoin,
		Magnet
	}
}
