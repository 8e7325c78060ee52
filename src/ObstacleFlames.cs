using UnityEngine;

/// <summary>
/// Holds no behaviour; Start is empty.
/// </summary>
public class ObstacleFlames : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

}
