using System;
using UnityEngine;

namespace miberen
{
/// <summary>
/// Analytics where no native backend exists: what is tracked goes to the log.
/// </summary>
public class AnalyticsBackendDummy : AnalyticsConnector
{
  public AnalyticsBackendDummy( string moduleIdentifier ) : base( moduleIdentifier, "dummy", String.Empty )
  {}
  public override bool Init()
  {
    return true;
  }
  public override void Dispose()
  {}
  public override void TrackView( string view )
  {
    Debug.Log( "Analytics view: " + view );
  }
  public override void TrackEvent( string category, string action, string label )
  {
    Debug.Log( "Analytics event: " + category + " " + action + " " + label );
  }
}
}
