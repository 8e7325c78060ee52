using UnityEngine;
using Xunit;

public class WorldMapTests : SceneTest
{
	GameController game;
	WorldMapLevel[] levels;

	// The world map: four levels of continent 0 in a ring, each with the points of its roads, and their saved open roads.
	void BuildMap ()
	{
		game = StartGame ();
		game.LoadWorldRoom ();
		Sounds ("BusMove", "BusStop");
		GameObject map = Make ("Map"), holder = Make ("Levels", map);
		WorldMapController controller = map.AddComponent<WorldMapController> ();
		controller.activeContinent = map.AddComponent<WorldMapContinent> ();
		int[] codes = { 3001, 3002, 3003, 3101 };
		Vector3[] places = { new Vector3 (0, 0, 0), new Vector3 (10, 0, 0), new Vector3 (10, 10, 0), new Vector3 (0, 10, 0) };
		Vector3[][] roads = { new Vector3[0], new[] { new Vector3 (5, 2, 0) }, new[] { new Vector3 (12, 5, 0) }, new[] { new Vector3 (5, 12, 0), new Vector3 (-2, 5, 0) } };
		levels = new WorldMapLevel[4];
		for (int i = 0; i < 4; i++) {
			GameObject level = Make ("Level" + codes [i], holder);
			level.transform.position = places [i];
			for (int road = 0; road < roads [i].Length; road++)
				Make ("Point", Make ("Path" + road, level)).transform.position = roads [i] [road];
			Host.Set (levels [i] = level.AddComponent<WorldMapLevel> (), "code", codes [i]);
			game.GetSaveDataContainer ().levelSaveData.Add (new LevelSaveData { levelCode = codes [i], unlockedPaths = new[] { true, true } });
		}
	}

	[Fact]
	public void TourBusTakesTheRouteWithFewestLegs ()
	{
		BuildMap ();
		GameObject busObject = Make ("TourBus", GameObject.Find ("Map/Levels"));
		Animator van = Make ("Van", Make ("VanHolder", busObject)).AddComponent<Animator> ();
		GameObject smoke = new GameObject ("Smoke");
		smoke.AddComponent<Animator> ();
		smoke.AddComponent<VanSmoke> ();
		Host.RegisterPrefab ("Smoke", smoke);
		TourBus bus = busObject.AddComponent<TourBus> ();
		Host.Set (bus, "smokePrefab", smoke);
		Host.Step ();
		bus.SeedConnectionList ();
		bus.SetToLevel (levels [0]);
		Assert.Equal (new Vector3 (0, 4, 0), busObject.transform.position);

		int arrived = 0;
		Assert.True (bus.SetDestination (levels [3], () => arrived++));
		Assert.Contains ("TriggerStart", van.triggers);
		float maxX = 0, time = 0;
		for (; arrived == 0 && time < 5; time += 1f / 60f) {
			Host.Step ();
			maxX = Mathf.Max (maxX, busObject.transform.position.x);
		}
		Assert.Equal (1, arrived);
		Assert.InRange (time, 1f, 3.5f);
		Assert.True (maxX < 1f);
		Assert.Equal (14f, busObject.transform.position.y, 0);
		Assert.Contains ("TriggerStop", van.triggers);
		Assert.Equal (new[] { 1, 1 }, new[] { Plays ("BusMove"), Plays ("BusStop") });
		VanSmoke puff = Object.FindObjectsOfType<VanSmoke> () [0];
		Assert.Equal ("Levels", puff.transform.parent.name);
		Assert.Equal (-0.3f, puff.transform.position.z);
		Assert.Contains ("TriggerOn", puff.GetComponent<Animator> ().triggers);
		Assert.Equal (-1f, puff.transform.localScale.x);

		Assert.False (bus.SetDestination (levels [3], () => arrived++));
		Assert.Equal (2, arrived);
	}

	[Fact]
	public void WorldMapLevelsLightUpAndButtonsReact ()
	{
		BuildMap ();
		PanelsController panels = Make ("Panels").AddComponent<PanelsController> ();
		Sounds ("ButtonClick");
		GPSelectableElement[] elements = System.Array.ConvertAll (levels, l => l.gameObject.AddComponent<GPSelectableElement> ());
		foreach (WorldMapLevel level in levels)
			Make ("GC_Highlight", level.gameObject).AddComponent<TweenColor> ().enabled = false;
		elements [0].RIGHT = elements [1];
		elements [0].UP = elements [3];
		Host.Set (levels [3], "disabled", true);
		panels.GamepadController.Select (elements [0]);
		GameObject light = levels [0].transform.Find ("GC_Highlight").gameObject;
		Assert.True (light.activeSelf && light.GetComponent<TweenColor> ().enabled);
		Assert.Null (elements [0].GetNeighbour (GPSelectableElement.Neighbour.Up));
		panels.GamepadController.Move (GPSelectableElement.Neighbour.Right);
		Assert.False (light.activeSelf);

		WorldMapButton button = levels [1].gameObject.AddComponent<WorldMapButton> ();
		button.onClick = new EventDelegate (game, "LoadGameRoom");
		button.SendMessage ("OnMouseUpAsButton");
		Assert.Equal (GameController.Scenes.Game, game.sceneLoaded);
	}
}
