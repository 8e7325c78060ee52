/*
 * Shows on a counter sprite how many items the player could buy in one shop or customization area,
 * with a tween that pulses the counter. SetCount gets the number from GetValue and writes it. On
 * zero it stops and rewinds the tween, and can hide it. Otherwise it turns the tween back on when
 * allowed. AllowTween switches between the pulsing mode and a still, pressed look.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowBuyableCount : MonoBehaviour {
	[SerializeField]
    private UILabel label;
    [SerializeField]
    private UITweener tween;
    [SerializeField] 
    private float delay;

    [SerializeField]
    private Source source;
    [SerializeField]
    private bool HideIfZero;
    [SerializeField]
    private Color pressedLabelColor;
    
	/// <summary>
	/// While false, SetCount leaves the tween disabled and IsTweening returns false.
	/// </summary>
	private bool allowTween=true;
			
	void Start () {
		if (label == null){
			label = GetComponentInChildren<UILabel>();
		}
		if (tween == null){
			tween = GetComponent<UITweener>();
		}
        // Passes -1, which for Backstage means the player's current coins.
        SetCount(-1);
	}

	private void Shop_SwitchSprite(bool pressed)
    {
        if (pressed) {
            // The pressed look uses pressedLabelColor at full alpha and the pressed counter
            // sprite.
            label.color = pressedLabelColor;
            label.alpha = 1;
            label.Update(); 
            GetComponent<UISprite>().spriteName = "spr_NewsCounterPressed02";
        } else {
            label.color = Color.white;
            GetComponent<UISprite>().spriteName =  "spr_NewsCounter02";
        }
	}
	
	/// <summary>
	/// Updates the count.
	/// </summary>
	/// <param name="comparevalue">Comparevalue.</param>
	public void UpdateCount(int comparevalue=-1){
		SetCount(comparevalue);
	}

	public float GetTweenFactor(){
		return tween.tweenFactor;
	}
	
	public void SetTweenFactor(float factor){
		tween.tweenFactor=factor;
	}
	
	public bool IsTweening(){
		// A nonzero count, or any count when HideIfZero is off, counts as tweening only while
		// tweens are allowed; the tween's enabled flag is not checked.
		if (label.text!="0" || !HideIfZero){
			if (allowTween)
				return true;
		}
		return false;
	}

	public void AllowTween(bool allow){
		allowTween=allow;
		// Disabling rewinds and stops the tween before the pressed look. Enabling recounts with
		// -1, so a nonzero count starts the pulse again.
		if (!allowTween) {
			tween.ResetToBeginning();
            tween.enabled = false;
            Shop_SwitchSprite(true);
		} else {
            SetCount();
            Shop_SwitchSprite(false);
        }
    }

    //Enum for the special cases that cannot be read from the database.
    public enum Source {
		CustFaces,
		CustHair,
		CustHats,
		CustPants,
		CustCloths,
        Customization,
		Upgrades,
        Backstage,
	};
    
    public void SetCount(int comparevalue=-1){
		int value = GetValue(comparevalue);
		label.text=value.ToString();
		if (value==0){
			tween.enabled=false;
			tween.ResetToBeginning();
			// The tween's GameObject is hidden, and it can be another object than this one.
			if (HideIfZero){
				tween.gameObject.SetActive(false);
			}		
		}else{
			if (allowTween)
				tween.enabled=true;
			if (HideIfZero){
				tween.gameObject.SetActive(true);
			}
		}
	}
	
	private int GetValue(int comparevalue=-1){
		int amount = 0;

		// Each source maps to one query. The category sources pass false as the third argument,
		// and Backstage adds buyable customization items to buyable upgrades.
		switch (source) {
		case Source.CustFaces:
			amount=PanelsController.Instance.Customization.GetAmountOfBuyableItemsInCategory(GameController.ItemType.Faces,comparevalue,false);
			break;
		case Source.CustHair:
			amount=PanelsController.Instance.Customization.GetAmountOfBuyableItemsInCategory(GameController.ItemType.Hair,comparevalue,false);
			break;
		case Source.CustHats:
			amount=PanelsController.Instance.Customization.GetAmountOfBuyableItemsInCategory(GameController.ItemType.Hats,comparevalue,false);
			break;
		case Source.CustPants:
			amount=PanelsController.Instance.Customization.GetAmountOfBuyableItemsInCategory(GameController.ItemType.Pants,comparevalue,false);
			break;
		case Source.CustCloths:
			amount=PanelsController.Instance.Customization.GetAmountOfBuyableItemsInCategory(GameController.ItemType.Shirts,comparevalue,false);
			break;
		case Source.Customization:
			amount=PanelsController.Instance.Customization.GetAmountOfBuyableItems(comparevalue);
			break;
		case Source.Upgrades:
			amount=PanelsController.Instance.Upgrade.GetAmountOfBuyableUpgrades(comparevalue);
			break;
        /* Not including Gadgets because there are no gadget upgrades atm */
        case Source.Backstage:
            amount = GetAmountOfBuyableItems(comparevalue);
            amount += GetAmountOfBuyableUpgrades();
            break;
        }

        return amount;
	}

    private static int GetAmountOfBuyableItems(int compareValue = -1)
    {
        if (compareValue == -1)
            compareValue = GameController.Instance.GetPlayerCoins();
        int count = 0;
        List<DBItem> allItems = Utilities.GetCustomizationDBItems(GameController.Instance.GetPlayerGender());
        List<ShoppedItemClass> shoppedItems = GameController.Instance.GetSaveDataContainer().playerSaveData.shoppedItems;

        // Counts items that have a saved entry with status 1 and a price at or below compareValue;
        // with 100 coins, such entries priced 80 and 120 give 1.
        foreach (var current in allItems) {
            // find the respective shoppedItemClass for the DbItem
            var shoppedItem = shoppedItems.Find(x => x.code == current.code);
            if (shoppedItem == null) {
                continue;
            }

            //Item is not bought yet
            if (shoppedItem.status != 1) { continue; }

            if (current.GetItemType().price > compareValue) { continue; }

            count++;
        }

        return count;
    }

    private static int GetAmountOfBuyableUpgrades()
    {
        return UpgradeContainer.BuyableCount();
    }

}
