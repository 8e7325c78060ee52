using System.Collections.Generic;

/// <summary>
/// Counts what the game sends in the save's achievements, one entry per target, with each value sent.
/// </summary>
public class AchievementController {

	public static AchievementController instance = new AchievementController();

	public void SendInfo (AchievementInfo.AchievementSendInfo info) {
		List<AchievementSaveData.AchievementSaveItem> achievements = GameController.Instance.GetSaveDataContainer().achievementSaveData.achievements;
		AchievementSaveData.AchievementSaveItem item = achievements.Find(a => a.ID == info.target.ToString());
		if (item == null) {
			item = new AchievementSaveData.AchievementSaveItem(info.target.ToString(), 0, 0);
			item.Etc = new List<float>();
			achievements.Add(item);
		}
		item.Progress++;
		item.Etc.Add(info.value);
	}
}
