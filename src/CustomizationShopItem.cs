using UnityEngine;

public class CustomizationShopItem : MonoBehaviour {

	void Start () {
	    // disable all gameobjects of this custimization item
	    // that have a 2DSprite component which sprite is not set
	    // (ignore self)
	    foreach (UI2DSprite s in GetComponentsInChildren<UI2DSprite>()) {
	        // GetComponentsInChildren also returns this object's own sprite, which is skipped so
	        // the item root never gets disabled.
	        if (s.transform == transform)
	            continue;
            if (s.sprite2D == null) {
                s.gameObject.SetActive(false);
            }
	    }
	}
}
