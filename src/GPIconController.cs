/*
 * Keeps one GPIcon per button type, sets each one's isUsed from the inspector flags and re-applies
 * targets when the input mode changes. Init registers the first instance as Instance, loads the
 * icons into the dictionary and refreshes their targets. Other code places an icon with SetGPIcon
 * and calls InputModeChanged on input switches.
 */
using UnityEngine;
using System.Collections.Generic;

public class GPIconController : MonoBehaviour 
{
	
	public static GPIconController Instance;
	[SerializeField] private GPIcon[] GPIcons;
	Dictionary<GPIcon.ButtonType, GPIcon> GPIconDic = new Dictionary<GPIcon.ButtonType, GPIcon>();

	// created a bool for each button that allows us to easily set the buttons to be used
	[SerializeField] private bool ShowA;
	[SerializeField] private bool ShowB;
	[SerializeField] private bool ShowX;
	[SerializeField] private bool ShowY;

	// Use this for initialization
	void Awake () 
	{
		Init();
	}

	public void Init()
	{
		// Only the first controller becomes Instance. A later one still loads its own icons.
		if ( Instance == null )
		{
			Instance = this;
		}
		
		LoadGPIcons();
		RefreshTargets();
	}

	private void LoadGPIcons()
	{
		for ( int i = 0; i < GPIcons.Length; i++ )
		{
			bool shouldShow = false;

			GPIcons[i].RefreshSprite();
			// Dictionary.Add throws if two icons share a button type, so each type may appear only
			// once in GPIcons.
			GPIconDic.Add ( GPIcons[i].btnType, GPIcons[i] );

			switch ( GPIcons[i].btnType )
			{
			case GPIcon.ButtonType.A: shouldShow = ShowA;
				break;
			case GPIcon.ButtonType.B: shouldShow = ShowB;
				break;
			case GPIcon.ButtonType.X: shouldShow = ShowX;
				break;
			case GPIcon.ButtonType.Y: shouldShow = ShowY;
				break;
			}

			GPIcons[i].isUsed = shouldShow;
		}
	}

	public void SetGPIcon ( GPIcon.ButtonType buttonType, UISprite target = null )
	{
		GPIcon gpIcon;
		// An unregistered button type leaves gpIcon null, and the call does nothing.
		GPIconDic.TryGetValue ( buttonType, out gpIcon );
		if ( gpIcon != null )
		{
			gpIcon.SetTarget( target );
		}
	}

	public void InputModeChanged()
	{
		// An index of 0 takes this branch too, but SetTarget still hides each icon then, because
		// it needs an index above 0.
		if ( InputController.ActiveJoystickID > -1 )
		{
			RefreshTargets();
			
			foreach ( GPIcon.ButtonType buttonKey in GPIconDic.Keys )
			{
				GPIconDic[buttonKey].RefreshSprite();
			}
		}
		else
		{
			foreach ( GPIcon.ButtonType buttonKey in GPIconDic.Keys )
			{
				GPIconDic[buttonKey].gameObject.SetActive ( false );
			}
		}
	}

	public void RefreshTargets()
	{
		// Each icon takes its target again, so its place and visibility follow the new input.
		foreach ( GPIcon icon in GPIconDic.Values )
		{
			icon.SetTarget( icon.target );
		}
	}
}
