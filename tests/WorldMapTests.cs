/*
 * Drives the world map: finishing 3001 opens roads, clicks and gamepad moves send the bus along
 * open roads, and the bus picks the route with the fewest legs. xUnit makes a new instance per
 * test, so game starts once per test and runs share one save with the map. Runs must come before
 * the map, because loading another room destroys the previous scene's objects.
 */
using UnityEngine;
using Xunit;

public class WorldMapTests : SceneTest
{
	GameController game;
	WorldMapLevel[] levels;
	TourBus bus;

	// The world map: four levels of continent 0 in a ring, each with the points of its roads and a button, the bus,
	// and when open, saved open roads. The game starts on 3001, as a new game does.
	void BuildMap (bool open)
	{
		// If a run came first, its game is reused, so the map reads the save that run wrote.
		if (game == null)
			game = StartGame ();
		game.LoadWorldRoom ();
		Sounds ("BusMove", "BusStop", "ButtonClick");
		GameObject map = Make ("Map"), holder = Make ("Levels", map);
		WorldMapController controller = map.AddComponent<WorldMapController> ();
		controller.activeContinent = map.AddComponent<WorldMapContinent> ();
		int[] codes = { 3001, 3002, 3003, 3101 };
		Vector3[] places = { new Vector3 (0, 0, 0), new Vector3 (10, 0, 0), new Vector3 (10, 10, 0), new Vector3 (0, 10, 0) };
		// The levels form a square. Road points lie between neighbours: (5,2) between 3001 and
		// 3002, (12,5) between 3002 and 3003, and for 3101 both (5,12) toward 3003 and (-2,5)
		// toward 3001.
		Vector3[][] roads = { new Vector3[0], new[] { new Vector3 (5, 2, 0) }, new[] { new Vector3 (12, 5, 0) }, new[] { new Vector3 (5, 12, 0), new Vector3 (-2, 5, 0) } };
		levels = new WorldMapLevel[4];
		for (int i = 0; i < 4; i++) {
			GameObject level = Make ("Level" + codes [i], holder);
			level.transform.position = places [i];
			for (int road = 0; road < roads [i].Length; road++)
				Make ("Point", Make ("Path" + road, level)).transform.position = roads [i] [road];
			Host.Set (levels [i] = level.AddComponent<WorldMapLevel> (), "code", codes [i]);
			level.AddComponent<WorldMapButton> ().onClick = new EventDelegate (levels [i], "Clicked");
			if (open)
				game.GetSaveDataContainer ().levelSaveData.Add (new LevelSaveData { levelCode = codes [i], unlockedPaths = new[] { true, true } });
		}
		GameObject busObject = Make ("TourBus", holder);
		Make ("Van", Make ("VanHolder", busObject)).AddComponent<Animator> ();
		GameObject smoke = new GameObject ("Smoke");
		smoke.AddComponent<Animator> ();
		smoke.AddComponent<VanSmoke> ();
		Host.RegisterPrefab ("Smoke", smoke);
		controller.tourBus = bus = busObject.AddComponent<TourBus> ();
		Host.Set (bus, "smokePrefab", smoke);
		Host.Step ();
	}

	// A run on 3001 that dodges three obstacles and grabs the given ropes, ended by the player's death.
	void Run3001 (int ropes)
	{
		if (game == null)
			game = StartGame ();
		game.LoadGameRoom ();
		GameObject player = Make ("Player");
		player.AddComponent<StateSwitcher> ();
		player.AddComponent<PlayerControl_Stage> ().StartRunning ();
		for (int i = 0; i < 3; i++)
			MissionController.instance.SendInfo (new MissionInfo.MissionMissInfo (MissionInfo.MissionMissInfo.Target.Bomb));
		for (int i = 0; i < ropes; i++)
			MissionController.instance.SendInfo (new MissionInfo.MissionTouchInfo (MissionInfo.MissionTouchInfo.Target.Rope));
		player.GetComponent<PlayerControl_Stage> ().Collision ("Obstacle_Fire", PlayerCollisionResponder.BodyPart.Body, null);
	}

	[Fact]
	public void FinishingALevelOpensTheRoadsFromIt ()
	{
		Run3001 (1);
		// One rope doesn't finish the level, so 3002 gets no save entry. The second run's two
		// ropes do.
		Assert.Null (game.GetSaveDataContainer ().levelSaveData.Find (l => l.levelCode == 3002));
		Run3001 (2);
		BuildMap (false);
		// The roads between 3001 and its neighbours 3002 and 3101 open. 3101's road toward 3003
		// and 3003's road stay shut.
		Assert.True (levels [1].PathUnlocked (0));
		Assert.True (levels [3].PathUnlocked (1));
		Assert.False (levels [3].PathUnlocked (0) || levels [2].PathUnlocked (0));
	}

