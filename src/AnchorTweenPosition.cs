using UnityEngine;

[RequireComponent(typeof(TweenPosition))]
public class AnchorTweenPosition : MonoBehaviour {

	TweenPosition tp;
	bool positionSet;

	// Use this for initialization
	void Start () {
		tp=GetComponent<TweenPosition>();
		positionSet=false;
	}
	
	// Update is called once per frame
	void Update () {
		// The start position is read once, in the first Update rather than in Start, so any moves
		// made during other Start calls are included.
		if (!positionSet) {
			tp.from=transform.localPosition;
			positionSet=true;
		}	
	}
}
