/*
 * Drives mission tracking through a started game. Run picks a level from DB category 4 by its
 * code, and StartRunning makes the stage player start, after which the test reads the
 * MissionController's active slots. Mission events are fed in with SendInfo. EndRun is the step
 * that writes progress, completion flags, achievements and stars into the save data that the next
 * StartRunning reads back. The game and controller fields persist across Run calls within one
 * test, so a test can switch levels while keeping the same save data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
	GameController game;
	MissionController missions;

	// Starts the game on a level and runs, as the stage's player does when the run starts.
	List<Mission> Run (int level)
	{
		// Reusing a started game keeps its save data, so one test can end a run on one level and
		// then run another.
		if (game == null)
			game = StartGame ();
		missions = MissionController.instance;
		game.CurrentLevel = DB.instance.GetCategory (4).items.Find (i => i.code == level);
		return StartRunning ();
	}

	List<Mission> StartRunning ()
	{
		(Object.FindObjectsOfType<PlayerControl_Stage> ().Length > 0 ? Object.FindObjectsOfType<PlayerControl_Stage> () [0] : Make ("Player").AddComponent<PlayerControl_Stage> ()).StartRunning ();
		return missions.GetActiveMissions ();
	}

	static MissionInfo.MissionMissInfo Miss { get { return new MissionInfo.MissionMissInfo (MissionInfo.MissionMissInfo.Target.Bomb); } }
	static MissionInfo.MissionTouchInfo Rope { get { return new MissionInfo.MissionTouchInfo (MissionInfo.MissionTouchInfo.Target.Rope); } }

	[Fact]
	public void StoryMissionsCompleteAndAreRecorded ()
	{
		game = StartGame ();
		GameObject toast = Make ("Toast");
		toast.AddComponent<UIWidget> ();
		toast.AddComponent<TweenOffset> ().enabled = false;
		UILabel label = Make ("Description", toast).AddComponent<UILabel> ();
		toast.AddComponent<GameNotification> ();
		Host.Step ();
		game.CurrentLevel = DB.instance.GetCategory (4).items [0];
		// With this save flag off, the second mission starts complete at 2/2; after EndRun the
		// first mission's flag reads false too, which is how its completion is recorded.
		game.GetCurrentLevelData ().missions [1].priority.availability = false;

		List<Mission> active = Run (3001);
		Assert.Equal (new[] { 1, 2 }, new[] { active [0].GetID (), active [1].GetID () });
		// This level sets up only two missions, so the third slot is empty.
		Assert.Null (active [2]);
		Assert.Equal ("Dodge 3 obstacles", active [0].GetName ());
		Assert.True (active [1].IsComplete () && !active [0].IsComplete ());
		Assert.Equal ("2/2", active [1].GetIconDescription ());
		for (int i = 0; i < 3; i++)
			missions.SendInfo (Miss);
		Assert.True (active [0].IsComplete ());
		Assert.Equal ("Dodge 3 obstacles", label.text);

		game.EndRun ();
		// EndRun records completion: mission 1 counts as done, an achievement gets progress 1, and
		// the two finished missions give 2 stars.
		Assert.True (missions.MissionCompleted (1));
		Assert.False (game.GetCurrentLevelData ().missions [0].priority.availability);
		AchievementSaveData.AchievementSaveItem achievement = game.GetSaveDataContainer ().achievementSaveData.achievements [0];
		Assert.Equal (new object[] { "MissionCompleted", 1 }, new object[] { achievement.ID, achievement.Progress });
		Assert.Equal (2, game.GetStarCount ());
	}

	[Fact]
	public void EndlessMissionsKeepTheirSlotsAndProgress ()
	{
		List<Mission> active = Run (3101);
		Assert.Equal (new[] { 1, 2 }, new[] { active [0].GetID (), active [1].GetID () });
		// A gap miss and a bomb miss both count for slot 0, and 2 of 5 is saved as progress 40
		// with count 2.
		missions.SendInfo (new MissionInfo.MissionMissInfo (MissionInfo.MissionMissInfo.Target.Gap, new object[0]));
		missions.SendInfo (Miss);
		game.EndRun ();
		LevelSaveData data = game.GetCurrentLevelData ();
		Assert.Equal (new List<object> { 40f, 2 }, data.missions [0].progression);

		active = StartRunning ();
		Assert.Equal (40f, active [0].GetProgress ());
		Assert.Equal ("2/5", active [0].GetIconDescription ());
		Assert.Equal (1, missions.SelectNewMission (0).GetID ());
		Assert.Equal (0f, missions.GetActiveMissions () [0].GetProgress ());
	}

	[Fact]
	public void RunEndsRenewCompletedEndlessSlotsAndSuitEveryStoryLevel ()
	{
		Run (3101);
		// After EndRun the finished slot (5 of 5) is renewed at 0/5 while the rope slot keeps 1/4;
		// the next run adds to both, giving 2/5 and 2/4.
		for (int i = 0; i < 5; i++)
			missions.SendInfo (Miss);
		missions.SendInfo (Rope);
		game.EndRun ();
		List<Mission> active = StartRunning ();
		Assert.Equal (new[] { "0/5", "1/4" }, new[] { active [0].GetIconDescription (), active [1].GetIconDescription () });
		missions.SendInfo (Miss);
		missions.SendInfo (Miss);
		missions.SendInfo (Rope);
		game.EndRun ();
		active = StartRunning ();
		Assert.Equal (new[] { "2/5", "2/4" }, new[] { active [0].GetIconDescription (), active [1].GetIconDescription () });

		Run (3001);
		for (int i = 0; i < 3; i++)
			missions.SendInfo (Miss);
		game.EndRun ();
		// Completing the story level's missions leaves the next story level's first mission fresh
		// at 0/4.
		Assert.Equal ("0/4", Run (3002) [0].GetIconDescription ());
		game.EndRun ();
	}

	[Fact]
	public void MissionsCountOnlyTheirPlay ()
	{
		game = StartGame ();
		game.CurrentLevel = DB.instance.GetCategory (4).items [0];
		missions = MissionController.instance;
		// Missions set up without StartRunning do not count the miss sent here.
		missions.InitMissions (game.CurrentLevel.GetItemType ().levelMissions);
		Mission dodge = missions.GetActiveMissions () [0], rope = missions.GetActiveMissions () [1];
		missions.SendInfo (Miss);
		Assert.Equal ("0/3", dodge.GetIconDescription ());

		StartRunning ();
		dodge = missions.GetActiveMissions () [0];
		rope = missions.GetActiveMissions () [1];
		TutorialController.Instance.active = true;
		missions.SendInfo (Miss);
		TutorialController.Instance.active = false;
		Assert.Equal ("0/3", dodge.GetIconDescription ());
		missions.SendInfo (new MissionInfo.MissionTouchInfo (MissionInfo.MissionTouchInfo.Target.Rope));
		missions.SendInfo (Miss);
		Assert.Equal (new[] { "1/3", "1/2" }, new[] { dodge.GetIconDescription (), rope.GetIconDescription () });
		// A failed mission stops counting, while the rope mission caps at its goal: two more
		// touches from 1/2 give 2/2.
		dodge.SetMissionFailed (true);
		missions.SendInfo (Miss);
		missions.SendInfo (new MissionInfo.MissionTouchInfo (MissionInfo.MissionTouchInfo.Target.Rope));
		missions.SendInfo (new MissionInfo.MissionTouchInfo (MissionInfo.MissionTouchInfo.Target.Rope));
		Assert.Equal (new[] { "1/3", "2/2" }, new[] { dodge.GetIconDescription (), rope.GetIconDescription () });
	}

	[Fact]
	public void MissionRules ()
	{
		Mission dodge = Run (3001) [0];
		// 99 reads back as 92.5, while 100 is kept as given.
		dodge.SetProgress (99f);
		Assert.Equal (92.5f, dodge.GetProgress ());
		Assert.Equal ("spr_Mission01", dodge.GetIconName ());
		dodge.SetProgress (100f);
		Assert.Equal (100f, dodge.GetProgress ());
		dodge.ClearMission ();
		Assert.False (dodge.IsComplete ());
		Assert.Equal (0f, dodge.GetProgress ());
		missions.SendInfo (Miss);
		// Reset after a counted miss zeroes both the progress and the icon text.
		dodge.Reset ();
		Assert.Equal (new object[] { 0f, "0/3" }, new object[] { dodge.GetProgress (), dodge.GetIconDescription () });
		Assert.Null (missions.PickMission (99));
	}
}
