/// <summary>
/// Dodge obstacles: gaps, bombs and sharks the player got past.
/// </summary>
[AutoDiscoverMission]
public class Mission1 : CountingMission {

	protected override bool Counts (MissionInformation info) {
		return info is MissionInfo.MissionMissInfo;
	}

	public override string GetAnalyticsName () {
		return "DODGE_OBSTACLES";
	}
}
