/*
 * Base for billing connectors: it holds the items a module offers and fills them in Init from the
 * manager's backend data. Names and prices are added later as item information arrives through
 * BillingManager. Subclasses supply the four request methods.
 */
using System;
using System.Collections.Generic;
using galrerel;
using D = System.Diagnostics.Debug;

namespace miberen
{
public abstract class BillingConnector : AbstractBackendConnector
{
  /// <summary>
  /// BillingManager.OnNativeMessageReceived casts these values straight from the message
  /// identifier, so they must match what the native side sends.
  /// </summary>
  public enum CallbackMethods
  {
    CALLBACK_FIRE_ON_COMPLETE_TRANSACTION = 0,
    CALLBACK_FIRE_ON_FAILED_TRANSACTION = 1,
    CALLBACK_FIRE_ON_RESTORE_TRANSACTION = 2,
    CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED = 3,
    CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED = 4,
    CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION = 5,
  }
  public Dictionary< string, BillingManager.PurchaseItem > AvailableItems { get; private set; }

  public abstract void RequestInAppPurchaseAvailable();

  public abstract void RequestItemInformation();

  public abstract void RequestRestoreTransactions();

  public abstract void RequestPurchase( string itemIdentifier );

  public BillingConnector( string moduleIdentifier, string moduleType, string moduleClass ) : base( moduleIdentifier, moduleType, moduleClass )
  {
    AvailableItems = new Dictionary< string, BillingManager.PurchaseItem >();
  }

  public override bool Init()
  {
    //read consumable items
    int i = 0;
    // Reads keys ending in .0, .1 and so on, and stops at the first missing or empty one. With .0,
    // .1 and .3 set, only two items load.
    while ( true ) {
      string propertyName = BillingManager.BACKEND_KEY_CONSUMABLE_ITEM + "." + i;
      string itemIdentifier = Utility.GetStringProperty( propertyName, BillingManager.Instance.GetBackendData( ModuleIdentifier ), null );
      if ( String.IsNullOrEmpty( itemIdentifier ) ) {
        break;
      }
      BillingManager.PurchaseItem item = new BillingManager.PurchaseItem( itemIdentifier, true );
      // Add throws on an identifier already present, including one listed as both consumable and
      // managed.
      AvailableItems.Add( itemIdentifier, item );
      ++i;
    }

    //read managed items
    i = 0;
    while ( true ) {
      string propertyName = BillingManager.BACKEND_KEY_MANAGED_ITEM + "." + i;
      string itemIdentifier = Utility.GetStringProperty( propertyName, BillingManager.Instance.GetBackendData( ModuleIdentifier ), null );
      if ( String.IsNullOrEmpty( itemIdentifier ) ) {
        break;
      }
      BillingManager.PurchaseItem item = new BillingManager.PurchaseItem( itemIdentifier, false );
      AvailableItems.Add( itemIdentifier, item );
      ++i;
    }

    return true;
  }

  /** Sets missing information about an item. */
  public void fireOnAddItemInformation( string itemIdentifier, string itemName, string itemPrice )
  {
    BillingManager.PurchaseItem item = null;
    // Identifiers that Init did not load are ignored, so only known items get a name and price.
    if ( AvailableItems.TryGetValue( itemIdentifier, out item ) ) {
      item.setItemName( itemName );
      item.setItemPrice( itemPrice );
    }
  }
}
}
