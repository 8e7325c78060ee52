using UnityEngine;

/* This class is used to assign a configure selectable element of a customization item */
[RequireComponent(typeof(GPSelectableElement))]
public class CustomizationIemGPConfigurator : MonoBehaviour {
	//Reference to the selectable element
	GPSelectableElement gp;

	//Fetch the selectable element component (must exist because of the RequireComponent-Attribute
	void Awake () {
		gp=GetComponent<GPSelectableElement>();
		// PanelsController.Instance must already exist when this object wakes. The item is linked
		// to the customization panel by default and can be relinked later.
		RefreshTarget(PanelsController.Instance.Customization);
	}

	void Start () {

	}

	//link the item to its target (this is called after instanciate in CustomizationScript)
	public void RefreshTarget(MonoBehaviour target)
	{
		// Each delegate is replaced rather than added to, so calling this again drops the previous
		// target. The target has to provide these parameterless methods under exactly these names.
		gp.NotifyOnGamepadDOWN=new EventDelegate();
		gp.NotifyOnGamepadDOWN.target=target;
		gp.NotifyOnGamepadDOWN.methodName="SelectGridItemNeighbour_Down";
		
		gp.NotifyOnGamepadRIGHT=new EventDelegate();
		gp.NotifyOnGamepadRIGHT.target=target;
		gp.NotifyOnGamepadRIGHT.methodName="SelectGridItemNeighbour_Right";
		
		gp.NotifyOnGamepadLEFT=new EventDelegate();
		gp.NotifyOnGamepadLEFT.target=target;
		gp.NotifyOnGamepadLEFT.methodName="SelectGridItemNeighbour_Left";
		
		gp.NotifyOnGamepadUP=new EventDelegate();
		gp.NotifyOnGamepadUP.target=target;
		gp.NotifyOnGamepadUP.methodName="SelectGridItemNeighbour_Up";

		gp.NotifyOnGamepadClick=new EventDelegate();
		gp.NotifyOnGamepadClick.target=target;
		gp.NotifyOnGamepadClick.methodName="Button_SelectItem";
	}

	
}
