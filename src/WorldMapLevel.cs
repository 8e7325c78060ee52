using UnityEngine;

/// <summary>
/// A level on the world map.
/// </summary>
public class WorldMapLevel : MonoBehaviour {

	[SerializeField] private bool disabled;

	public bool IsDisabled () {
		return disabled;
	}
}