	[Fact]
	public void ClickDrivesTheBusAlongOpenRoadsOnly ()
	{
		Run3001 (2);
		BuildMap (false);
		// 3003 has no open road, so after three seconds the bus still waits four units above 3001
		// and the level is unchanged.
		levels [2].SendMessage ("OnMouseUpAsButton");
		Host.Run (3);
		Assert.Equal (new Vector3 (0, 4, 0), bus.transform.position);
		Assert.Equal (3001, game.CurrentLevel.code);
		levels [1].SendMessage ("OnMouseUpAsButton");
		Host.Run (5);
		// Precision 0 only asks that x rounds to 10. Arriving makes 3002 current and saves it as
		// the last played level.
		Assert.Equal (10f, bus.transform.position.x, 0);
		Assert.Equal (3002, game.CurrentLevel.code);
		Assert.Equal (3002, game.GetSaveDataContainer ().playerSaveData.lastPlayedLevel);
	}

	[Fact]
	public void TourBusTakesTheRouteWithFewestLegs ()
	{
		BuildMap (true);
		GameObject busObject = bus.gameObject;
		Animator van = busObject.transform.Find ("VanHolder/Van").GetComponent<Animator> ();
		Assert.Equal (new Vector3 (0, 4, 0), busObject.transform.position);

		// 3101 is one leg away via (-2,5), or three legs round by 3002 and 3003. x staying under 1
		// shows the bus never went east, and y ends at 14, four above the level.
		levels [3].SendMessage ("OnMouseUpAsButton");
		Assert.Contains ("TriggerStart", van.triggers);
		float maxX = 0, time = 0;
		// time grows by 1/60 per step, which caps the loop at 300 steps if the bus never arrives.
		for (; game.CurrentLevel.code != 3101 && time < 5; time += 1f / 60f) {
			Host.Step ();
			maxX = Mathf.Max (maxX, busObject.transform.position.x);
		}
		Assert.InRange (time, 1f, 3.5f);
		Assert.True (maxX < 1f);
		Assert.Equal (14f, busObject.transform.position.y, 0);
		Assert.Contains ("TriggerStop", van.triggers);
		Assert.Equal (new[] { 1, 1 }, new[] { Plays ("BusMove"), Plays ("BusStop") });
		// The puff hangs under the Levels holder, sits at z -0.3 and is mirrored in x.
		VanSmoke puff = Object.FindObjectsOfType<VanSmoke> () [0];
		Assert.Equal ("Levels", puff.transform.parent.name);
		Assert.Equal (-0.3f, puff.transform.position.z);
		Assert.Contains ("TriggerOn", puff.GetComponent<Animator> ().triggers);
		Assert.Equal (-1f, puff.transform.localScale.x);

		// Clicking the level the bus already stands on starts no new drive.
		levels [3].SendMessage ("OnMouseUpAsButton");
		Assert.Equal (1, Plays ("BusMove"));
	}

	[Fact]
	public void WorldMapLevelsLightUpAndButtonsReact ()
	{
		BuildMap (true);
		PanelsController panels = Make ("Panels").AddComponent<PanelsController> ();
		GPSelectableElement[] elements = System.Array.ConvertAll (levels, l => l.gameObject.AddComponent<GPSelectableElement> ());
		foreach (WorldMapLevel level in levels)
			Make ("GC_Highlight", level.gameObject).AddComponent<TweenColor> ().enabled = false;
		elements [0].RIGHT = elements [1];
		elements [0].UP = elements [3];
		// A disabled level isn't offered as a neighbour and ignores clicks.
		Host.Set (levels [3], "disabled", true);
		panels.GamepadController.Select (elements [0]);
		GameObject light = levels [0].transform.Find ("GC_Highlight").gameObject;
		Assert.True (light.activeSelf && light.GetComponent<TweenColor> ().enabled);
		Assert.Null (elements [0].GetNeighbour (GPSelectableElement.Neighbour.Up));
		// Moving right deselects 3001, turning its highlight off, so the later Click acts on 3002.
		panels.GamepadController.Move (GPSelectableElement.Neighbour.Right);
		Assert.False (light.activeSelf);

		levels [3].SendMessage ("OnMouseUpAsButton");
		Assert.Equal (0, Plays ("BusMove"));
		panels.GamepadController.Click ();
		Host.Run (5);
		Assert.Equal (3002, game.CurrentLevel.code);
	}
}
