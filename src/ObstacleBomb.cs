/*
 * Moves a pooled bomb along a velocity set through SetVelocity, spinning it and integrating
 * gravity itself each frame rather than leaving that to the Rigidbody2D. Update removes the asset
 * once it leaves the play area and reports a dodge to the mission and hall-of-fame controllers if
 * it passed off the left side unexploded.
 */
using UnityEngine;


/// <summary>
/// Script handling bomb obstacle functionality, such as spinning, falling down and exploding
/// under its own integrated gravity rather than the physics engine's; pooled, so OnEnable restores
/// everything Explode turns off.
/// </summary>
public class ObstacleBomb : MonoBehaviour 
{
	const float GRAVITY = 9.81f;
	SpriteRenderer glowRenderer;
	Transform glow;
	Transform myTransform;
	ScrollController sController;


	float pulseTimer; 

	float rotateSpeed;

	bool disabled;
	Vector2 velocity;
	
	float gravityScale;
	

	void OnEnable()
	{
		transform.FindChild("Explosion").gameObject.SetActive(false);
		//Enable Sprite renderers
		SpriteRenderer[] parts = GetComponentsInChildren<SpriteRenderer>();
		foreach(var r in parts)
			r.enabled = true;
		
		gameObject.GetComponent<CircleCollider2D>().enabled = true;
		rigidbody2D.isKinematic = false;
		disabled = false;

		sController = GameController.Instance.ScrollController;
	}
	
	void Start () 
	{
	
		
		glow = transform.Find("Glow");
		glowRenderer = glow.GetComponent<SpriteRenderer>();
		glowRenderer.color = new Color(1,1,1,0);

		disabled = false;
		rotateSpeed = 250;
		myTransform = transform;
	}

	void Update ()
	{
		

		if(!disabled)
		{
			myTransform.Rotate(Vector3.forward * rotateSpeed * Time.deltaTime);
			if(Time.deltaTime > 0)
			{
				// Clamps the gravity step to 0.033 s so one long frame cannot add a large velocity
				// jump; with gravityScale 1 and a 0.1 s frame, only 9.81 × 0.033 ≈ 0.32 is added
				// downward.
				velocity -= Vector2.up * GRAVITY * gravityScale * Mathf.Min(Time.deltaTime, 0.033f);
				myTransform.Translate(velocity * Time.deltaTime, Space.World);
			}
		}

		// Removes the bomb once it is below y -10 or more than 5 units left of the scroll offset.
		// A dodge counts only when the bomb has not exploded and is also left of offset -4, so a
		// bomb that drops out the bottom while still ahead is not counted.
		if(myTransform.position.y < -10 || myTransform.position.x < (-5 + sController.GetGameOffset()))
		{
			AssetLoaderSDL.Instance.RemoveAsset(gameObject, true);
			if(!disabled && myTransform.position.x < (-4 + sController.GetGameOffset()))
			{

				MissionController.instance.SendInfo(new MissionInfo.MissionMissInfo(MissionInfo.MissionMissInfo.Target.Bomb));
				HOFController.instance.SendInfo(new HOFInfo.HOFDodgedInfo(HOFInfo.HOFDodgedInfo.Target.Bomb));
			}
		}

	}

	public void Explode()
	{
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
		rigidbody2D.isKinematic = true;

		glowRenderer.enabled = false;
		gameObject.transform.Find("Fuse").GetComponent<SpriteRenderer>().enabled = false;

		disabled = true;
		
		transform.Find("Explosion").gameObject.SetActive(true);
	}
	
	public void SetVelocity(Vector2 velocity)
	{
		this.velocity = velocity;
		// The first call moves the body's own gravity scale into gravityScale and zeroes the
		// body's, so the physics engine stops applying gravity and only Update does. Later calls
		// keep the stored value.
		if(gravityScale == 0)
		{
			gravityScale = rigidbody2D.gravityScale;
			rigidbody2D.gravityScale = 0;
		}
		rigidbody2D.velocity = Vector2.zero;
	}
	
}
