using UnityEngine;

/// <summary>
/// Reports which part of the player's body an obstacle hit.
/// </summary>
public class PlayerCollisionResponder : MonoBehaviour {

	public enum BodyPart { Body }
}
