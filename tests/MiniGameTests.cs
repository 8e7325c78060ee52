/*
 * Plays whole mini-game rounds. BuildMiniGame starts a game, loads the mini-game room, registers
 * the sounds and the four coin prefabs, and builds the guitar, strings, counters, UI and info
 * panel. It creates the controller on an inactive root so its fields and coin times are in place
 * before activation, then takes one step. Press clicks for one step, and CoinAtNeon reports a
 * moving coin within 0.3 of the neon's x, which is when a press counts as a hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests : SceneTest
{
	GameController game;
	MiniGameController mini;
	Panel_MiniGame ui;
	Panel_Infotext info;
	Sprite gold = new Sprite (), full = new Sprite ();

	// The mini-game scene: the guitar with its neon, hand, gauge and strings, the counters, the panels,
	// the sounds and the coin prefabs; then its first frame.
	void BuildMiniGame (bool firstRun, params float[] coinTimes)
	{
		game = StartGame ();
		// &= can only clear the saved first-run flag. false skips the info panel, and true keeps
		// what the save holds.
		game.GetSaveDataContainer ().playerSaveData.miniGameFirstRun &= firstRun;
		// The music volume of 0.5 set here is what the MUSIC bus is later checked against.
		game.GetSaveDataContainer ().playerSaveData.sound [1] = 0.5f;
		game.LoadMiniGameRoom ();
		Sounds ("LeadGuitar", "StringBreak", "CrowdDeath", "CrowdAtmo", "CrowdCheer", "ButtonClick", "MusicMiniGame");
		// The lead guitar is put on the MINIGAME_GUITAR bus so pausing can be read from that bus.
		MasterAudio.Instance.transform.Find ("LeadGuitar").GetComponent<MasterAudioGroup> ().busName = "MINIGAME_GUITAR";
		foreach (string name in new[] { "Coin", "Magnet", "DoubleCoin", "BrokenString" }) {
			GameObject prefab = new GameObject (name);
			prefab.tag = name;
			prefab.AddComponent<SpriteRenderer> ().sprite = gold;
			prefab.AddComponent<Animator> ();
			prefab.AddComponent<MiniGameCoin> ();
			Host.RegisterPrefab ("MiniGame/" + name, prefab);
		}
		GameObject guitar = Make ("Guitar");
		GameObject neon = Make ("Neon", guitar);
		neon.transform.localPosition = new Vector3 (-2.4f, 0, 0);
		neon.AddComponent<Animator> ();
		neon.AddComponent<MiniGameNeon> ();
		Make ("GuitarNeckBegin", guitar);
		Make ("Hand", guitar).AddComponent<MiniGameHand> ();
		GameObject bar = Make ("Radial Bar", Make ("Gauge", guitar));
		Make ("Radial_Renderer", bar).AddComponent<MeshRenderer> ();
		Host.Set (bar.AddComponent<MiniGameGauge> (), "AlphaAdjustment", new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1)));
		string[] strings = { "String E Low", "String A", "String D", "String G", "String B", "String E High" };
		for (int i = 0; i < 6; i++) {
			GameObject s = Make (strings [i]);
			s.AddComponent<Animator> ();
			s.AddComponent<MiniGameString> ();
			Make ("String", s);
			// Strings with index 3 to 5 (G, B, high E) hang their ending under a pivot. The lower
			// three hang it directly under the string.
			GameObject end = i > 2 ? Make ("StringEnding", Make ("StringEndingPivot", s)) : Make ("StringEnding", s);
			end.AddComponent<Animator> ();
			end.AddComponent<MiniGameStringAttachPoint> ().attach = end.transform;
		}
		Make ("Lightning").AddComponent<Animator> ();
		foreach (string name in new[] { "LayerCounter_1", "LayerCounter_2", "Glow1", "Glow2" })
			Make (name).AddComponent<SpriteRenderer> ();
		PanelsController panels = Make ("Panels").AddComponent<PanelsController> ();
		ui = panels.MiniGameUI = Make ("MiniGameUI").AddComponent<Panel_MiniGame> ();
		ui.hudButton = Make ("HUD", ui.gameObject);
		ui.coinCounter = Make ("Counter", ui.gameObject);
		ui.info = Make ("Info", ui.gameObject);
		ui.coinsLabel = Make ("Coins", ui.gameObject).AddComponent<UILabel> ();
		ui.Result = Make ("Result", ui.gameObject);
		ui.Result.SetActive (false);
		ui.resultLabel = Make ("Layers", ui.Result).AddComponent<UILabel> ();
		ui.powerUpIcons = new[] { Make ("DoubleCoinIcon", ui.gameObject), Make ("MagnetIcon", ui.gameObject) };
		Make ("Effects").AddComponent<UIEffectsController> ();
		GameObject root = Make ("MiniGame");
		// The root stays inactive until every field below has been set.
		root.SetActive (false);
		mini = root.AddComponent<MiniGameController> ();
		mini.patternManager = root.AddComponent<MiniGamePatternManager> ();
		mini.patternManager.coinTimes = coinTimes;
		info = Make ("InfoPanel").AddComponent<Panel_Infotext> ();
		info.gameObject.SetActive (false);
		info.defaultElement = Make ("OK", info.gameObject).AddComponent<GPSelectableElement> ();
		Host.Set (mini, "infoPanel", info.gameObject);
		Host.Set (mini, "layerLabel_1", Make ("Label1").AddComponent<MeshRenderer> ());
		Host.Set (mini, "layerLabel_2", Make ("Label2").AddComponent<MeshRenderer> ());
		Host.Set (mini, "coinGold", gold);
		Host.Set (mini, "coinSilver", new Sprite ());
		Host.Set (mini, "counterFull", full);
		root.SetActive (true);
		Host.Step ();
	}

	static void Press ()
	{
		Host.SetMouseButton (true);
		Host.Step ();
		Host.SetMouseButton (false);
		Host.Step ();
	}

	bool CoinAtNeon ()
	{
		float neon = GameObject.Find ("Guitar/Neon").transform.position.x;
		return Object.FindObjectsOfType<MiniGameCoin> ().Any (c => c.state == MiniGameCoin.State.Move && Mathf.Abs (c.transform.position.x - neon) < 0.3f);
	}

	[Fact]
	public void ARoundWithHitsAndAMiss ()
	{
		// Six coin times from 1.8 s to 4.3 s, half a second apart.
		BuildMiniGame (true, 1.8f, 2.3f, 2.8f, 3.3f, 3.8f, 4.3f);
		// Before play begins a single coin exists. On a first run the info panel sits above the
		// mini-game UI with its OK element selected.
		Assert.Single (Object.FindObjectsOfType<MiniGameCoin> ());
		Assert.Equal (MiniGameController.GameState.Introduction, mini.gameState);
		Assert.Equal (new Panel[] { ui, info }, PanelsController.Instance.PanelStack);
		Assert.True (info.gameObject.activeSelf && info.defaultElement.IsSelected ());
		Host.Run (1f);
		// A press while the info panel is open plays no guitar. Button_InfoOK then clears
		// blockInput and the first-run flag and hides the panel.
		Press ();
		Assert.Equal (0, Plays ("LeadGuitar"));
		mini.Button_InfoOK ();
		Assert.False (mini.blockInput || game.GetSaveDataContainer ().playerSaveData.miniGameFirstRun || info.gameObject.activeSelf);

		// The first press after that plays the lead guitar and hides the UI's info. The next press
		// breaks the low E string: its String child is removed, the lightning fires and one child
		// is left under its ending.
		Press ();
		Assert.Equal (1, Plays ("LeadGuitar"));
		Assert.False (ui.info.activeSelf);
		Press ();
		Assert.Equal (1, Plays ("StringBreak"));
		Assert.Null (GameObject.Find ("String E Low").transform.Find ("String"));
		Assert.Contains ("LightningTrigger", GameObject.Find ("Lightning").GetComponent<Animator> ().triggers);
		Assert.Single (GameObject.Find ("String E Low/StringEnding").transform.Cast<Transform> ());

		int hits = 0;
		// Up to 600 frames are stepped, with a press whenever a coin is at the neon. The layer
		// counter turns full at the third hit, and six hits give 2 layers, 10 coins and a
		// hall-of-fame entry of 1, 1.
		for (int i = 0; i < 600 && !mini.IsGameOver (); i++)
			if (CoinAtNeon ()) {
				Press ();
				hits++;
				if (hits == 3)
					Assert.Same (full, GameObject.Find ("LayerCounter_1").GetComponent<SpriteRenderer> ().sprite);
			} else
				Host.Step ();
		Assert.Equal (6, hits);
		Assert.Equal (2, mini.layers);
		Assert.True (ui.Result.activeSelf);
		Assert.Equal ("2", ui.resultLabel.text);
		Assert.Equal (10, game.GetPlayerCoins ());
		Assert.Equal (2, game.miniGameLayers);
		Assert.Equal (mini.doubleCoinCollected, game.miniGamePowerUps.Contains (StateSwitcher.PowerUps.DoubleCoin));
		Assert.Equal (new[] { 1, 1 }, game.GetSaveDataContainer ().hallOfFameSaveData.minigame);
		Host.Run (1f);
		Assert.Equal (1, Plays ("CrowdAtmo"));

		// Quitting marks the mini-game completed and returns to the game scene.
		mini.Button_Quit ();
		Assert.True (game.miniGameCompleted);
		Assert.Equal (GameController.Scenes.Game, game.sceneLoaded);
	}

	[Fact]
	public void PauseFreezesAndContinueCountsDown ()
	{
		BuildMiniGame (false, 2f, 2.5f, 3f);
		Assert.False (info.gameObject.activeSelf);
		Assert.Equal (0.5f, MasterAudio.GetBusVolume ("MUSIC"));
		// Pause before any press leaves timeScale at 1, and Continue starts no countdown.
		Host.Run (1f);
		mini.PauseGame ();
		Assert.Equal (1f, Time.timeScale);
		mini.ContinueGame ();
		Assert.False (PanelsController.Instance.CountingDown);

		Press ();
		Host.Run (0.5f);
		// Once playing, pause sets timeScale to 0, pauses the guitar bus and freezes the coins.
		mini.PauseGame ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (MasterAudio.IsBusPaused ("MINIGAME_GUITAR"));
		Vector3 coin = Object.FindObjectsOfType<MiniGameCoin> () [0].transform.position;
		Host.Run (0.5f);
		Assert.Equal (coin, Object.FindObjectsOfType<MiniGameCoin> () [0].transform.position);
		// Continue counts down for more than 1 s and at most 1.5 s. Time then resumes, and the
		// song and guitar bus advance again.
		mini.ContinueGame ();
		Assert.True (PanelsController.Instance.CountingDown);
		Host.Run (1f);
		Assert.Equal (0f, Time.timeScale);
		Host.Run (0.5f);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (PanelsController.Instance.CountingDown);
		int samples = mini.song.GetTimeSamples ();
		Host.Step ();
		Assert.True (mini.song.GetTimeSamples () > samples && !MasterAudio.IsBusPaused ("MINIGAME_GUITAR"));

		// Quitting from pause puts timeScale back to 1.
		mini.PauseGame ();
		mini.Button_Quit ();
		Assert.Equal (1f, Time.timeScale);
	}
}
