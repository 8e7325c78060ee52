using UnityEngine;
using System;

public class MiniGameLineSpawner : MonoBehaviour {
	
	private UnityEngine.Object strokObj;
	
	void Start() {
		strokObj = Resources.Load("MiniGame/BGStroke");
		SpawnStrokes(50);
	}
	
	void SpawnStrokes(int amount) {
		float half = (amount / 2);
		// Spawns the full amount, not half.
		half = amount;
		
		for (int j = 0; j < half; j++) {
			GameObject strokeBg = Instantiate(strokObj) as GameObject;
			strokeBg.transform.parent = transform;
			// Dividing by the float half gives even steps: 50 strokes spaced 0.2 apart, from y
			// offset -6 up to 3.8.
			strokeBg.transform.position = transform.position + new Vector3(4f, -6f + (j / half) * 10, 0f);
		}
	}
	
	
}
