using UnityEngine;

/// <summary>
/// The database code of the level object this is an instance of.
/// </summary>
public class DBItemID : MonoBehaviour {

	public int itemCode;
}
