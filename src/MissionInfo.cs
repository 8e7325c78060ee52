/// <summary>
/// The kinds of mission information the runner's obstacles send.
/// </summary>
public static class MissionInfo {

	/// <summary>An obstacle the player got past without touching it.</summary>
	public class MissionMissInfo : MissionInformation {

		public enum Target { Gap, Bomb, Shark }

		public Target target;
		public object[] args;

		public MissionMissInfo (Target target, params object[] args) {
			this.target = target;
			this.args = args;
		}
	}

	/// <summary>Something the player touched.</summary>
	public class MissionTouchInfo : MissionInformation {

		public enum Target { Rope }

		public Target target;

		public MissionTouchInfo (Target target) {
			this.target = target;
		}
	}
}
