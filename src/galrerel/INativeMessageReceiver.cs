namespace galrerel
{
/// <summary>
/// Receives the messages the native side of a plug-in sends.
/// </summary>
public interface INativeMessageReceiver
{
  void OnNativeMessageReceived( int messageIdentifier, string moduleIdentifier, string[] messageArguments, byte[] binaryData );
}
}
