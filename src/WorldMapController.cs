using UnityEngine;

/// <summary>
/// The world map: the continent shown and its levels.
/// </summary>
public class WorldMapController : MonoBehaviour {

	public static WorldMapController Instance;

	public WorldMapContinent activeContinent;

	void Awake () {
		Instance = this;
	}

	public WorldMapContinent GetActiveContinent () {
		return activeContinent;
	}

	/// <summary>The map's level of the code, or null.</summary>
	public WorldMapLevel GetLevel (int code) {
		foreach (WorldMapLevel level in FindObjectsOfType<WorldMapLevel>())
			if (level.GetCode() == code)
				return level;
		return null;
	}
}
