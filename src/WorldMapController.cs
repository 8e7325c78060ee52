using System.Collections.Generic;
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
		if (level.IsDisabled() || !Reachable(level))
			return;
		tourBus.SetDestination(level, () => {
			GameController.Instance.CurrentLevel = DB.instance.GetCategory((int)Categories.LEVELS).items.Find(i => i.code == level.GetCode());
			GameController.Instance.GetSaveDataContainer().playerSaveData.lastPlayedLevel = level.GetCode();
		});
	}

	/// <summary>True when open roads (those SeedConnectionList joins) lead from the current level to the level.</summary>
	bool Reachable (WorldMapLevel level) {
		List<string> reached = new List<string> { GameController.Instance.CurrentLevel.code.ToString() };
		for (int n = 0; n < reached.Count; n++)
			foreach (DBItem item in DB.instance.GetCategory((int)Categories.LEVELS).getItemsFromSubCategory(activeContinent.ID)) {
				string[] required = item.GetItemType().levelRequirement.Split(',');
				WorldMapLevel end = GetLevel(item.code);
				for (int i = 0; i < required.Length; i++)
					if (end != null && end.PathUnlocked(i) && (required[i] == reached[n] || item.code.ToString() == reached[n]))
						foreach (string code in new[] { required[i], item.code.ToString() })
							if (!reached.Contains(code))
								reached.Add(code);
			}
		return reached.Contains(level.GetCode().ToString());
	}
}
