/*
 * Keeps this object at the main camera's x each frame and switches its child "HeightCol" on or off
 * for the gap obstacles.
 */
using UnityEngine;

public class HeightColliders : MonoBehaviour 
{

	private Transform target, myTransform, colliderTransform;
		
	// Use this for initialization
	void Start () 
	{
		target = Camera.main.transform;
		myTransform = transform;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (myTransform.position.x != target.position.x)
			myTransform.position = new Vector3 (target.position.x, myTransform.position.y, myTransform.position.z);
	
	}

    public void SetColliderActive(bool active)
    {
        // The child is looked up lazily on the first call.
        if (colliderTransform == null)
            colliderTransform = transform.Find("HeightCol");

        colliderTransform.gameObject.SetActive(active);
    }

    public bool IsColliderActive()
    {
        // SetColliderActive must have run first. Until then colliderTransform is null.
        return colliderTransform.gameObject.activeSelf;
    }
}
