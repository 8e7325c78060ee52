using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level object whose settings are written into a pattern and read back.
/// </summary>
public abstract class SerializeLevelObject : MonoBehaviour {

	public abstract List<object> Serialize ();

	public abstract void Deserialize (List<object> objects);
}
