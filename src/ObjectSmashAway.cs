/*
 * Knocks a hit object off the screen with physics, or removes it at once. SmashAway first runs
 * Filter, which makes balloons and some tagged objects ignore the hit and makes sharks drop. It
 * then removes assets that no renderer shows. Otherwise it finds a Rigidbody2D on the object or
 * its root, makes it dynamic, detaches it, disables its colliders, pushes it and schedules removal
 * after ten seconds. OnDisable undoes the kinematic and collider changes when a flung object is
 * disabled, then the component destroys itself.
 */
using UnityEngine;

public class ObjectSmashAway : MonoBehaviour {
    
	bool wasKinematic;

	readonly bool debug = false;

	Rigidbody2D rigid;
	Transform hitObject;
	bool visible;
	bool wasSmashed;

	/// <summary>
	/// Returns true when the hit must not fling this object. For a balloon inside a shark's
	/// BalloonBundle it also triggers PlopAndFall on the shark three levels up.
	/// </summary>
	bool Filter()
	{
		if(GetComponent<BalloonScript>() != null)
			return true;
		switch(tag)
		{
		case "Obstacle_Shark":
		case "Player":
		case "Shockwave":
		case "ObstacleWarning":
		case "Obstacle_Rope":
			return true;
		default:
			if(name == "ObstacleShark")
			{
				GetComponent<SharkWithBalloons>().PlopAndFall(false);
				return true;
			}else if(transform.parent != null && transform.parent.parent != null && transform.parent.parent.name == "BalloonBundle")
			{
				if(debug)
					Debug.Log("Shockwave hit a balloon that is part of a balloonbundle from a shark. Triggerd Shark PlopAndFall");
				transform.parent.parent.parent.GetComponent<SharkWithBalloons>().PlopAndFall(false);
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Returns true only when at least one SpriteRenderer or MeshRenderer exists on the object or
	/// its children and none of them is visible. An object with no renderers at all counts as
	/// visible, so it is flung instead of removed.
	/// </summary>
	bool Invisible()
	{
		
		visible = false;
		int count = 0;
		foreach(var render in GetComponents<SpriteRenderer>())
		{
			count++;
			if(render.isVisible)
			{
				visible = true;
				break;
			}
		}
		if(!visible)
		{
			foreach(var render in GetComponents<MeshRenderer>())
			{
				count++;
				if(render.isVisible)
				{
					visible = true;
					break;
				}
			}	
		}
		
		
		if(!visible)
		{
			foreach(var render in GetComponentsInChildren<SpriteRenderer>())
			{
				count++;
			
				if(render.isVisible)
				{
					visible = true;
					break;
				}
			}
		}
		if(!visible)
		{
			foreach(var render in GetComponentsInChildren<MeshRenderer>())
			{
				count++;
				if(render.isVisible)
				{
					visible = true;
					break;
				}
			}	
		}
		
		
		if(!visible && count > 0)
		{
			return true;
		}

		return false;
	}

	public void SmashAway(float impactposition, float force)
	{
		// Pushes straight to the right; for example, force 2 becomes the vector (2, 0).
		SmashAway(impactposition, Vector2.right * force);
	}

	public void SmashAway(float impactposition, Vector2 Force)
	{
		// Each object is flung only once until OnDisable clears this flag.
		if(wasSmashed)
			return;
		if(debug)
			Debug.Log("Trying to smashaway " + gameObject.name + ", tag: " + tag);
		if(Filter())
		{
			if(debug)
				Debug.Log("Filtered out: " + name);
			// A filtered rope piece removes its parent asset, while any other filtered object only
			// loses this component.
			if(CompareTag("Obstacle_Rope"))
			{
				AssetLoaderSDL.Instance.RemoveAsset(transform.parent.gameObject, true);
			}else{
				Destroy(this);
			}
			
			return;
		}
		if(debug)
			Debug.Log("Not Filtered: " + name);
		if(Invisible() && name != "Sharky")
		{
			if(debug)
				Debug.Log("Filtered out: " + name + ", not visible");
			AssetLoaderSDL.Instance.RemoveAsset(gameObject, true);
			Destroy(this);
			return;
		}
		hitObject = transform;
		rigid = rigidbody2D;
		if(rigid == null)
		{
			if(debug)
			    Debug.Log("Shockwave: No Rigidbody on object: " + transform.name + ", instantly removing asset scene");
			// Falls back to the root's body. If the root has none either, the asset is removed and
			// rigid stays null, so the fling below is skipped.
			rigid = hitObject.root.rigidbody2D;

			if(rigid == null)
				AssetLoaderSDL.Instance.RemoveAsset(gameObject, true);
			else
				hitObject = hitObject.root;
		}

		if(rigid != null)
		{

			// If the root carries its own ObjectSmashAway, this one leaves the fling to it.
			if(hitObject != transform && hitObject.GetComponent<ObjectSmashAway>())
				return;
			wasKinematic = rigid.isKinematic;
			rigid.isKinematic = false;
            wasSmashed = true;
			hitObject.parent = null;
			foreach(var collider in hitObject.GetComponentsInChildren<Collider2D>())
				collider.enabled = false;
			rigid.velocity = new Vector2(0,0);
			rigid.angularVelocity = Random.Range(-170,170);
			// Dividing by 0.025 multiplies the force by 40, so (2, 0) becomes (80, 0). It is
			// applied at the object's x and the impact height, so an off-centre hit also adds
			// spin.
			rigid.AddForceAtPosition(Force/0.025f, new Vector2(hitObject.position.x, impactposition));
			Invoke("DestroySelf", 10f);
			
			DBItemID itemID = hitObject.GetComponent<DBItemID>();
			if(itemID != null)
			{
				if(itemID.itemCode == 1002 || 
				   itemID.itemCode == 1061 || 
				   itemID.itemCode == 1039 ||
				   itemID.itemCode == 1041 ||
				   itemID.itemCode == 1010 ||
				   itemID.itemCode == 1060 ||
				   itemID.itemCode == 1011 ||
				   itemID.itemCode == 1015 ||
				   itemID.itemCode == 1059 ||
				   itemID.itemCode == 1016)
				{
					GameController.Instance.AudioController.PlaySound(SoundClip.BoostScaffold);
				}
			}
		}
		
	}
	
	void OnDisable()
	{
		if(!wasSmashed)
			return;
		if(rigid != null)
			rigid.isKinematic = wasKinematic;
		if(hitObject)
			foreach(var collider in hitObject.GetComponents<Collider2D>())
				collider.enabled = true;
		if(hitObject)
			foreach(var collider in hitObject.GetComponentsInChildren<Collider2D>())
				collider.enabled = true;
		wasSmashed = false;
		Destroy(this);
	}
	
	void DestroySelf()
	{
		AssetLoaderSDL.Instance.RemoveAsset(gameObject, true);
	}
}
