using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolls the world while a run goes on: the camera and the player move right at the scroll speed, which
/// eases toward its target at the lerp speed. Keeps the scroll items, the crowd's rows and the misc items
/// (signs) that go back to their pool once they are behind the view.
/// </summary>
public class ScrollController : MonoBehaviour {

	/// <summary>World units in a meter.</summary>
	public const float MeterToDist = 2.5f;

	private float scrollSpeed;
	private float targetSpeed;
	private float originalSpeed;
	private float lerpSpeed = 1f;
	private float gameOffset;
	private List<ScrollItem>[] crowdRows;
	private List<ScrollItem> miscItems;
	private CrowdHandler crowdHandler;
	private LightHandler lightHandler;

	void Awake () {
		crowdHandler = new CrowdHandler(this);
		lightHandler = new LightHandler(this);
		Clear();
	}

	void OnLevelWasLoaded (int level) {
		Clear();
	}

	private void Clear () {
		gameOffset = 0f;
		crowdRows = new List<ScrollItem>[CrowdHandler.Rows];
		for (int i = 0; i < crowdRows.Length; i++)
			crowdRows[i] = new List<ScrollItem>();
		miscItems = new List<ScrollItem>();
	}

	void Update () {
		if (GameController.Instance.State() != GameController.GameState.Game)
			return;
		scrollSpeed = Mathf.Abs(targetSpeed - scrollSpeed) < 0.01f ? targetSpeed : Mathf.Lerp(scrollSpeed, targetSpeed, lerpSpeed * Time.deltaTime);
		Vector3 step = Vector3.right * scrollSpeed * Time.deltaTime;
		gameOffset += step.x;
		if (Camera.main != null)
			Camera.main.transform.position += step;
		if (GameController.Instance.Player != null)
			GameController.Instance.Player.transform.position += step;
		foreach (ScrollItem item in miscItems.ToArray()) {
			if (item.transform == null || !item.transform.gameObject.activeInHierarchy)
				miscItems.Remove(item);
			else if (item.transform.position.x + item.width < gameOffset + ScreenInfo.cameraLeft - 5f) {
				miscItems.Remove(item);
				AssetLoaderSDL.Instance.RemoveAsset(item.transform.gameObject, true);
			}
		}
	}

	public float GetScrollSpeed () {
		return scrollSpeed;
	}

	/// <param name="lerp">True to ease toward the speed, false to take it at once.</param>
	/// <param name="setOriginal">True to make it the original speed too.</param>
	public void SetScrollSpeed (float speed, bool lerp, bool setOriginal) {
		targetSpeed = speed;
		if (!lerp)
			scrollSpeed = speed;
		if (setOriginal)
			originalSpeed = speed;
	}

	public float GetOriginalScrollSpeed () {
		return originalSpeed;
	}

	public void SetOriginalScrollSpeed (float speed) {
		originalSpeed = speed;
	}

	public void IncrementScrollSpeed (float amount, bool lerp) {
		SetScrollSpeed(targetSpeed + amount, lerp, false);
	}

	public void ResetScrollSpeed (bool lerp) {
		SetScrollSpeed(originalSpeed, lerp, false);
	}

	public void SetLerpSpeed (float speed) {
		lerpSpeed = speed;
	}

	/// <summary>How far the world has scrolled in this run.</summary>
	public float GetGameOffset () {
		return gameOffset;
	}

	public float GetMetersF () {
		return gameOffset / MeterToDist;
	}

	/// <summary>The last item of a row, or an item without transform when the row is empty.</summary>
	public ScrollItem GetLastItemPosition (ScrollItemType type, int row) {
		List<ScrollItem> items = crowdRows[row];
		return items.Count > 0 ? items[items.Count - 1] : new ScrollItem(null, 0f);
	}

	public void AddScrollItem (ScrollItemType type, int row, ScrollItem item) {
		crowdRows[row].Add(item);
	}

	public ScrollItem GameObjectToScrollItem (ScrollItemType type, GameObject go) {
		foreach (List<ScrollItem> row in crowdRows)
			foreach (ScrollItem item in row)
				if (go != null && item.transform == go.transform)
					return item;
		return null;
	}

	/// <summary>Takes the item out of its row; the item before it grows over its place, so the row joins up.</summary>
	public void RemoveAndJoinScrollItem (ScrollItemType type, ScrollItem item) {
		foreach (List<ScrollItem> row in crowdRows) {
			int index = row.IndexOf(item);
			if (index < 0)
				continue;
			if (index > 0)
				row[index - 1].width += item.width;
			row.RemoveAt(index);
			Destroy(item.transform.gameObject);
		}
	}

	/// <summary>An object that stays in the world until it is behind the view.</summary>
	public void AddMiscItem (GameObject go, float width) {
		miscItems.Add(new ScrollItem(go.transform, width));
	}

	public CrowdHandler GetCrowdHandler () {
		return crowdHandler;
	}

	public LightHandler GetLightHandler () {
		return lightHandler;
	}
}
