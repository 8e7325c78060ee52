/*
 * Adds view and event tracking to the backend connector, and AnalyticsManager forwards its calls
 * to a subclass such as the logging dummy.
 */
namespace miberen
{
public abstract class AnalyticsConnector : AbstractBackendConnector
{
  public AnalyticsConnector( string moduleIdentifier, string moduleType, string moduleClass ) : base( moduleIdentifier, moduleType, moduleClass )
  {}

  public abstract void TrackView( string view );

  public abstract void TrackEvent( string category, string action, string label );
}
}
