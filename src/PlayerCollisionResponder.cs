using UnityEngine;

/// <summary>
/// A part of the player's body. Obstacles without a player check of their own, bombs and sharks, report
/// their touch through it to the player's current control; a touched bomb explodes.
/// </summary>
public class PlayerCollisionResponder : MonoBehaviour {

	public enum BodyPart { Body }

	public BodyPart bodyPart;

	void OnTriggerEnter2D (Collider2D col) {
		if (!col.CompareTag("Obstacle_Bomb") && !col.CompareTag("Obstacle_Shark"))
			return;
		GameController.Instance.stateSwitcher.GetCurrentControl().Collision(col.tag, bodyPart, col);
		ObstacleBomb bomb = col.GetComponent<ObstacleBomb>();
		if (bomb != null)
			bomb.Explode();
	}
}
