using UnityEngine;

/// <summary>
/// The player's control in one of its states; the StateSwitcher says which is current.
/// </summary>
public class PlayerControl : MonoBehaviour {

	private static float defaultPositionX;

	public bool playerDead;

	protected virtual void Awake () {
		defaultPositionX = transform.position.x;
	}

	/// <summary>Where the player stands when a run starts.</summary>
	public static float GetDefaultPositionX () {
		return defaultPositionX;
	}

	/// <summary>A lethal obstacle kills the player and ends the run; an invincible player is not hurt.</summary>
	public void Collision (string tag, PlayerCollisionResponder.BodyPart bodyPart, object info) {
		if (playerDead || GetComponent<StateSwitcher>().invincible)
			return;
		playerDead = true;
		GameController.Instance.EndRun();
	}

	/// <param name="resetVelocity">True to stop the body as well.</param>
	public void FreezeVelocity (bool freeze, bool resetVelocity) {
		Rigidbody2D body = rigidbody2D;
		if (body == null)
			return;
		body.isKinematic = freeze;
		if (resetVelocity)
			body.velocity = Vector2.zero;
	}

	public void SetVelocity (Vector2 velocity) {
		if (rigidbody2D != null)
			rigidbody2D.velocity = velocity;
	}
}
