/*
 * Passes tracked views and events to one analytics connector: the named module's, or else the
 * first that initialised. Where no native connector exists, the logging dummy stands in.
 */
using miberen;

namespace galrerel
{
/// <summary>
/// Sends the views and events the game tracks to its analytics module.
/// </summary>
public class AnalyticsManager : AbstractManager< AnalyticsManager, AnalyticsConnector, object >
{
  public void TrackView( string view, string moduleIdentifier = null )
  {
    // Calls made before Initialize, or calls naming an unknown module, are dropped rather than
    // queued.
    AnalyticsConnector module = IsInitialized ? GetModule( moduleIdentifier ) : null;
    if ( module != null ) module.TrackView( view );
  }

  public void TrackEvent( string category, string action, string label, string moduleIdentifier = null )
  {
    AnalyticsConnector module = IsInitialized ? GetModule( moduleIdentifier ) : null;
    if ( module != null ) module.TrackEvent( category, action, label );
  }

  protected override AnalyticsConnector CreateDummyConnector( string moduleIdentifier )
  {
    return new AnalyticsBackendDummy( moduleIdentifier );
  }
}
}
