using UnityEngine;

/// <summary>
/// A balloon that holds a shark up.
/// </summary>
public class BalloonScript : MonoBehaviour {
}
