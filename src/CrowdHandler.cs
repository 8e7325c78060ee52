using UnityEngine;

/// <summary>
/// The crowd in front of the stage, three rows deep. A gap is a piece of the gap's width at the end of each
/// row, named "Gap <id> <row>".
/// </summary>
public class CrowdHandler {

	public const int Rows = 3;

	private ScrollController scroll;
	private int spawnedGaps;

	public CrowdHandler (ScrollController scroll) {
		this.scroll = scroll;
	}

	public int GetSpawnedGaps () {
		return spawnedGaps;
	}

	public void SpawnGap (int id, float width) {
		for (int row = 0; row < Rows; row++) {
			ScrollItem last = scroll.GetLastItemPosition(ScrollItemType.Crowd, row);
			float x = last.transform != null ? last.transform.position.x + last.width : scroll.GetGameOffset() + ScreenInfo.cameraRight;
			GameObject piece = new GameObject("Gap " + id + " " + row);
			piece.tag = "Obstacle_Crowd";
			piece.transform.position = new Vector3(x, 0f, row);
			scroll.AddScrollItem(ScrollItemType.Crowd, row, new ScrollItem(piece.transform, width));
		}
		spawnedGaps++;
	}
}
