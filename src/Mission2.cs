/// <summary>
/// Grab ropes.
/// </summary>
[AutoDiscoverMission]
public class Mission2 : CountingMission {

	/// <summary>
	/// Any touch report counts, and a rope is the only target a touch can have.
	/// </summary>
	protected override bool Counts (MissionInformation info) {
		return info is MissionInfo.MissionTouchInfo;
	}

	public override string GetAnalyticsName () {
		return "GRAB_ROPES";
	}
}
