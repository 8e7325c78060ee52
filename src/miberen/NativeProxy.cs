using galrerel;
using UnityEngine;

namespace miberen
{
/// <summary>
/// The receiver as the Java side sees it: each message the native manager sends is handed on.
/// </summary>
public class NativeProxy : AndroidJavaProxy
{
  private INativeMessageReceiver receiver;

  private NativeProxy( INativeMessageReceiver receiver ) : base( "galrerel.NativeMessageReceiver" )
  {
    this.receiver = receiver;
  }

  public static NativeProxy Create( INativeMessageReceiver receiver )
  {
    return new NativeProxy( receiver );
  }

  public void onNativeMessage( int messageIdentifier, string moduleIdentifier, string[] messageArguments )
  {
    NativeMessageHandler.CreateMessage( receiver, messageIdentifier, moduleIdentifier, messageArguments );
  }
}
}
