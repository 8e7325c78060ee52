using UnityEngine;

/* Representation of a customization item inside the customization panel */
public class CustomizationItem : MonoBehaviour {

	/* brief ctor */
	public CustomizationItem():base() {}
	
	//the id of the item
	public int itemCode;
	//subcategory (0=Faces,1=Pants,2=Hair,3=Trackshirt)
	public int subcategory;
	
}
