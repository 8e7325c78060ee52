using galrerel;

namespace miberen
{
/// <summary>
/// The platform where no native one exists: the version is the game's own.
/// </summary>
public class DummyPlatform : AbstractPlatform
{
  public override string GetApplictionVersion()
  {
    return typeof( DummyPlatform ).Assembly.GetName().Version.ToString( 3 );
  }
}
}
