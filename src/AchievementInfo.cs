/// <summary>
/// What the game tells the achievements.
/// </summary>
public static class AchievementInfo {

	public class AchievementSendInfo {

		public enum Target { MissionCompleted }

		public Target target;
		public float value;

		public AchievementSendInfo (Target target, float value) {
			this.target = target;
			this.value = value;
		}
	}
}
