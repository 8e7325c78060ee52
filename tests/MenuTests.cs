using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	GameController game;
	PanelsController panels;
	Panel_MenuHUD hud;

	// Builds what the menu scenes hold: the sounds, the panels and the menu HUD with its buttons and tweens.
	void BuildMenu (GameController.Scenes scene)
	{
		if (game == null)
			game = StartGame ();
		if (scene == GameController.Scenes.Game)
			game.LoadGameRoom ();
		else if (game.sceneLoaded != scene)
			game.LoadMenuRoom (false);
		MasterAudio audio = Make ("MasterAudio").AddComponent<MasterAudio> ();
		foreach (string clip in new[] { "ButtonClick", "CoinCollect", "Heartbeat" })
			Make ("Variation", Make (clip, audio.gameObject)).AddComponent<SoundGroupVariation> ().transform.parent.gameObject.AddComponent<MasterAudioGroup> ();
		panels = Make ("Panels").AddComponent<PanelsController> ();
		foreach (FieldInfo f in typeof(PanelsController).GetFields ())
			if (typeof(Panel).IsAssignableFrom (f.FieldType)) {
				GameObject go = Make (f.Name, panels.gameObject);
				go.SetActive (false);
				f.SetValue (panels, go.AddComponent (f.FieldType));
			}
		hud = panels.MenuHUD;
		Make ("Counter_Time", panels.LevelScore.gameObject);
		GameObject coin = Part<UIButton> ("HUD_Coin Counter", null).gameObject;
		coin.GetComponent<UIButton> ().normalSprite = "spr_CounterVinylTotalShopStandard02";
		coin.AddComponent<UISprite> ();
		Make ("Label", coin).AddComponent<UILabel> ();
		Make ("Label_Heart", coin).AddComponent<UILabel> ();
		foreach (string[] part in new[] { new[] { "Optionsbutton", "HUD_Button_Options" }, new[] { "Playbutton", "HUD_Button_Play" }, new[] { "BackstageButton", "HUD_Button_Backstage" },
			new[] { "Backbutton", "HUD_Button_Back" }, new[] { "Title", "HUD_Title" }, new[] { "Line", "HUD_Line" }, new[] { "StarCounter", "HUD_Stars" } }) {
			GameObject go = Part<UIButton> (part [1], null).gameObject;
			Host.Set (hud, part [0], go);
			Make ("Label", go).AddComponent<UILabel> ();
		}
		Host.Set (hud, "TitleText", hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ());
		Part<UIButton> ("HUD_Button_Shop", "InappButton");
		foreach (string tween in new[] { "CoinsAdd_Color", "CoinsSubstract_Color", "CoinsCount_Color" })
			Part<TweenColor> (tween, tween);
		foreach (string tween in new[] { "CoinsAdd_Scale", "CoinsSubstract_Scale", "CoinsCount_Scale", "HeartAdd_Scale" })
			Part<TweenScale> (tween, tween);
		hud.gameObject.SetActive (true);
	}

	// A part of the HUD with a disabled scale tween, a collider and a gamepad element, set in the field when named.
	T Part<T> (string name, string field) where T : Component
	{
		GameObject go = Make (name, hud.gameObject);
		go.AddComponent<TweenScale> ().enabled = false;
		go.AddComponent<BoxCollider> ();
		go.AddComponent<GPSelectableElement> ();
		T part = go.GetComponent<T> () ?? go.AddComponent<T> ();
		if (part is Behaviour)
			(part as Behaviour).enabled = part is UIButton;
		if (field != null)
			Host.Set (hud, field, part);
		return part;
	}

	int Plays (string clip) { return MasterAudio.Instance.transform.Find (clip).GetComponentInChildren<SoundGroupVariation> ().plays; }

	UILabel CoinLabel { get { return hud.coinCounterLabel; } }

	[Fact]
	public void CountersCountUpAfterARunAndShowChanges ()
	{
		game = StartGame ();
		game.IncrementPlayerCoins (10);
		game.ResetPlayerGameCoins ();
		game.IncrementPlayerCoins (30);
		BuildMenu (GameController.Scenes.Game);
		panels.Score.gameObject.SetActive (true);
		panels.Score.scoreState = Panel_Score.ScoreState.CountCoins;
		hud.UpdateCoinLabel ();
		Assert.Equal ("10", CoinLabel.text);
		Assert.True (hud.countUp);
		Host.Run (0.75f);
		Assert.InRange (int.Parse (CoinLabel.text), 11, 39);
		Host.Run (1f);
		Assert.Equal ("40", CoinLabel.text);
		Assert.InRange (Plays ("CoinCollect"), 10, 30);
		Assert.Equal (Panel_Score.ScoreState.Finished, panels.Score.scoreState);

		game.IncrementPlayerCoins (-5);
		game.ResetPlayerGameCoins ();
		hud.UpdateCoinLabel ();
		Assert.Equal ("35", CoinLabel.text);
		Assert.True (hud.transform.Find ("CoinsSubstract_Color").GetComponent<TweenColor> ().enabled);
		Assert.False (hud.transform.Find ("CoinsAdd_Color").GetComponent<TweenColor> ().enabled);

		game.GetSaveDataContainer ().playerSaveData.hearts = 2;
		hud.UpdateHeartLabel ();
		Assert.Equal ("2", hud.heartCounterLabel.text);
		Assert.Equal (0, Plays ("Heartbeat"));
		game.GetSaveDataContainer ().playerSaveData.hearts = 3;
		hud.UpdateHeartLabel (false);
		Assert.Equal (1, Plays ("Heartbeat"));
		Assert.True (hud.transform.Find ("HeartAdd_Scale").GetComponent<TweenScale> ().enabled);
	}

	[Fact]
	public void MenuHudLaysOutItsButtonsAndLabels ()
	{
		BuildMenu (GameController.Scenes.Game);
		panels.OpenPanel (panels.MainMenu);
		hud.SetMenuHud (true, "T_MENU_PLAY", true, true, false, true, false, false);
		Assert.Equal ("Play", hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ().text);
		Assert.True (hud.transform.Find ("HUD_Button_Play").GetComponent<TweenScale> ().enabled);
		Assert.False (hud.transform.Find ("HUD_Button_Backstage").gameObject.activeSelf);
		Assert.True (hud.transform.Find ("HUD_Button_Back").gameObject.activeSelf);
		Assert.False (hud.transform.Find ("HUD_Stars").gameObject.activeSelf);
		Assert.Equal ("spr_ButtonSettings01", hud.transform.Find ("HUD_Button_Options").GetComponent<UIButton> ().normalSprite);
		Assert.True (hud.transform.Find ("HUD_Button_Shop").GetComponent<UIButton> ().enabled);

		hud.transform.Find ("HUD_Button_Play").GetComponent<TweenScale> ().enabled = false;
		hud.SetMenuHud (true, "T_MENU_PLAY", true, true, false, true, false, true, true);
		Assert.False (hud.transform.Find ("HUD_Button_Play").GetComponent<TweenScale> ().enabled);
		Assert.False (hud.coinCounterSprite.gameObject.activeSelf);
		Assert.Equal ("spr_ButtonPause01", hud.transform.Find ("HUD_Button_Options").GetComponent<UIButton> ().normalSprite);
		panels.OpenPanel (panels.InApp, true);
		hud.SetMenuHud (true, "", false, false, false, false, false, false);
		Assert.False (hud.transform.Find ("HUD_Button_Shop").GetComponent<UIButton> ().enabled);
		Assert.False (hud.transform.Find ("HUD_Title").gameObject.activeSelf);

		panels.ClosePanel (panels.InApp);
		hud.SwitchCoinLabel ();
		Assert.Equal ("spr_CounterVinylTotalShop03", hud.coinCounterSprite.normalSprite);
		Assert.Equal (178, hud.coinCounterSprite.GetComponent<UISprite> ().rightAnchor.absolute);
		hud.SwitchCoinLabel ();
		Assert.Equal ("spr_CounterVinylTotalShopStandard02", hud.coinCounterSprite.normalSprite);
		Assert.Same (hud.coinCounterSprite.GetComponent<GPSelectableElement> (), hud.transform.Find ("HUD_Button_Options").GetComponent<GPSelectableElement> ().RIGHT);

		Camera cam = Make ("Main Camera").AddComponent<Camera> ();
		cam.tag = "MainCamera";
		cam.aspect = 4f / 3f;
		hud.SetMenuHud (true, "T_MENU_PLAY", true, true, false, true, false, false);
		Assert.Equal (45, hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ().fontSize);
		Assert.Equal (0.875f, hud.transform.Find ("HUD_Button_Back").GetComponent<TweenScale> ().to.x);
	}

	[Fact]
	public void MenuButtonsMoveBetweenPanelsAndScenes ()
	{
		BuildMenu (GameController.Scenes.Menu);
		panels.OpenPanel (hud);
		hud.Back ();
		Assert.Same (panels.QuitPanel, panels.getTopPanel ());
		Assert.True (hud.gameObject.activeSelf);
		panels.OpenPanel (panels.Customization);
		hud.Back ();
		Assert.Same (panels.QuitPanel, panels.getTopPanel ());

		panels.Analytics.gameObject.SetActive (true);
		hud.Button_Options ();
		hud.Button_Play ();
		Assert.Same (panels.QuitPanel, panels.getTopPanel ());
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		panels.Analytics.gameObject.SetActive (false);
		hud.Button_Options ();
		Assert.Same (panels.OptionsInMenu, panels.getTopPanel ());
		Assert.Equal (1, Plays ("ButtonClick"));
		hud.Button_InApp ();
		Assert.Same (panels.InApp, panels.getTopPanel ());
		Assert.True (System.Array.TrueForAll (hud.colliders, c => !c.enabled));

		panels.LoadFadeToBlack (0.5f, true);
		hud.Button_Play ();
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		Host.Run (0.6f);
		hud.Button_Play ();
		Assert.Equal (GameController.Scenes.Game, game.sceneLoaded);

		BuildMenu (GameController.Scenes.Game);
		Make ("Player").AddComponent<PlayerControl_Stage> ();
		Host.Broadcast ("OnLevelWasLoaded", 1);
		hud.Button_Options ();
		Assert.Same (panels.PausePanel, panels.getTopPanel ());
		panels.OpenPanel (panels.MainMenu);
		panels.OpenPanel (hud, true);
		hud.Button_Play ();
		Assert.Same (panels.HudPanel, panels.getTopPanel ());
		Assert.DoesNotContain (panels.MainMenu, panels.PanelStack);
		Assert.True (game.GetGameStarted ());
		panels.OpenPanel (hud, true);
		panels.GameOver.gameObject.SetActive (true);
		hud.Button_Options ();
		Assert.Same (hud, panels.getTopPanel ());

		hud.Button_WorldMap ();
		Assert.Equal (GameController.Scenes.WorldMap, game.sceneLoaded);
		BuildMenu (GameController.Scenes.Menu);
		hud.Button_MiniGame ();
		Assert.True (panels.IsFading ());
		Host.Run (0.9f);
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		Host.Run (0.2f);
		Assert.Equal (GameController.Scenes.MiniGame, game.sceneLoaded);
		BuildMenu (GameController.Scenes.Game);
		hud.Button_Backstage ();
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
	}
}
