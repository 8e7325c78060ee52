using UnityEngine;

/// <summary>
/// The world map: the continent shown and its levels. It puts the tour bus at the current level and drives
/// it to the level clicked.
/// </summary>
public class WorldMapController : MonoBehaviour {

	public static WorldMapController Instance;

	public WorldMapContinent activeContinent;
	public TourBus tourBus;

	void Awake () {
		Instance = this;
	}

	void Start () {
		tourBus.SeedConnectionList();
		tourBus.SetToLevel(GetLevel(GameController.Instance.CurrentLevel.code));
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

	/// <summary>
	/// Sends the bus to the level along the open roads; there it becomes the level played. A disabled level,
	/// or one that no open road reaches, is left alone.
	/// </summary>
	public void DriveTo (WorldMapLevel level) {
		if (level.IsDisabled() || !tourBus.Reaches(level))
			return;
		tourBus.SetDestination(level, () => {
			GameController.Instance.CurrentLevel = DB.instance.GetCategory((int)Categories.LEVELS).items.Find(i => i.code == level.GetCode());
			GameController.Instance.GetSaveDataContainer().playerSaveData.lastPlayedLevel = level.GetCode();
		});
	}
}
