/*
 * Billing connector that needs no store: each request answers at once by queuing a native message
 * back to BillingManager. It reports purchases as unsupported, ends item information with nothing
 * added, fails every purchase with ERROR_DEVELOPER_ERROR, and does nothing on restore.
 */
using System;
using galrerel;

namespace miberen
{
public class BillingBackendDummy : BillingConnector
{
  public BillingBackendDummy( string moduleIdentifier ) : base( moduleIdentifier, "dummy", String.Empty )
  {}
  public override bool Init()
  {
    return true;
  }
  public override void Dispose()
  {}
  public override void RequestInAppPurchaseAvailable()
  {
    // BillingManager parses the "0" argument as false.
    NativeMessageHandler.CreateMessage( BillingManager.Instance, (int) BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_INAPP_PURCHASE_SUPPORTED, ModuleIdentifier, "0" );
  }
  public override void RequestItemInformation()
  {
    NativeMessageHandler.CreateMessage( BillingManager.Instance, (int) BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_RECEIVED_ITEM_INFORMATION_FINISHED, ModuleIdentifier );
  }
  public override void RequestRestoreTransactions()
  {}
  public override void RequestPurchase( string itemIdentifier )
  {
    int errorCode = (int) BillingManager.Error.ERROR_DEVELOPER_ERROR;
    NativeMessageHandler.CreateMessage( BillingManager.Instance, (int) BillingConnector.CallbackMethods.CALLBACK_FIRE_ON_FAILED_TRANSACTION, ModuleIdentifier, itemIdentifier, errorCode.ToString() );
  }
}
}
