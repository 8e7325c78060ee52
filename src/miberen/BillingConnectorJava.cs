/*
 * Android connector that forwards every request to a Java class through static calls, passing
 * ModuleIdentifier so results come back for the right module. The Java class handle and a
 * connector count are static and shared by all instances. The first connector constructed
 * configures the Java side with a proxy of BillingManager.
 */
using System;
using galrerel;
using AndroidJni = UnityEngine.AndroidJNI;
using AndroidJavaClass = UnityEngine.AndroidJavaClass;
using AndroidJavaObject = UnityEngine.AndroidJavaObject;

namespace miberen
{
internal class BillingConnectorJava : BillingConnector
{
  private static AndroidJavaClass sManagerClass = null;
  private static int sConnectorCount = 0;
  public BillingConnectorJava( string moduleIdentifier, string moduleType, string moduleClass ) : base( moduleIdentifier, moduleType, moduleClass )
  {
    ConfigureStaticData();
  }
  public static void ConfigureStaticData()
  {
    if ( sManagerClass == null ) {
      sManagerClass = new AndroidJavaClass( "com.hg.android.cocos2dx.galrerel.BillingManager" );
    }
    // Configure runs only while the count is zero, so later connectors reuse the same Java-side
    // setup.
    if ( sConnectorCount == 0 ) {
      sManagerClass.CallStatic( "configure", NativeProxy.Create( AbstractManager< BillingManager, BillingConnector, BillingManager.Delegate >.Instance ) );
    }
    ++sConnectorCount;
  }
  public static void DisposeStaticData()
  {
    --sConnectorCount;
  }
  public override bool Init()
  {
    // Runs first so AvailableItems is filled from the configured keys before the Java side
    // initializes. Its result is ignored, and the Java result is returned instead.
    base.Init();
    return sManagerClass.CallStatic< bool >( "init", ModuleIdentifier, ModuleClass, convertDictionary( AbstractManager< BillingManager, BillingConnector, BillingManager.Delegate >.Instance.GetBackendData( ModuleIdentifier ) ) );
  }
  public override void Dispose()
  {
    sManagerClass.CallStatic( "dispose", ModuleIdentifier );
    DisposeStaticData();
  }
  public override void RequestInAppPurchaseAvailable()
  {
    sManagerClass.CallStatic( "requestInAppPurchaseSupported", ModuleIdentifier );
  }
  public override void RequestItemInformation()
  {
    sManagerClass.CallStatic( "requestItemInformation", ModuleIdentifier );
  }
  public override void RequestRestoreTransactions()
  {
    sManagerClass.CallStatic( "requestRestorePurchases", ModuleIdentifier );
  }
  public override void RequestPurchase( string itemIdentifier )
  {
    sManagerClass.CallStatic( "requestPurchase", ModuleIdentifier, itemIdentifier );
  }
}
}
