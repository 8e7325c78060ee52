/// <summary>
/// What the game tells the hall of fame; each kind counts in its row of the save's hall of fame.
/// </summary>
public abstract class HOFInfo {

	internal abstract void Count (HallOfFameSaveData data);

	/// <summary>An obstacle the player got past.</summary>
	public class HOFDodgedInfo : HOFInfo {

		public enum Target { Bomb, Shark }

		private Target target;

		public HOFDodgedInfo (Target target) {
			this.target = target;
		}

		internal override void Count (HallOfFameSaveData data) {
			data.dodged[(int)target]++;
		}
	}

	public class HOFMiniGameInfo : HOFInfo {

		public enum Target { Plays, StringBreak }

		private Target target;

		public HOFMiniGameInfo (Target target) {
			this.target = target;
		}

		internal override void Count (HallOfFameSaveData data) {
			data.minigame[(int)target]++;
		}
	}
}
