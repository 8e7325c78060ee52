using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level on the world map. Its child "Path<i>" holds, as its children in order, the points of the road from
/// its i-th required level; which roads are open is in the level's save data.
/// </summary>
public class WorldMapLevel : MonoBehaviour {

	[SerializeField] private int code;
	[SerializeField] private bool disabled;

	public int GetCode () {
		return code;
	}

	public bool IsDisabled () {
		return disabled;
	}

	/// <summary>The level's button was clicked (its WorldMapButton's delegate): the bus drives here.</summary>
	public void Clicked () {
		WorldMapController.Instance.DriveTo(this);
	}

	public bool PathUnlocked (int index) {
		LevelSaveData data = GameController.Instance.GetSaveDataContainer().levelSaveData.Find(l => l.levelCode == code);
		return data != null && data.unlockedPaths != null && index < data.unlockedPaths.Length && data.unlockedPaths[index];
	}

	public List<Vector3> GetPath (int index) {
		List<Vector3> points = new List<Vector3>();
		foreach (Transform point in transform.Find("Path" + index))
			points.Add(point.position);
		return points;
	}
}
