/// <summary>
/// What the game tells the hall of fame; each kind counts its target in its row of the save's hall of fame.
/// </summary>
public abstract class HOFInfo {

	private int target;

	protected HOFInfo (int target) {
		this.target = target;
	}

	protected abstract int[] Row (HallOfFameSaveData data);

	internal void Count (HallOfFameSaveData data) {
		Row(data)[target]++;
	}

	/// <summary>An obstacle the player got past.</summary>
	public class HOFDodgedInfo : HOFInfo {

		public enum Target { Bomb, Shark }

		public HOFDodgedInfo (Target target) : base((int)target) {
		}

		protected override int[] Row (HallOfFameSaveData data) {
			return data.dodged;
		}
	}

	public class HOFMiniGameInfo : HOFInfo {

		public enum Target { Plays, StringBreak }

		public HOFMiniGameInfo (Target target) : base((int)target) {
		}

		protected override int[] Row (HallOfFameSaveData data) {
			return data.minigame;
		}
	}
}
