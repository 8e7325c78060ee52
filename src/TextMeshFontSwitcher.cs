using UnityEngine;

public class TextMeshFontSwitcher : MonoBehaviour
{
	//Needed so that the TextMesh has its own fontmaterial to work with. 
	private void Start ()
	{
		// FontSwitcher.Init must have run before this Start, or there is no font to read.
		Font dynFont = FontSwitcher.GetDynamicFont ();
		GetComponent<MeshRenderer> ().material = dynFont.material;
		GetComponent<TextMesh> ().font = dynFont;
	}
}
