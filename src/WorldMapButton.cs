using UnityEngine;

/// <summary>
/// A button on the world map; a click runs its delegate.
/// </summary>
public class WorldMapButton : MonoBehaviour {

	public EventDelegate onClick = new EventDelegate();

	public void OnMouseUpAsButton () {
		onClick.Execute();
	}
}
