using UnityEngine;

/// <summary>
/// A continent of the world map; its levels are the database's levels of this subcategory.
/// </summary>
public class WorldMapContinent : MonoBehaviour {

	public int ID;
}
