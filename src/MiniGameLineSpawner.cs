using UnityEngine;
using System;

public class MiniGameLineSpawner : MonoBehaviour {
	
	private UnityEngine.Object strokePrefab;
	
	void Start() {
		strokePrefab = Resources.Load("MiniGame/BGStroke");
		SpawnStrokes(50);
	}
	
	void SpawnStrokes(int amount) {
		float count = amount;
		
		for (int j = 0; j < count; j++) {
			GameObject strokeBg = Instantiate(strokePrefab) as GameObject;
			strokeBg.transform.parent = transform;
			// Dividing by the float count gives even steps: 50 strokes spaced 0.2 apart, from y
			// offset -6 up to 3.8.
			strokeBg.transform.position = transform.position + new Vector3(4f, -6f + (j / count) * 10, 0f);
		}
	}
	
	
}
