/*
 * Plays the game through the shared scene helpers: starting, moving between scenes and reloading
 * the save, level data, highscores and analytics, scaffold sprites that take a level's theme, and
 * gamepad icons that follow the plugged-in joystick. Each test begins on a fresh player. The save
 * on disk outlives Host.Reset because StartGame always points at the same dataPath.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void GameStartsMovesBetweenScenesAndKeepsItsSave ()
	{
		GameController game = StartGame ();
		Assert.Same (game, GameController.Instance);
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		// A new player has no coins and no hearts. Coins earned count as game coins until
		// ResetPlayerGameCoins, after which the total holds them and the game count is back to
		// zero.
		Assert.Equal (new[] { 0, 0 }, new[] { game.GetPlayerCoins (), game.GetHearts () });
		game.IncrementPlayerCoins (5);
		Assert.Equal (5, game.GetPlayerGameCoins ());
		game.ResetPlayerGameCoins ();
		Assert.Equal (new[] { 5, 0 }, new[] { game.GetPlayerCoins (), game.GetPlayerGameCoins () });

		// This object belongs to the menu scene, so loading the game room must destroy it. Unity's
		// == reports a destroyed object as null.
		GameObject menuObject = new GameObject ("Menu thing");
		game.LoadGameRoom ();
		Assert.True (menuObject == null);
		Assert.Equal (new[] { GameController.Scenes.Game, GameController.Scenes.Menu }, new[] { game.sceneLoaded, game.lastScene });
		game.LoadWorldRoom ();
		// After Game, WorldMap and MiniGame, lastScene keeps the scene that was left behind, here
		// WorldMap.
		game.LoadMiniGameRoom ();
		Assert.Equal (new[] { GameController.Scenes.MiniGame, GameController.Scenes.WorldMap }, new[] { game.sceneLoaded, game.lastScene });
		game.LoadMenuRoom (false);
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		// The controller itself outlives every load. The pause broadcast comes just before the
		// restart that expects the 5 coins back.
		Assert.True (game != null);
		Host.Broadcast ("OnApplicationPause", true);

		Host.Reset ();
		Assert.Equal (5, StartGame ().GetPlayerCoins ());

		// A save file that can't be read gives the next start a new player rather than an error.
		File.WriteAllText (Path.Combine (dataPath, "savegame.dat"), "damaged");
		Host.Reset ();
		Assert.Equal (0, StartGame ().GetPlayerCoins ());
	}

	[Fact]
	public void LevelDataHighscoresAndTrackedViews ()
	{
		GameController game = StartGame ();
		// The first item of category 4 is level 3001. Asking twice returns the same record, and
		// that record is the first entry in the save list.
		game.CurrentLevel = DB.instance.GetCategory (4).items [0];
		LevelSaveData data = game.GetCurrentLevelData ();
		Assert.Same (data, game.GetCurrentLevelData ());
		Assert.Equal (3001, game.GetSaveDataContainer ().levelSaveData [0].levelCode);
		Assert.False (game.IsEndlessLevel ());
		Assert.Equal (4, game.GetScaffoldType ());

		// There is one distance entry, built with 0 and holding 42. Indices -1 and 0 both answer
		// 42, and index 1, which has no entry, answers 0.
		game.GetSaveDataContainer ().playerSaveData.distance.Add (new SaveGameData.DistanceClass (0) { distance = 42 });
		Assert.Equal (new[] { 42, 42, 0 }, new[] { game.GetPlayerHighscore (-1), game.GetPlayerHighscore (0), game.GetPlayerHighscore (1) });

		// Popping MINI_GAME tracks MENU again, so three views are logged before the event, whose
		// parts are joined by spaces.
		game.TrackView ("MENU");
		game.TrackView ("MINI_GAME");
		game.PopTrackedView ();
		game.TrackEvent ("MINIGAME", "SHIELD", "1");
		Assert.Equal (new[] { "Analytics view: MENU", "Analytics view: MINI_GAME", "Analytics view: MENU", "Analytics event: MINIGAME SHIELD 1" }, Host.log.FindAll (l => l.StartsWith ("Analytics")));
	}

	[Fact]
	public void ScaffoldsTakeTheLevelsTheme ()
	{
		GameController game = StartGame ();
		// The second level carries theme 05, so on the next frame sprite names ending in 04 become
		// 05.
		game.CurrentLevel = DB.instance.GetCategory (4).items [1];
		SpriteRenderer[] renderers = new SpriteRenderer[8];
		for (int i = 0; i < renderers.Length; i++) {
			renderers [i] = new GameObject ("Scaffold").AddComponent<SpriteRenderer> ();
			renderers [i].sprite = new Sprite { name = i == 0 ? "spr_WarningSignHorz04.png" : "spr_Scaffold04.png" };
			// Renderer 0 is a sign and renderer 1 a scaffold without variations. The test only
			// asks that some later renderer becomes 0502 and another, not renderer 1, stays plain
			// 05.
			renderers [i].gameObject.AddComponent<ScaffoldSpriteSwitcher> ().checkForVariations = i > 1;
		}
		Host.Step ();
		Assert.Equal ("spr_WarningSignHorz05.png", renderers [0].sprite.name);
		Assert.Equal ("spr_Scaffold05.png", renderers [1].sprite.name);
		Assert.Contains (renderers, r => r.sprite.name == "spr_Scaffold0502.png");
		Assert.Contains (renderers, r => r != renderers [1] && r.sprite.name == "spr_Scaffold05.png");

		// Back on the first level, whose theme is 04, the name is left alone.
		game.CurrentLevel = DB.instance.GetCategory (4).items [0];
		SpriteRenderer kept = new GameObject ("Scaffold").AddComponent<SpriteRenderer> ();
		kept.sprite = new Sprite { name = "spr_Scaffold04.png" };
		kept.gameObject.AddComponent<ScaffoldSpriteSwitcher> ();
		Host.Step ();
		Assert.Equal ("spr_Scaffold04.png", kept.sprite.name);
	}

	[Fact]
	public void GamepadIconsFollowTheJoystick ()
	{
		StartGame ();
		GameObject controller = new GameObject ("GPIcons");
		// The controller stays inactive until its fields are set, because activating it runs its
		// setup.
		controller.SetActive (false);
		GPIcon[] icons = new GPIcon[4];
		for (int i = 0; i < 4; i++) {
			GameObject go = new GameObject ("Icon" + i);
			go.transform.parent = controller.transform;
			go.AddComponent<UISprite> ();
			icons [i] = go.AddComponent<GPIcon> ();
			icons [i].btnType = (GPIcon.ButtonType)i;
		}
		GPIconController gp = controller.AddComponent<GPIconController> ();
		Host.Set (gp, "GPIcons", icons);
		Host.Set (gp, "ShowA", true);
		controller.SetActive (true);
		UISprite button = new GameObject ("Button_Play").AddComponent<UISprite> ();
		button.width = 60;
		// With no joystick, pinning icons to a button leaves icon A hidden and without a sprite.
		gp.SetGPIcon (GPIcon.ButtonType.A, button);
		gp.SetGPIcon (GPIcon.ButtonType.B, button);
		Assert.False (icons [0].gameObject.activeSelf);
		Assert.Equal ("", icons [0].sprite.spriteName);

		string[][] expected = {
			new[] { "PLAYSTATION(R)3 Controller", "spr_Playstation_Cross01", "spr_Playstation_Circle01" },
			new[] { "Xperia Play", "spr_XBox_A02", "spr_Playstation_Circle01" },
			new[] { "Xbox 360 Controller", "spr_XBox_A01", "spr_XBox_B01" },
			new[] { "gamepad", "spr_XBox_A01", "spr_XBox_B01" },
			new[] { "NVIDIA Controller v01.01", "spr_XBox_A01", "spr_XBox_B01" },
			new[] { "Gamepad EI-GP20", "spr_Samsung_One01", "spr_Samsung_Two01" },
			new[] { "Generic pad", "spr_XBox_A02", "spr_XBox_B02" },
		};
		foreach (string[] row in expected) {
			// An unnamed first joystick and a named second one: the second, ID 2, becomes active
			// and its name picks the A and B sprites listed in the row.
			Host.SetJoysticks ("", row [0]);
			Host.Step ();
			Assert.Equal (2, InputController.ActiveJoystickID);
			Assert.Equal (row [1] + " " + row [2], icons [0].sprite.spriteName + " " + icons [1].sprite.spriteName);
			// All joysticks are unplugged between rows, so the ID ends at 0 and the icon is
			// hidden.
			Host.SetJoysticks ();
			Host.Step ();
		}
		Assert.Equal (0, InputController.ActiveJoystickID);
		Assert.False (icons [0].gameObject.activeSelf);

		// A lone Xbox pad shows A, which ShowA allows, but not B. A sits under its button at x 57
		// when the button is 60 wide.
		Host.SetJoysticks ("Xbox 360 Controller");
		Host.Step ();
		Assert.True (icons [0].gameObject.activeSelf);
		Assert.False (icons [1].gameObject.activeSelf);
		Assert.Same (button.transform, icons [0].transform.parent);
		Assert.Equal (57f, icons [0].transform.localPosition.x);
	}

	[Fact]
	public void IconsOfANewSceneSitOnTheirLabelsAndFollowAnotherPad ()
	{
		StartGame ();
		// The pad is plugged in before these icons exist, so enabling their controller must show
		// the icon at once, at x 77 on its target label.
		Host.SetJoysticks ("Xbox 360 Controller");
		Host.Step ();
		UILabel label = new GameObject ("Label_Jump").AddComponent<UILabel> ();
		GameObject controller = new GameObject ("GPIcons");
		controller.SetActive (false);
		GPIcon icon = new GameObject ("Icon").AddComponent<GPIcon> ();
		icon.gameObject.AddComponent<UISprite> ();
		icon.target = label;
		GPIconController gp = controller.AddComponent<GPIconController> ();
		Host.Set (gp, "GPIcons", new[] { icon });
		Host.Set (gp, "ShowA", true);
		controller.SetActive (true);
		Assert.True (icon.gameObject.activeSelf);
		Assert.Equal (77f, icon.transform.localPosition.x);
		// Switching pads swaps the sprite but keeps the icon on its label.
		Host.SetJoysticks ("PLAYSTATION(R)3 Controller");
		Host.Step ();
		Assert.Equal ("spr_Playstation_Cross01", icon.sprite.spriteName);
		Assert.Same (label.transform, icon.transform.parent);
	}
}
