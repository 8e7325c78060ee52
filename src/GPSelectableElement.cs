using UnityEngine;

//Script for selectable elements handled by the Gamecontroller
public class GPSelectableElement : MonoBehaviour {
	//define the sprite of the highlighted objects.
	[SerializeField]
	private string HighlightSpriteName = "spr_GlowButton01";

	//defines the center point of all visible elements within the scrollview (if not given all elements are treated as visible -
	//so this is actually quite restrictive)
	[SerializeField]
	private UIScrollView ScrollView;

	//defines a different target transform
	[SerializeField]
	private Transform HighlightTarget;
	
	//when using talb-button (sure that's wrong, should be a parameter for this kind of buttons) the press is taken away
	//if switching to another button. If there's a selectable element with keepSelectedOnFocusChange==true then this one stays
	//pressed even after the new element got focused
	//the keepSelectedOnFocusChange should not be used for normal buttons because then the button can't be triggered by mouse anymore.
	[SerializeField]
	private bool KeepSelectedOnFocusChange;

	//the following parameters stand for the neighbour object of the current object.
	//if they are set then these ones are taken instead of the distance calculation.
	[SerializeField]
	public GPSelectableElement UP;
	[SerializeField]
	public GPSelectableElement DOWN;
	[SerializeField]
	public GPSelectableElement LEFT;
	[SerializeField]
	public GPSelectableElement RIGHT;

	//the following parameters define the methods/event that will be triggered if the elements gets as target of the correspoding direction
	//the triggered function should be a function of the controlling object and doesn't have any parameters
	//these methods doesn't change the selection of the player. they are meant to trigger affiliated actions like
	//displaying informations of the navgiating direction.
	[SerializeField]
	public EventDelegate NotifyOnGamepadUP;
	
	[SerializeField]
	public EventDelegate NotifyOnGamepadDOWN;
	
	[SerializeField]
	public EventDelegate NotifyOnGamepadLEFT;
	
	[SerializeField]
	public EventDelegate NotifyOnGamepadRIGHT;

	//the following methods define what happens if the element gets focus by navigation (onSelect), loses the focus (onLeave) or
	//is clicked by the gamepad (onClick).
	//by default, the click event will trigger the execute of all event-delegates of the given UIButton (if exists).
	//if no function is assigned to the event-delegates of the onClick event, it will simulate the mouse click above the element/button
	//so that there's no need to assign an function to every single button element.
	
	[SerializeField]
	public EventDelegate NotifyOnGamepadSelect;
	[SerializeField]
	public EventDelegate NotifyOnGamepadLeave;

	[SerializeField]
	public EventDelegate NotifyOnGamepadClick;
	
	/// <summary>
	/// Gets the sprite for the highlighting.
	/// </summary>
	/// <returns>The sprite name.</returns>
	public string GetHighlightSpriteName(){
		return HighlightSpriteName;
	}

	/// <summary>
	/// Gets the desired highlight target.
	/// </summary>
	/// <returns>The highlight target.</returns>
	public Transform GetHighlightTarget(){
		// With no target set, the highlight falls back to this element.
		if(HighlightTarget==null)
			return transform;
		else
			return HighlightTarget;
	}

	/// <summary>
	/// Determines whether this element is selected.
	/// </summary>
	/// <returns><c>true</c> if this instance is selected; otherwise, <c>false</c>.</returns>
	public bool IsSelected(){
		return isSelected;
	}

	//the highlight tween, just initiate when the first object gets selected to save memory
	private TweenScale highlightTween;

	//stands for the local selection status
	private bool isSelected=false;

	//creates the pulsing scale tween once (disabled until used)
	private void CreateHighlightTween(){
		// Created once. The pulse is based on the scale at creation time: at scale 1 it loops
		// between 0.975 and 1.025 every 0.2 s.
		if(highlightTween!=null)
			return;

		highlightTween=gameObject.AddComponent<TweenScale>();
		highlightTween.style=UITweener.Style.Loop;
		highlightTween.from=transform.localScale*0.975f;
		highlightTween.to=transform.localScale*1.025f;
		highlightTween.duration=0.2f;
		highlightTween.enabled=false;
	}

