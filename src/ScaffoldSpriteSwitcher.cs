/*
 * Replaces a scaffold or warning-sign sprite with the variant for the scaffold type from
 * GameController, building the new sprite name from the current one and loading it through
 * SpriteLoader.
 */
using UnityEngine;
using System.Text;

public class ScaffoldSpriteSwitcher : MonoBehaviour {

	public enum Sprites{Metal, Tube, Wood = 3}
	
	public bool checkForVariations = false;

	SpriteRenderer sRenderer;
	StringBuilder sb;

	int scaffoldVersion;
	string version;
	bool containsScaffold;

	void Start()
	{
		Init ();
		Switch ();
	}

	void Init ()
	{
		sRenderer = transform.GetComponent <SpriteRenderer> ();
		sb = new StringBuilder (sRenderer.sprite.name);
		// Drops the last four characters of the name. The version is padded to two digits, so type
		// 7 becomes "07" and "Scaffold04" becomes "Scaffold07".
		sb.Remove (sb.Length - 4, 4);
		scaffoldVersion = GameController.Instance.GetScaffoldType ();
		version = scaffoldVersion.ToString ();
		if (scaffoldVersion < 10) {
			version = "0" + scaffoldVersion.ToString ();
		}
		containsScaffold = sb.ToString ().Contains ("Scaffold");
	}

	void Switch ()
	{
		// Type 4 keeps the current sprite unchanged.
		if(scaffoldVersion == 4)
		{
			return;
		}
		if (containsScaffold) {
			sb.Replace ("Scaffold04", "Scaffold" + version);
			if(checkForVariations){

				// When variations are on, about half of the instances get "02" appended.
				if(Random.value > 0.5f)
					sb.Append("02");
			}
		} else
		{
			sb.Replace("spr_WarningSignHorz04", "spr_WarningSignHorz" + version);
			sb.Replace("spr_WarningSignVert04", "spr_WarningSignVert" + version);
		}
		sRenderer.sprite = (SpriteLoader.GetSprite ("Obstacles", sb.ToString(), false));
	}
}
