using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools the level objects: GetAsset gives an instance of the object's prefab (its resourcesPath in the
/// database), making its preloadAmount ahead the first time; RemoveAsset puts one back.
/// </summary>
public class AssetLoaderSDL : MonoBehaviour {

	public static AssetLoaderSDL Instance;

	private Dictionary<int, Object> prefabs = new Dictionary<int, Object>();
	private Dictionary<int, Queue<GameObject>> pools = new Dictionary<int, Queue<GameObject>>();
	private Dictionary<GameObject, int> codes = new Dictionary<GameObject, int>();

	void Awake () {
		Instance = this;
	}

	public GameObject GetAsset (int code) {
		if (!pools.ContainsKey(code)) {
			DBItem item = DB.instance.GetCategory(3).items.Find(i => i.code == code);
			prefabs[code] = Resources.Load(item.GetItemType().resourcesPath);
			pools[code] = new Queue<GameObject>();
			for (int i = 0; i < item.GetItemType().preloadAmount; i++)
				pools[code].Enqueue(Make(code));
		}
		GameObject asset = pools[code].Count > 0 ? pools[code].Dequeue() : Make(code);
		asset.transform.parent = null;
		asset.SetActive(true);
		return asset;
	}

	private GameObject Make (int code) {
		GameObject asset = (GameObject)Instantiate(prefabs[code]);
		asset.SetActive(false);
		asset.transform.parent = transform;
		codes[asset] = code;
		return asset;
	}

	/// <param name="toPool">True to keep the object for the next GetAsset, false to destroy it.</param>
	public void RemoveAsset (GameObject asset, bool toPool) {
		int code;
		if (!toPool || !codes.TryGetValue(asset, out code)) {
			Destroy(asset);
			return;
		}
		if (pools[code].Contains(asset))
			return;
		asset.SetActive(false);
		asset.transform.parent = transform;
		pools[code].Enqueue(asset);
	}
}
