/*
 * Smoke puff that moves under the map's level container, appears at the van's position with z
 * -0.3, copies the van's facing, and destroys itself on Deactivate.
 */
using UnityEngine;

public class VanSmoke : MonoBehaviour {

    Transform parent;

    Animator smokeAnimator;
    Transform van;

    Vector3 position;

    void Awake()
    {
        smokeAnimator = GetComponent<Animator>();
    }
	void Start () {        
        transform.parent = GameObject.Find("Map/Levels").transform;
        van = GameObject.Find("Map/Levels/TourBus/VanHolder").transform;
        transform.position = new Vector3(van.position.x, van.position.y, -0.3f);
        // The x scale is the product of the bus's and van holder's x scales, so the puff flips
        // along with the van.
        transform.localScale = new Vector3(van.parent.localScale.x * van.localScale.x, van.parent.localScale.y, 1);
        smokeAnimator.SetTrigger("TriggerOn");     
	}

    void Deactivate()
    {
        Destroy(gameObject);
    }
}
