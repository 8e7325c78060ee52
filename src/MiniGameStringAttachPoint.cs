using UnityEngine;

/// <summary>
/// Where a broken string hangs from its string's end.
/// </summary>
public class MiniGameStringAttachPoint : MonoBehaviour {

	public Transform attach;
}
