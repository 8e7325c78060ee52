using System.Collections.Generic;

/// <summary>
/// A mission that counts up to its goal, the level's x value. It counts only while the game runs and no
/// tutorial does.
/// </summary>
public abstract class CountingMission : Mission {

	protected int goal = 1;
	protected int count;

	public override void Init (int xValue = 0) {
		goal = xValue > 0 ? xValue : 1;
		SetMissionName(goal.ToString());
		base.Init(xValue);
	}

	protected abstract bool Counts (MissionInformation info);

	public override void SendInfo (MissionInformation info) {
		if (GameController.Instance.State() != GameController.GameState.Game || TutorialController.Instance.IsActive() || !Counts(info))
			return;
		count++;
		SetProgress(count * 100f / goal);
	}

	public override string GetIconDescription () {
		return (IsComplete() ? goal : count) + "/" + goal;
	}

	public override void ClearMission () {
		count = 0;
		base.ClearMission();
	}

	public override void Reset () {
		count = 0;
		base.Reset();
	}

	public override List<object> Save () {
		return new List<object> { count };
	}

	public override void Load (List<object> objects) {
		if (objects.Count > 0)
			count = (int)objects[0];
	}
}
