/*
 * Controls a shark obstacle that stays kinematic on its HoverScript until FallDown makes it
 * dynamic. While dynamic inside a crowd trigger, it is pushed upward and eased toward moving left
 * at scroll speed, and once it flips past 180 degrees it stays upside down. When disabled during a
 * running game more than four units left of the scroll offset, it reports a dodged shark.
 * Destroying it also destroys its grandparent object.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(HoverScript))]

public class SharkScript : MonoBehaviour 
{
	bool rotationLocked;

	ScrollController sController;
	void Start()
	{
		sController = GameController.Instance.ScrollController;
	}
	//Shouldn't be a kinematic body to react with wrecking ball. And also shouldn't be a non-kinematic body to prevent it from getting automatically stuck on colliders. 

	void OnEnable()
	{
		rotationLocked = false;
		rigidbody2D.isKinematic = true;
		transform.localPosition = new Vector3(0,0,0);
		transform.localEulerAngles = new Vector3(0,0,0);
		rigidbody2D.velocity = new Vector3(0, 0, 0);
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if(rigidbody2D.isKinematic)
			return;
		if(other.CompareTag("Obstacle_Crowd"))
		{
			// Treats localScale.y as the crowd's height; below that top, y velocity moves 10%
			// toward 6.5 on each call, while x velocity always moves 1% toward minus the scroll
			// speed.
			if(transform.position.y < other.transform.position.y + other.transform.localScale.y)
				rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Lerp(rigidbody2D.velocity.y, 6.5f, 0.1f));
			rigidbody2D.velocity = new Vector2(Mathf.Lerp(rigidbody2D.velocity.x, -GameController.Instance.ScrollController.GetScrollSpeed(), 0.01f), rigidbody2D.velocity.y);
			
			// Once the z angle is between 180 and 360, rotationLocked stays true until OnEnable
			// clears it.
			if(transform.localEulerAngles.z % 360 >= 180)
			{
				rotationLocked = true;
			}
			if(rotationLocked)
			{
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 180);
			}
			
		}
	}

	void OnDisable()
	{
		if(GameController.Instance.GetGameStarted() && GameController.Instance.State() == GameController.GameState.Game)
		{
			if(transform.position.x - sController.GetGameOffset() < -4)
			{
				MissionController.instance.SendInfo(new MissionInfo.MissionMissInfo(MissionInfo.MissionMissInfo.Target.Shark));
				HOFController.instance.SendInfo(new HOFInfo.HOFDodgedInfo(HOFInfo.HOFDodgedInfo.Target.Shark));
			}
		}
	}

	public void FallDown()
	{
		GetComponent<HoverScript>().DoHover(false);
		rigidbody2D.isKinematic = false;
		
	}
	
	public void DragDown()
	{
		GetComponent<HoverScript>().DoHover(false);
		
	}
	
	void OnDestroy()
	{
		if(transform.parent	&& transform.parent.parent	&& transform.parent.parent.gameObject != null)
			Destroy(transform.parent.parent.gameObject);
	}
}
