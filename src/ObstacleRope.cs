/*
 * Runs a rope the player can catch and swing on. SwingAnimation lays the child pieces out as a
 * chain bent by ropeAngle. When a piece reports a touch while the rope is idle, Collision freezes
 * the player, raises the scroll speed and starts Swing, which carries the player along a
 * sine-driven arc until release. Drag then lets the rope swing on with decaying amplitude until it
 * is marked Used. OnDisable resets it to Idle so it can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleRope : MonoBehaviour 
{
	private enum RopeState
	{
		Idle,
		Swing,
		Released,
		Used
	}

	RopeState state;

	[SerializeField]
	private float ropeAngle;
	public float desiredAngle;
	float origAngle;


	float swingCounter;
	public float swingSpeed;

	float ScrollSpeedBeforeSwing;

	Transform target;
	PlayerControl pControl;

	Transform ropePiece;
	Transform hand;
	
	List<Transform> rope = new List<Transform>();

	bool shockwaved;

	void Start()
	{
		foreach(Transform part in transform)
			rope.Add(part);
		// Sorts pieces by world y, highest first, so index 0 is the top piece from which the chain
		// is laid out.
		rope.Sort((t1, t2) => t2.position.y.CompareTo(t1.position.y));
		Init();
		target = GameController.Instance.Player.transform;
	}

	void Init()
	{
		ropeAngle = -30;
		shockwaved = false;
		origAngle = ropeAngle;
		state = RopeState.Idle;
		SwingAnimation();
	}

	void OnDisable()
	{
		Init();
	}

	public void SetShocked()
	{
		shockwaved = true;
	}
	
	void Update()
	{
		if(GameController.Instance.stateSwitcher.GetCurrentControl().playerDead)
			return;
		switch(state)
		{
		case RopeState.Idle:
			break;
		case RopeState.Swing:
			if(GameController.Instance.stateSwitcher.GetCurrentControl().playerDead)
			{
				if(state != RopeState.Used)
					state = RopeState.Used;
				GameController.Instance.ScrollController.SetOriginalScrollSpeed(GameController.Instance.ScrollController.GetOriginalScrollSpeed()-5);
				return;
			}
			Swing();
			SwingAnimation();
			break;
		case RopeState.Released:
			if(GameController.Instance.stateSwitcher.GetCurrentControl().playerDead)
			{
				if(state != RopeState.Used)
					state = RopeState.Used;
				return;
			}
			Drag();
			SwingAnimation();
			break;
		}
	}

	void UseRope(int index)
	{
		state = RopeState.Swing;
		if(GameController.Instance != null)
			swingSpeed = GameController.Instance.ScrollController.GetScrollSpeed() * (0.6f);
		desiredAngle = 90;
		// Starts at 3π/2 (sine -1) when ropeAngle is negative, otherwise at π/2 (sine 1).
		swingCounter = ropeAngle < 0 ? 3*(Mathf.PI/2) : (Mathf.PI/2);
		AudioController.Instance.PlaySound(SoundClip.RopeSwing);
		MissionController.instance.SendInfo(new MissionInfo.MissionTouchInfo(MissionInfo.MissionTouchInfo.Target.Rope));
	}

	void Swing()
	{
		swingCounter += swingSpeed * Time.deltaTime;
		float sin = Mathf.Sin(swingCounter);
		// Starting at 3π/2, the sine rises from -1 and the player is released once it passes
		// -0.15. Before that, ropeAngle lerps with t = 1 + sin; at sin -0.5, t is 0.5 and the
		// angle lies halfway between -30 and 90, at 30.
		if(sin > -0.15f)
		{
			state = RopeState.Released;
			target.transform.parent = null;
			pControl.FreezeVelocity(false, false);
			target.localEulerAngles = Vector3.zero;
			target.position = new Vector3(target.position.x, target.position.y, 0);
			GameController.Instance.ScrollController.SetLerpSpeed(1);
			GameController.Instance.ScrollController.ResetScrollSpeed(true);
			pControl.SetVelocity(Vector2.zero);
			swingCounter = ropeAngle < 0 ? 3*(Mathf.PI/2) : (Mathf.PI/2);
		}
		else
		{
			ropeAngle = Mathf.Lerp(origAngle, desiredAngle, 1+(sin));
			Vector3 difference = target.position - hand.position;
			// Shifts the player by its offset from the hand, so the hand ends up exactly at the
			// caught piece.
			target.position = (ropePiece.position + difference);
		}
	}

	void Drag()
	{
		swingCounter += swingSpeed * Time.deltaTime;
		// Shrinks desiredAngle by swingSpeed/5 of itself per second, so the swing decays
		// exponentially; at 1 degree or less the rope becomes Used.
		desiredAngle -= swingSpeed * (desiredAngle/5) * Time.deltaTime;
		if(desiredAngle - (1.0f) > 0)
			ropeAngle = Mathf.Sin(swingCounter) * desiredAngle;
		else
			state = RopeState.Used;
		
	}

	void SwingAnimation()
	{
		for(int i = 0; i < rope.Count; i++)
		{
			Transform part = rope[i];
			
			// Gives each piece an equal, growing share of the total angle; with 10 pieces and
			// ropeAngle -30, piece i gets -3 × (i + 1). Each piece after the first is placed 0.275
			// units from the previous one, along that previous piece's angle.
			float angle = (ropeAngle/rope.Count) * (i+1);
			part.localEulerAngles = new Vector3(0,0,angle);
			
			if(i > 0)
			{
				Transform prev = rope[i-1];
				
				float prevAngle = prev.localEulerAngles.z;
				
				float pieceSpacing = 0.275f;
				
				part.localPosition = new Vector3(prev.localPosition.x + Mathf.Cos(prevAngle * Mathf.Deg2Rad) * pieceSpacing,
				                                        prev.localPosition.y + Mathf.Sin(prevAngle * Mathf.Deg2Rad) * pieceSpacing,
				                                        prev.localPosition.z);
			}
		}
	}

	public void Collision(Transform trans)
	{
		if(GameController.Instance.stateSwitcher.GetCurrentControl().playerDead)
			return;
		// A catch happens only while idle, before any shockwave hit, and with no power-up active
		// (ID 0).
		if(state == RopeState.Idle && !shockwaved && GameController.Instance.stateSwitcher.currentPowerupID == 0)
		{
			Animator animator = target.transform.FindChild("Player_Rig_Pivot").FindChild("Player_Rig").GetComponent<Animator>();
			animator.SetTrigger("TriggerCatchRope");
			
			int index = rope.FindIndex(x => x == trans);
			// Any touch above the fifth piece, including a piece not found (-1), is clamped to
			// index 4, so the player never hangs from the top pieces.
			if(index < 4)
				index = 4;
			ropePiece = rope[index];
			UseRope(index);
			GameController.Instance.ScrollController.IncrementScrollSpeed(5, false);
			hand = target.GetComponent<PlayerControl_Balloon>().HandTransform;
			
			pControl = target.GetComponent<StateSwitcher>().GetCurrentControl();
			pControl.FreezeVelocity(true, false);
		}
		
	}
}
