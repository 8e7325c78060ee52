namespace galrerel
{
/// <summary>
/// What the game asks of the device it runs on.
/// </summary>
public abstract class AbstractPlatform
{
  public abstract string GetApplictionVersion();
}
}