	//trigeert all the actions of the element like setting it to clickable (watch out for other parameters and flaws).
	//if no event delegate is assigned to the click event, then the click is simulated via script by the call function of the controller
	public void GPOnClick(){
		var uiButton=GetComponent<UIButton>();
		

		// The button's own onClick handlers only stand in when no click delegate has a target.
		// NotifyOnGamepadClick.Execute runs afterwards in both cases.
		if(NotifyOnGamepadClick.target==null){
			//if no event delegate is assiged then the reaction on the click is simulated
			if(uiButton!=null){
				//uiButton exists
				foreach(EventDelegate current in uiButton.onClick){
					current.Execute();
				}
				if (uiButton.gameObject.tag!="Button_Category"){
                   // Category Buttons in customization stay pressed after being clicked
                     uiButton.SetState(UIButtonColor.State.Normal,false);
				}

			}else{	
	            // maybe worldMapButton
	            var worldMapButton = GetComponent<WorldMapButton>();
	            if (worldMapButton != null) {
	                // The world map button is only triggered while no UIButton press is in
	                // progress.
	                if (!UIButton.buttonIsPressed)
	                    worldMapButton.OnMouseUpAsButton();
	            }
	        }
		}
		
		NotifyOnGamepadClick.Execute();
	}

	public void GPOnPress(bool isPressed = false) {
		// A negative ID means no gamepad is active, and then no press state is shown.
		if (InputController.ActiveJoystickID < 0) {
			return;
		}

		var uiButton = GetComponent<UIButton>();
		if(uiButton!=null && uiButton.isEnabled){
			//uiButton exists

			if(isPressed){
				uiButton.SetState(UIButtonColor.State.Pressed,false);
			}

		}

	}

	//function called when the controller assings the focus to the button. reacts on if the given element is highlighed
	public void SetSelected(bool select){
		
		isSelected=select;

		if(GetComponent<WorldMapLevel>()!=null){
			var child = transform.Find("GC_Highlight").gameObject;
		
			if(isSelected){
				child.SetActive(true);
				var tweenCol = child.GetComponent<TweenColor>();
				tweenCol.tweenFactor = 0.3f;
				tweenCol.PlayForward();
			}else{
				child.SetActive(false);
				// A deselected world map level returns here, so NotifyOnGamepadLeave and the
				// button reset below don't run for it.
				return;
			}
		}


		// bounty ghostie panel is the only that has highlight implemented in the backstage/ ghost box elements
		// skip for others. Use world map highlight instead 
		if (isSelected) {
			// The click sound only plays when focus moves to a different element, not when the
			// same one is selected again.
			if (PanelsController.Instance.GamepadController.lastSelectedElement != this) {
				AudioController.Instance.PlaySound(SoundClip.ButtonClick, 0.75f, 0 ,0.66f);
			}

			//if scroll-view exists then center on the element
			if(ScrollView!=null){
				// The scroll view needs a UICenterOnChild. It is switched on only for this call,
				// with springStrength 3, and switched off again afterwards.
				UICenterOnChild centerOn=ScrollView.GetComponent<UICenterOnChild>();
				centerOn.enabled=true;
				centerOn.springStrength=3;
				centerOn.CenterOn(transform);
				centerOn.enabled=false;
			}
			
			NotifyOnGamepadSelect.Execute();
			
		}else{
			NotifyOnGamepadLeave.Execute();
		}


		var uiButton=GetComponent<UIButton>();
		
		//when having a button (for example TAB) with fix press state then use this on focus chance:
		//^the button stays pressed even if the player selects another button
		if(uiButton!=null && uiButton.state!=UIButtonColor.State.Normal && !KeepSelectedOnFocusChange){
			uiButton.SetState(UIButtonColor.State.Normal,false);
		}

		if (GetComponent<WorldMapLevel>() != null) {
			var child = transform.Find("GC_Highlight").gameObject;

			if (isSelected) {
				child.SetActive(true);
				var tweenCol = child.GetComponent<TweenColor>();
				tweenCol.tweenFactor = 0.3f;
				tweenCol.PlayForward();
			} else {
				child.SetActive(false);
			}
		}

	}

	//function for getting the configurated neighbour of the given element/button in the defined direction
	public GPSelectableElement GetNeighbour(Neighbour neighbour) {
		GPSelectableElement ret = null;
		// The direction's notify delegate always runs, even when no neighbour is set or the
		// neighbour is rejected below.
		switch (neighbour) {
			case Neighbour.Left:
				NotifyOnGamepadLEFT.Execute();
				ret = LEFT;
				break;
			case Neighbour.Right:
				NotifyOnGamepadRIGHT.Execute();
				ret = RIGHT;
				break;
			case Neighbour.Up:
				NotifyOnGamepadUP.Execute();
				ret = UP;
				break;
			case Neighbour.Down:
				NotifyOnGamepadDOWN.Execute();
				ret = DOWN;
				break;
		}

		// A neighbour that is a disabled world map level counts as having no neighbour.
		if (ret!=null) {
            var worldMapLevel = ret.GetComponent<WorldMapLevel>();
			if (worldMapLevel != null && worldMapLevel.IsDisabled())
				return null;
		}

		return ret;
	}
	
	public enum Neighbour {Up,Down,Left,Right};

}
