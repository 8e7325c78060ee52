/*
 * Stops the SpringPanel in any late frame where the scroll view, restricted instantly within its
 * bounds, reports it had to move.
 */
using UnityEngine;

[RequireComponent(typeof(SpringPanel))]
[RequireComponent(typeof(UIScrollView))]
public class AbortSpringPanelOnOutOfBounds : MonoBehaviour {

	SpringPanel sp;
	UIScrollView sv;

	// Use this for initialization
	void Start () {
		sv=GetComponent<UIScrollView>();
		sp=GetComponent<SpringPanel>();	
	}
	
	void LateUpdate () {
		if (sp.enabled&&sv.RestrictWithinBounds(true))
			sp.enabled=false;
	}
}
