/*
 * Runs a coin as a small state machine that Update polls. Move slides it along its parent's
 * negative right axis. Absorb pulls it to local x -3.25 over absorbTime and then destroys it.
 * Explode keeps moving until local x passes -7, then destroys it. Idle does nothing.
 */
using UnityEngine;

public class MiniGameCoin : MonoBehaviour {

	public enum State {
		Idle,
		Move,
		Absorb,
		Explode
	}
	public State state;
	private State lastState;

	[SerializeField] private Sprite[] explodedSprites;

	private float pulseTimer;

	private float speed;

	private Vector3 origPosition;
	private float absorbCounter;
	private float absorbTime;

	private Animator animator;

	// Use this for initialization
	void Awake () {
		speed = 10;

		absorbTime = 0.2f;
		absorbCounter = 0;
		animator = gameObject.GetComponent<Animator> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (state) {
		case State.Move:
			Move ();
			break;
		case State.Absorb:
			Absorb ();
			break;
		case State.Explode:
			Explode ();
			break;
		}
	}

	public void StartMoving () {
		state = State.Move;
	}
	/// <summary>
	/// StopMoving saves the state so Continue can resume it; Continue without an earlier StopMoving
	/// returns to the default Idle.
	/// </summary>
	public void StopMoving () {
		lastState = state;
		state = State.Idle;
	}
	public void Continue () {
		state = lastState;
	}
	public void AbsorbCoin () {
		// Saves the start point once so the lerp in Absorb runs from a fixed origin.
		origPosition = transform.localPosition;
		state = State.Absorb;
	}
	public void ExplodeCoin () {
		state = State.Explode;
	}

	void Move () {
		pulseTimer += 5 * Time.deltaTime;
		transform.position += transform.parent.right * -speed * Time.deltaTime;

	}

	void Absorb () {
		
		transform.localPosition = Vector3.Lerp(origPosition, new Vector3(-3.25f,transform.localPosition.y,transform.localPosition.z), absorbCounter/absorbTime);
		animator.SetTrigger ("Hit");

		absorbCounter += Time.deltaTime;
		if (absorbCounter >= absorbTime) {
			Destroy(gameObject);
		}
	}

	void Explode () {
		Move ();
		//Explodiere bis -7 x-Achse
		if (transform.localPosition.x < -7) {
			explosion ();
		}

	}

	void explosion () {
		Destroy (gameObject);
	}

	public float GetSpeed(){
		return speed/10;
	}

	/// <summary>
	/// Speed is kept in 0..10: SetSpeed(0.5) stores 5 and GetSpeed returns 0.5; inputs above 1 are
	/// clamped.
	/// </summary>
	public void SetSpeed(float newSpeed = 1){
		speed = Mathf.Clamp(newSpeed, 0 ,1)*10;
	}
}
