/*
 * Moves a warning sign that has no parent along with the scroll speed, and removes it when a
 * shockwave touches it or when it is re-enabled while parented.
 */
using UnityEngine;


public class ObstacleWarning : MonoBehaviour {

	private ScrollController sController;
	private Transform myTransform;

	
	void Start () 
	{
		sController = GameController.Instance.ScrollController;
		myTransform = transform;
	}

	void Update () 
	{

		if(myTransform.parent == null)
			myTransform.position += Vector3.right * sController.GetScrollSpeed() * Time.deltaTime;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col != null && col.CompareTag("Shockwave"))
		{
			AssetLoaderSDL.Instance.RemoveAsset(gameObject, true);
		}
	}

	void OnEnable()
	{
		// myTransform is null until Start has run, so the first enable never removes the sign.
		if(myTransform && myTransform.parent != null)
		{
			AssetLoaderSDL.Instance.RemoveAsset(gameObject, true);
		}
	}

	
}
