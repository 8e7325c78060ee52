using UnityEngine;

/// <summary>
/// The player hanging from a balloon or a rope, by the hand.
/// </summary>
public class PlayerControl_Balloon : PlayerControl {

	public Transform HandTransform;
}
