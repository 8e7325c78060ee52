using UnityEngine;

public class FontSwitcher : MonoBehaviour {

	public enum Fonts {
		Slackey,
		Garuda,
		Default
	};

	// list of the fonts
	private static UIFont[] fontList;
	
	// the reference to the font we want to replace
	private static UIFont uiFont;

	private static Fonts font = Fonts.Slackey;
	
	private static bool init;
	private static bool updateFont;

	//init function (called in alles text-bearenden uis) just in first awake
	public void Init(){
		// Only the first caller's UIFont becomes the font that gets replaced; later calls do
		// nothing.
		if (!init){
			uiFont = GetComponent<UIFont>();
			
			string[] fontNames=System.Enum.GetNames(typeof(Fonts));
			fontList=new UIFont[fontNames.Length];
			for(int i=0;i<fontNames.Length;i++){
				// Prefabs must be named like the enum members, because SetFont indexes fontList by
				// the enum value.
				GameObject fontObj = (GameObject)Resources.Load("Fonts/"+fontNames[i]);
				fontList[i] = fontObj.GetComponent<UIFont>();
			}
			
			init = true;
		}
	}
	
	//static methods for controling the switcher by other scripts
	public static void SetFont (Fonts newFont) {
		font = newFont;
		// Init must have run before this; until then uiFont and fontList are null.
		uiFont.replacement = fontList[ (int)font];
	}

	public static Fonts GetFont(){
		return font;
	}
	
	public static Font GetDynamicFont(){
		return  uiFont.dynamicFont;
	}
}
