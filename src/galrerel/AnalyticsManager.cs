using miberen;

namespace galrerel
{
/// <summary>
/// Holds the modules and backend data its configuration sets.
/// </summary>
public class AnalyticsManager : AbstractManager< AnalyticsManager, AbstractBackendConnector, object >
{
}
}
