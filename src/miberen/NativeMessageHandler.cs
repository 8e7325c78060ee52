using galrerel;

namespace miberen
{
public class NativeMessageHandler
{
  /// <summary>
  /// Delivers a message from the native side to its receiver.
  /// </summary>
  public static void CreateMessage( INativeMessageReceiver receiver, int messageIdentifier, string moduleIdentifier, params string[] messageArguments )
  {
    receiver.OnNativeMessageReceived( messageIdentifier, moduleIdentifier, messageArguments, null );
  }
}
}
