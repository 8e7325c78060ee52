/*
 * Plays whole runs from the menu. GameRoom is registered as the 'Game' scene, so LoadGameRoom
 * builds the camera, the panels, the score digits, the player and the tap area, and Play then taps
 * to start. Die ends a run by feeding the player a bomb-tagged trigger, after which the tests
 * follow the game-over and score panels.
 */
using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
	GameController game;
	PanelsController panels;
	GameObject player;

	// The game room as its scene holds it: camera, screen edges, the panels with the main menu showing, the
	// score panel's digits, the stage's player with its body part and the tap-to-start area.
	void GameRoom ()
	{
		Sounds ("ButtonClick", "CoinCollect", "Heartbeat");
		Camera cam = Make ("Main Camera").AddComponent<Camera> ();
		cam.tag = "MainCamera";
		Make ("ScreenInfo").AddComponent<ScreenInfo> ();
		panels = Panels ();
		panels.MainMenu.name = "MainMenu_Normal";
		foreach (Panel panel in new Panel[] { panels.MainMenu, panels.GameOver, panels.Score })
			panel.menuHud = panel.hudOptions = panel.hudPlay = panel.hudBackstage = true;
		GameObject numbers = Make ("Numbers", Make ("Counter", panels.Score.gameObject));
		for (int i = 0; i < 10; i++)
			Make ("Digit" + i, numbers);
		numbers.transform.parent.gameObject.AddComponent<ScoreCounter> ();
		player = Make ("Player");
		player.tag = "Player";
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<StateSwitcher> ();
		player.AddComponent<PlayerControl_Stage> ();
		player.AddComponent<PlayerCollisionResponder> ();
		Make ("TapToStart").AddComponent<TapToStart> ();
	}

	void Play (int level = 0)
	{
		Host.RegisterScene ("Game", GameRoom);
		game = StartGame ();
		if (level != 0)
			game.CurrentLevel = DB.instance.GetCategory (4).items.Find (i => i.code == level);
		game.LoadGameRoom ();
		// One step lets the loaded room's components start before TapToStart is clicked.
		Host.Step ();
		GameObject.Find ("TapToStart").SendMessage ("OnClick");
	}

	void Die ()
	{
		GameObject bomb = Make ("Bomb");
		bomb.tag = "Obstacle_Bomb";
		player.SendMessage ("OnTriggerEnter2D", bomb.AddComponent<CircleCollider2D> ());
	}

	[Fact]
	public void TapToStartRunsTheSavedLevelAtItsSpeed ()
	{
		Play ();
		Assert.Equal (3001, game.CurrentLevel.code);
		Host.Run (1f);
		// One second on the first level moves the camera 7.5 units, which is the speed the test
		// name refers to.
		Assert.Equal (7.5f, Camera.main.transform.position.x, 2);
		Assert.True (panels.HudPanel.gameObject.activeSelf && !panels.MainMenu.gameObject.activeSelf && !panels.MenuHUD.gameObject.activeSelf);

		game.GetSaveDataContainer ().playerSaveData.lastPlayedLevel = 3101;
		// Broadcasting the quit message before Host.Reset carries the changed last-played level
		// over, so the fresh game starts on 3101.
		Host.Broadcast ("OnApplicationQuit");
		Host.Reset ();
		Assert.Equal (3101, StartGame ().CurrentLevel.code);
	}

	[Fact]
	public void GameOverCountsTheRunsCoinsIntoTheTotal ()
	{
		Play ();
		game.IncrementPlayerCoins (20);
		Die ();
		Panel_GameOver over = panels.GameOver;
		Assert.True (over.gameObject.activeSelf && panels.MenuHUD.gameObject.activeSelf);
		// Game over shows the time first; after 1.2 s it counts coins partway, between 1 and 19,
		// and a click skips to the full 20.
		Assert.Equal (Panel_GameOver.states.Time, over.state);
		Assert.Equal ("0", panels.MenuHUD.coinCounterLabel.text);
		Host.Run (1.2f);
		Assert.Equal (Panel_GameOver.states.Coins, over.state);
		Assert.InRange (int.Parse (panels.MenuHUD.coinCounterLabel.text), 1, 19);
		over.SendMessage ("OnClick");
		Assert.Equal ("20", panels.MenuHUD.coinCounterLabel.text);
		Assert.True (over.HasFinished ());

		GameObject dead = player;
		panels.MenuHUD.Button_Play ();
		// Playing again replaces the dead player with a new one, and the 20 coins stay in the
		// total.
		Assert.True (dead == null && game.Player != null);
		Assert.Equal (20, game.GetPlayerCoins ());
	}

	[Fact]
	public void ScoreShowsTheEndlessRunsMetersAndCountsTheCoins ()
	{
		Play (3101);
		// Five seconds on the endless level give 16 meters, the same figure the record test in
		// RunnerTests expects.
		Host.Run (5f);
		game.IncrementPlayerCoins (5);
		Die ();
		Panel_Score score = panels.Score;
		Host.Step ();
		Assert.Equal (Panel_Score.ScoreState.Universal, score.scoreState);
		Assert.True (score.isPlaying);
		Transform[] digits = System.Array.FindAll (score.GetComponentsInChildren<Transform> (), t => t.name.StartsWith ("Digit"));
		// Index 5 of a name such as 'Digit1' is its digit, so the names of the digit objects under
		// the score panel spell out the meters shown.
		Assert.Equal ("16", string.Concat (System.Array.ConvertAll (digits, t => t.name [5])));
		// Three more seconds let the score count finish, and the 5 run coins then show in the menu
		// counter.
		Host.Run (3f);
		Assert.Equal (Panel_Score.ScoreState.Finished, score.scoreState);
		Assert.False (score.isPlaying);
		Assert.Equal ("5", panels.MenuHUD.coinCounterLabel.text);
	}
}
