using System;
using System.Collections.Generic;
using miberen;

namespace galrerel
{
/**
 * This manager handles billing communication with the platform store.
 */
[Plugin]
public class BillingManager : AbstractManager< BillingManager, BillingConnector, BillingManager.Delegate >, INativeMessageReceiver
{
  public BillingManager()
  {
  }
  /** Interface for receiving feedback from the billing manager about in-app purchases. */
  public interface Delegate
  {
    /** Will be called after the request to ask whether in-app purchase is supported. */
    void OnInAppPurchaseAvailable(string moduleIdentifier, bool inAppPurchaseAvailable);
    /** Will be called if the purchase was successful. */
    void OnPurchaseSuccess(string moduleIdentifier, PurchaseInfo info);
    /** Will be called if some purchase was restored. Depending on the platform the callback will be called for each purchase - or - if purchases are consumed the callback might be only called the first time for every purchase. */
    void OnPurchaseRestored(string moduleIdentifier, PurchaseInfo info);
    /** Will be called on purchase failures. */
    void OnPurchaseFailure(string moduleIdentifier, PurchaseInfo info);
    /**
     * Will be called if the list of product information has been received from
     * the backend. This list may be empty.
     */
    void OnReceivedProductInformation(string moduleIdentifier);
  }
  /** Class contains the data of a complete purchase. */
  public class PurchaseInfo
  {
    /// <summary>
    /// Store identifier of the item; filled from the first message argument for every callback
    /// kind.
    /// </summary>
    public string itemIdentifier;
    /// <summary>
    /// Defaults to ERROR_NO_ERROR, so only the failure callback carries another value.
    /// </summary>
    public Error errorCode;
    /// <summary>
    /// Zero for failures; for completed and restored purchases it is parsed from the second message
    /// argument.
    /// </summary>
    public int quantity;
    public PurchaseInfo()
    {
      errorCode = Error.ERROR_NO_ERROR;
      quantity = 0;
    }
  }
  /* Class contains the data of a purchase item. */
  public class PurchaseItem
  {
    /** Private member */
    private string itemIdentifier_;
    /// <summary>
    /// True for entries read from the consumable keys, false for the managed keys.
    /// </summary>
    private bool isConsumeable_;
    /// <summary>
    /// Name and price stay empty until the store sends item information for this identifier.
    /// </summary>
    private string itemName_;
    private string itemPrice_;
    public PurchaseItem( string itemIdentifier, bool isConsumeable )
    {
      itemIdentifier_ = itemIdentifier;
      isConsumeable_ = isConsumeable;
      itemName_ = string.Empty;
      itemPrice_ = string.Empty;
    }
    /** Method returns the private member itemIdentifier. */
    public string getItemIdentifier()
    {
      return itemIdentifier_;
    }
    /** Method returns the private member isConsumeable. */
    public bool getIsConsumeable()
    {
      return isConsumeable_;
    }
    /** Method returns the private member itemName. */
    public string getItemName()
    {
      return itemName_;
    }
    /** Method sets the private member itemName. */
    public void setItemName( string itemName )
    {
      itemName_ = itemName;
    }
    /** Method returns the private member itemPrice. */
    public string getItemPrice()
    {
      return itemPrice_;
    }
    /** Method sets the private member itemPrice. */
    public void setItemPrice( string itemPrice )
    {
      itemPrice_ = itemPrice;
    }
  }
  /** Plugin specific error code. It is used to categorize the error and encapsulates effort to categorize error codes delivered by specific stores. */ 
  public enum Error
  {
    ERROR_NO_ERROR = 0,
    ERROR_USER_CANCELED = 1,
    ERROR_NETWORK_ERROR = 2,
    ERROR_BILLING_NOT_SUPPORTED = 3,
    ERROR_ITEM_UNAVAILABLE = 4,
    ERROR_DEVELOPER_ERROR = 5,
    ERROR_ITEM_ALREADY_OWNED = 6,
    ERROR_ITEM_NOT_OWNED = 7,
    ERROR_UNKNOWN = 8
  };
  #region API CALLS
  /** Will prompt the registered delegate objects whether in-app purchases are available. */
  public void RequestInAppPurchaseAvailable( string moduleIdentifier = null )
  {
    // Every request is silently dropped before initialization or when no module matches the
    // identifier, so no delegate callback follows.
    if ( IsInitialized == true ) {
      BillingConnector module = GetModule( moduleIdentifier );
      if ( module != null ) {
        module.RequestInAppPurchaseAvailable();
      }
    }
  }
  /** Will request a restore of regarded transactions. */
  public void RequestRestoreTransactions( string moduleIdentifier = null )
  {
    if ( IsInitialized == true ) {
      BillingConnector module = GetModule( moduleIdentifier );
      if ( module != null ) {
        module.RequestRestoreTransactions();
      }
    }
  }
  /** Will start a purchase process for the item with the given itemIdentifier. */
  public void RequestPurchase( string itemId, string moduleIdentifier = null )
  {
    if ( IsInitialized == true ) {
      BillingConnector module = GetModule( moduleIdentifier );
      if ( module != null ) {
        module.RequestPurchase( itemId );
      }
    }
  }
  /** Will request some information about available items. */
  public void RequestItemInformation( string moduleIdentifier = null )
  {
    if ( IsInitialized == true ) {
      BillingConnector module = GetModule( moduleIdentifier );
      if ( module != null ) {
        module.RequestItemInformation();
      }
    }
  }
  /// <summary>
  /// Returns the connector's live dictionary, so item names and prices filled in later show up in
  /// it; before initialization a fresh empty dictionary is returned instead.
  /// </summary>
  public Dictionary< string, PurchaseItem > GetAvailableItems( string moduleIdentifier = null )
  {
    if ( IsInitialized == true ) {
      BillingConnector module = GetModule( moduleIdentifier );
      if ( module != null ) {
        return module.AvailableItems;
      }
    }
    return new Dictionary< string, PurchaseItem >();
  }
  #endregion
  // Plugin configuration constants
  public const string BACKEND_KEY_CONSUMABLE_ITEM = "billingmanager.consumable.item";
  /// <summary>
  /// Items are read as this key plus ".0", ".1" and so on until the first missing or empty index.
  /// </summary>
  public const string BACKEND_KEY_MANAGED_ITEM = "billingmanager.managed.item";
  /** This method will be called to register the current module as a plugin. */
  public static void RegisterPlugin()
  {
    PluginRegistry.RegisterPlugin( new PluginDescriptor( "BillingManager", "1.0.0", string.Empty ) );
  }
  /**
   * This method gets called by the NativeMessageHandler on receipt of a native
   * message.
   */
  public void OnNativeMessageReceived( int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData )
  {
    // The message identifier must match a BillingConnector.CallbackMethods value; unknown values
    // match no case and are ignored.
    BillingConnector.CallbackMethods method = (BillingConnector.CallbackMethods) messageIdentifier;
    switch ( method ) {
      case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_COMPLETE_TRANSACTION: {
        PurchaseInfo info = new PurchaseInfo();
        info.itemIdentifier = messageArguments[ 0 ];
        // int.Parse throws on a missing or non-numeric argument, so the native side must always
        // send the quantity as text.
        info.quantity = int.Parse( messageArguments[ 1 ] );
        info.errorCode = Error.ERROR_NO_ERROR;
        List< Delegate > delegates = GetDelegates( moduleIdentifier );
        for ( int i = 0, count = delegates.Count; i < count; ++i ) {
          delegates[ i ].OnPurchaseSuccess( moduleIdentifier, info );
        }
        break;
      }
      case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_FAILED_TRANSACTION: {
        PurchaseInfo info = new PurchaseInfo();
        info.itemIdentifier = messageArguments[ 0 ];
        // The second argument is cast to Error without a range check; a value outside 0 to 8
        // reaches delegates as an unnamed enum value.
        info.errorCode = (Error) int.Parse( messageArguments[ 1 ] );
        info.quantity = 0;
        List< Delegate > delegates = GetDelegates( moduleIdentifier );
        for ( int i = 0, count = delegates.Count; i < count; ++i ) {
          delegates[ i ].OnPurchaseFailure( moduleIdentifier, info );
        }
        break;
      }
      case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RESTORE_TRANSACTION: {
        // This callback returns either one call for ALL purchases in consumeable mode or one call for EVERY transaction in non-consumeable mode.
        PurchaseInfo info = new PurchaseInfo();
        info.itemIdentifier = messageArguments[ 0 ];
        info.quantity = int.Parse( messageArguments[ 1 ] );
        info.errorCode = Error.ERROR_NO_ERROR;
        List< Delegate > delegates = GetDelegates( moduleIdentifier );
        for ( int i = 0, count = delegates.Count; i < count; ++i ) {
          delegates[ i ].OnPurchaseRestored( moduleIdentifier, info );
        }
        break;
      }
      case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED: {
        // Any nonzero number means supported; for example "0" gives false and "1" or "2" give
        // true.
        bool inAppPurchaseSupported = int.Parse( messageArguments[ 0 ] ) == 0 ? false : true;
        List< Delegate > delegates = GetDelegates( moduleIdentifier );
        for ( int i = 0, count = delegates.Count; i < count; ++i ) {
          delegates[ i ].OnInAppPurchaseAvailable( moduleIdentifier, inAppPurchaseSupported );
        }
        break;
      }
      // Item information arrives as one message per item and only updates the stored entry;
      // delegates are told once the separate finished message comes.
      case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION: {
        string itemIdentifier = messageArguments[ 0 ];
        string itemName = messageArguments[ 1 ];
        string itemPrice = messageArguments[ 2 ];
        BillingConnector module = GetModule( moduleIdentifier );
        if ( module != null ) {
          // Identifiers not already in AvailableItems are ignored, so only configured items get a
          // name and price.
          module.fireOnAddItemInformation( itemIdentifier, itemName, itemPrice );
        }
        break;
      }
      case BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED: {
        List< Delegate > delegates = GetDelegates( moduleIdentifier );
        for ( int i = 0, count = delegates.Count; i < count; ++i ) {
          delegates[ i ].OnReceivedProductInformation( moduleIdentifier );
        }
        break;
      }
    }
  }
  /// <summary>
  /// Used for modules that have no native backend, such as in the editor.
  /// </summary>
  protected override BillingConnector CreateDummyConnector( string moduleIdentifier ) {
    return new BillingBackendDummy( moduleIdentifier );
  }
}
}
