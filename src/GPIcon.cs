/*
 * Picks the button-glyph sprite for an on-screen gamepad hint from the connected controller's name
 * and attaches the icon beside a UI widget. GPIconController owns the icons, sets isUsed and calls
 * SetTarget and RefreshSprite. SetTarget reparents, positions and shows or hides the icon, then
 * refreshes the sprite so the glyph matches the active joystick.
 */
using System;
using UnityEngine;

public class GPIcon : MonoBehaviour 
{
	public enum ButtonType
	{
		A,
		B,
		X,
		Y
	}

	public ButtonType btnType;
	public UISprite sprite;
	public UIWidget target;
	public bool isUsed;

	void Awake()
	{
		sprite = this.GetComponent<UISprite>();
	}

	public void RefreshSprite()
	{
		if ( sprite == null )
		{
			sprite = this.GetComponent<UISprite>();
		}
		
		if ( sprite != null )
		{
			sprite.spriteName = GetSpriteNameForProfile( btnType );
		}
	}

	/// <summary>
	/// ActiveJoystickID is treated as a 1-based index into Input.GetJoystickNames. A value below 1
	/// means no gamepad, and the result is an empty sprite name.
	/// </summary>
	public static string GetSpriteNameForProfile( ButtonType button )
	{

		if ( InputController.ActiveJoystickID < 1 )
		{
			return string.Empty;
		}
		else
		{
			// Upper-casing makes the name checks below case-insensitive.
			string controllerName = Input.GetJoystickNames()[InputController.ActiveJoystickID - 1].ToUpper();
			string buttonType = button.ToString();

			// The checks run in order and the first match wins. PlayStation names go first, then
			// Xbox-like names (an exact "GAMEPAD" or anything containing XBOX or NVIDIA), then the
			// EI-GP20 pad. Any other name gets the generic Xbox glyphs.
			if ( buttonType == "A" && controllerName.Contains ( "PLAYSTATION" ) ) return "spr_Playstation_Cross01";
			else if ( buttonType == "B" && ( controllerName.Contains ( "PLAYSTATION" ) || controllerName.Contains ( "XPERIA PLAY" ) ) ) return "spr_Playstation_Circle01";
			else if ( buttonType == "X" && ( controllerName.Contains ( "PLAYSTATION" ) || controllerName.Contains ( "XPERIA PLAY" ) ) ) return "spr_Playstation_Square01";
			else if ( buttonType == "Y" && ( controllerName.Contains ( "PLAYSTATION" ) || controllerName.Contains ( "XPERIA PLAY" ) ) ) return "spr_Playstation_Triangle01";

			else if ( buttonType == "A" && ( controllerName.Contains ( "XBOX" ) || controllerName.Equals ( "GAMEPAD" ) || controllerName.Contains ( "NVIDIA" ) ) ) return "spr_XBox_A01";
			else if ( buttonType == "B" && ( controllerName.Contains ( "XBOX" ) || controllerName.Equals ( "GAMEPAD" ) || controllerName.Contains ( "NVIDIA" ) ) ) return "spr_XBox_B01";
			else if ( buttonType == "X" && ( controllerName.Contains ( "XBOX" ) || controllerName.Equals ( "GAMEPAD" ) || controllerName.Contains ( "NVIDIA" ) ) ) return "spr_XBox_X01";
			else if ( buttonType == "Y" && ( controllerName.Contains ( "XBOX" ) || controllerName.Equals ( "GAMEPAD" ) || controllerName.Contains ( "NVIDIA" ) ) ) return "spr_XBox_Y01";

			else if ( buttonType == "A" && controllerName.Contains ( "GAMEPAD EI-GP20" ) ) return "spr_Samsung_One01";
			else if ( buttonType == "B" && controllerName.Contains ( "GAMEPAD EI-GP20" ) ) return "spr_Samsung_Two01";
			else if ( buttonType == "X" && controllerName.Contains ( "GAMEPAD EI-GP20" ) ) return "spr_Samsung_Three01";
			else if ( buttonType == "Y" && controllerName.Contains ( "GAMEPAD EI-GP20" ) ) return "spr_Samsung_Four01";

			else if ( buttonType == "A" ) return "spr_XBox_A02";
			else if ( buttonType == "B" ) return "spr_XBox_B02";
			else if ( buttonType == "X" ) return "spr_XBox_X02";
			else if ( buttonType == "Y" ) return "spr_XBox_Y02";

			else if ( buttonType == "Cross" || ( buttonType=="A" && controllerName.Contains ( "XPERIA PLAY" ) ) ) return "spr_Playstation_Cross02";
			else if ( buttonType == "Circle" ||( buttonType=="B" && controllerName.Contains ( "XPERIA PLAY" ) )) return "spr_Playstation_Circle02";
			else if ( buttonType == "Square" ||( buttonType=="X" && controllerName.Contains ( "XPERIA PLAY" ))) return "spr_Playstation_Square02";
			else if ( buttonType == "Triangle" || ( buttonType=="Y" && controllerName.Contains ( "XPERIA PLAY" )) ) return "spr_Playstation_Triangle02";

			return string.Empty;
		}
	}

	public void SetTarget(UIWidget uiElement)
	{
		target = uiElement;
		if (target != null)
		{
			// Setting transform.parent keeps the world transform, which is why localScale is reset
			// to one at the end.
			transform.parent = target.transform;
			// currently only works with buttons using same anchor settings, change position manually on a per button basis

			if (uiElement.name == "HUD_Button_Options" || uiElement.name == "Button_Options")
				transform.localPosition = new Vector3(target.localSize.x/2 + 31, 0, 0);
			else if (uiElement.name == "HUD_Coin Counter")
				transform.localPosition = new Vector3(-target.localSize.x/2 - 38, 0, 0);
			else
				transform.localPosition = new Vector3(target.localSize.x/2 + 27, 0, 0);
		}
		else
		{
			transform.parent = GPIconController.Instance.transform;
		}

		// The icon is shown only with a target, a button marked as used and a joystick index above
		// 0.
		if (target != null && isUsed && InputController.ActiveJoystickID > 0)
			gameObject.SetActive(true);
		else
			gameObject.SetActive(false);
	
		RefreshSprite();

		transform.localScale = Vector3.one;
	}
}
