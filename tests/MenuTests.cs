/*
 * Drives the menu HUD, the panel stack, the buy counters, gamepad selection and swiping on top of
 * a started game. BuildMenu keeps one GameController per check and puts it in the wanted scene. It
 * then registers the sounds that are counted and refreshes the panels and hud fields that every
 * check reads. Checks call HUD methods or send clicks, step or run time, and then read the top
 * panel, the loaded scene, label texts, sprite names, tween and collider states, and how many
 * times a sound played.
 */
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
		// The game is reused across calls. A check that started its own game, or moved to another
		// scene, keeps building on that same controller.
		if (game == null)
			game = StartGame ();
		if (scene == GameController.Scenes.Game)
			game.LoadGameRoom ();
		else if (game.sceneLoaded != scene)
			game.LoadMenuRoom (false);
		Sounds ("ButtonClick", "CoinCollect", "Heartbeat");
		panels = Panels ();
		hud = panels.MenuHUD;
	}

	UILabel CoinLabel { get { return hud.coinCounterLabel; } }

	[Fact]
	public void CountersCountUpAfterARunAndShowChanges ()
	{
		// The player holds 10 coins, the reset comes next, and then 30 more are earned. The reset
		// between the two increments is why the label is expected to start at 10 and end at 40.
		game = StartGame ();
		game.IncrementPlayerCoins (10);
		game.ResetPlayerGameCoins ();
		game.IncrementPlayerCoins (30);
		BuildMenu (GameController.Scenes.Game);
		panels.Score.gameObject.SetActive (true);
		// With the score panel open in CountCoins, UpdateCoinLabel first shows the old total and
		// sets countUp.
		panels.Score.scoreState = Panel_Score.ScoreState.CountCoins;
		hud.UpdateCoinLabel ();
		Assert.Equal ("10", CoinLabel.text);
		Assert.True (hud.countUp);
		// After 0.75 s the label is somewhere between 10 and 40. After one more second it reads
		// 40, the coin sound has played between 10 and 30 times, and the score panel has reached
		// Finished.
		Host.Run (0.75f);
		Assert.InRange (int.Parse (CoinLabel.text), 11, 39);
		Host.Run (1f);
		Assert.Equal ("40", CoinLabel.text);
		Assert.InRange (Plays ("CoinCollect"), 10, 30);
		Assert.Equal (Panel_Score.ScoreState.Finished, panels.Score.scoreState);

		// Spending 5 with no count running shows 35 at once. It starts the subtract colour tween
		// and leaves the add tween off.
		game.IncrementPlayerCoins (-5);
		game.ResetPlayerGameCoins ();
		hud.UpdateCoinLabel ();
		Assert.Equal ("35", CoinLabel.text);
		Assert.True (hud.transform.Find ("CoinsSubstract_Color").GetComponent<TweenColor> ().enabled);
		Assert.False (hud.transform.Find ("CoinsAdd_Color").GetComponent<TweenColor> ().enabled);

		// Writing hearts directly and calling UpdateHeartLabel with no argument updates the label
		// without a heartbeat. After hearts rise from 2 to 3, passing false plays the heartbeat
		// once and starts the add scale tween.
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
		// With these flags, the title key is looked up as Play and the play button pulses.
		// Backstage and the stars are hidden, back is shown, and options keeps the settings
		// sprite.
		hud.SetMenuHud (true, "T_MENU_PLAY", true, true, false, true, false, false);
		Assert.Equal ("Play", hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ().text);
		Assert.True (hud.transform.Find ("HUD_Button_Play").GetComponent<TweenScale> ().enabled);
		Assert.False (hud.transform.Find ("HUD_Button_Backstage").gameObject.activeSelf);
		Assert.True (hud.transform.Find ("HUD_Button_Back").gameObject.activeSelf);
		Assert.False (hud.transform.Find ("HUD_Stars").gameObject.activeSelf);
		Assert.Equal ("spr_ButtonSettings01", hud.transform.Find ("HUD_Button_Options").GetComponent<UIButton> ().normalSprite);
		Assert.True (hud.transform.Find ("HUD_Button_Shop").GetComponent<UIButton> ().enabled);

		// The play tween is switched off by hand, and the ninth argument is set. The call then
		// leaves that tween off, hides the coin counter and gives options the pause sprite.
		hud.transform.Find ("HUD_Button_Play").GetComponent<TweenScale> ().enabled = false;
		hud.SetMenuHud (true, "T_MENU_PLAY", true, true, false, true, false, true, true);
		Assert.False (hud.transform.Find ("HUD_Button_Play").GetComponent<TweenScale> ().enabled);
		Assert.False (hud.coinCounterSprite.gameObject.activeSelf);
		Assert.Equal ("spr_ButtonPause01", hud.transform.Find ("HUD_Button_Options").GetComponent<UIButton> ().normalSprite);
		// Over the InApp panel with every flag off, the shop button is disabled. The empty title
		// hides the title object.
		panels.OpenPanel (panels.InApp, true);
		hud.SetMenuHud (true, "", false, false, false, false, false, false);
		Assert.False (hud.transform.Find ("HUD_Button_Shop").GetComponent<UIButton> ().enabled);
		Assert.False (hud.transform.Find ("HUD_Title").gameObject.activeSelf);

		panels.ClosePanel (panels.InApp);
		// Each SwitchCoinLabel call flips the counter between the shop sprite, anchored 178 from
		// the right, and the standard sprite. The counter stays the options button's right-hand
		// gamepad neighbour.
		hud.SwitchCoinLabel ();
		Assert.Equal ("spr_CounterVinylTotalShop03", hud.coinCounterSprite.normalSprite);
		Assert.Equal (178, hud.coinCounterSprite.GetComponent<UISprite> ().rightAnchor.absolute);
		hud.SwitchCoinLabel ();
		Assert.Equal ("spr_CounterVinylTotalShopStandard02", hud.coinCounterSprite.normalSprite);
		Assert.Same (hud.coinCounterSprite.GetComponent<GPSelectableElement> (), hud.transform.Find ("HUD_Button_Options").GetComponent<GPSelectableElement> ().RIGHT);

		// With a 4:3 main camera, the same layout call gives the title a font size of 45 and
		// tweens the back button to 0.875.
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
		// In the menu scene, Back from the HUD or from Customization opens the quit panel, and the
		// HUD stays active.
		BuildMenu (GameController.Scenes.Menu);
		panels.OpenPanel (hud);
		hud.Back ();
		Assert.Same (panels.QuitPanel, panels.getTopPanel ());
		Assert.True (hud.gameObject.activeSelf);
		panels.OpenPanel (panels.Customization);
		hud.Back ();
		Assert.Same (panels.QuitPanel, panels.getTopPanel ());

		// While Analytics is active, Options and Play have no effect: the quit panel stays on top
		// and the scene stays Menu.
		panels.Analytics.gameObject.SetActive (true);
		hud.Button_Options ();
		hud.Button_Play ();
		Assert.Same (panels.QuitPanel, panels.getTopPanel ());
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		panels.Analytics.gameObject.SetActive (false);
		// Once Analytics is closed, Options opens OptionsInMenu with one click sound. InApp then
		// goes on top and disables every HUD collider.
		hud.Button_Options ();
		Assert.Same (panels.OptionsInMenu, panels.getTopPanel ());
		Assert.Equal (1, Plays ("ButtonClick"));
		hud.Button_InApp ();
		Assert.Same (panels.InApp, panels.getTopPanel ());
		Assert.True (System.Array.TrueForAll (hud.colliders, c => !c.enabled));

		// During a half-second fade to black, Play does not change the scene. After 0.6 s the same
		// button loads the game.
		panels.LoadFadeToBlack (0.5f, true);
		hud.Button_Play ();
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
		Host.Run (0.6f);
		hud.Button_Play ();
		Assert.Equal (GameController.Scenes.Game, game.sceneLoaded);

		// In the game scene, with a player and OnLevelWasLoaded broadcast, Options opens the pause
		// panel instead of the options panel.
		BuildMenu (GameController.Scenes.Game);
		Make ("Player").AddComponent<PlayerControl_Stage> ();
		Host.Broadcast ("OnLevelWasLoaded", 1);
		hud.Button_Options ();
		Assert.Same (panels.PausePanel, panels.getTopPanel ());
		// Play from the HUD over MainMenu removes MainMenu from the stack, leaves the in-game HUD
		// panel on top and starts the game.
		panels.OpenPanel (panels.MainMenu);
		panels.OpenPanel (hud, true);
		hud.Button_Play ();
		Assert.Same (panels.HudPanel, panels.getTopPanel ());
		Assert.DoesNotContain (panels.MainMenu, panels.PanelStack);
		Assert.True (game.GetGameStarted ());
		// While GameOver is active, Options leaves the HUD on top.
		panels.OpenPanel (hud, true);
		panels.GameOver.gameObject.SetActive (true);
		hud.Button_Options ();
		Assert.Same (hud, panels.getTopPanel ());

		// WorldMap loads at once. MiniGame starts a fade, and the scene is still Menu at 0.9 s but
		// MiniGame by 1.1 s. Backstage from the game scene goes to Menu.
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

	ShowBuyableCount Counter (ShowBuyableCount.Source source, bool hideIfZero)
	{
		GameObject go = Make (source.ToString ());
		// The object stays inactive while source and HideIfZero are set. Awake and OnEnable then
		// see those values when it is activated.
		go.SetActive (false);
		Make ("Label", go).AddComponent<UILabel> ();
		go.AddComponent<UISprite> ();
		go.AddComponent<TweenScale> ();
		ShowBuyableCount counter = go.AddComponent<ShowBuyableCount> ();
		Host.Set (counter, "source", source);
		Host.Set (counter, "HideIfZero", hideIfZero);
		go.SetActive (true);
		return counter;
	}

	[Fact]
	public void BuyableCountersCountAffordableItemsNotBoughtYet ()
	{
		BuildMenu (GameController.Scenes.Menu);
		// The player has 140 coins, and upgrades cost 60, 90 and 500, so two are affordable and
		// Upgrades shows 2. Three items are recorded as shopped with states 1, 1 and 2.
		game.IncrementPlayerCoins (140);
		panels.Upgrade.upgradePrices = new[] { 60, 90, 500 };
		foreach (int[] item in new[] { new[] { 1001, 1 }, new[] { 1201, 1 }, new[] { 1401, 2 } })
			game.GetSaveDataContainer ().playerSaveData.shoppedItems.Add (new ShoppedItemClass (item [0], item [1]));
		ShowBuyableCount[] counters = {
			Counter (ShowBuyableCount.Source.CustFaces, false), Counter (ShowBuyableCount.Source.CustHats, false), Counter (ShowBuyableCount.Source.Customization, false),
			Counter (ShowBuyableCount.Source.Upgrades, false), Counter (ShowBuyableCount.Source.Backstage, false), Counter (ShowBuyableCount.Source.CustHair, true) };
		Host.Step ();
		// Expected counts, in order: faces 1, hats 0, customization 1, upgrades 2, backstage 3,
		// hair 0. The hair counter was made with HideIfZero, so it is hidden.
		Assert.Equal (new[] { "1", "0", "1", "2", "3", "0" }, System.Array.ConvertAll (counters, c => c.transform.Find ("Label").GetComponent<UILabel> ().text));
		Assert.False (counters [5].gameObject.activeSelf);
		// After the third shopped entry is removed and the count refreshed, Customization still
		// shows 1.
		game.GetSaveDataContainer ().playerSaveData.shoppedItems.RemoveAt (2);
		counters [2].UpdateCount ();
		Assert.Equal ("1", counters [2].GetComponentInChildren<UILabel> ().text);
		Assert.True (counters [0].IsTweening ());

		// AllowTween(false) stops the pulse and switches to the pressed sprite. AllowTween(true)
		// brings both back.
		counters [0].AllowTween (false);
		Assert.False (counters [0].GetComponent<TweenScale> ().enabled);
		Assert.Equal ("spr_NewsCounterPressed02", counters [0].GetComponent<UISprite> ().spriteName);
		counters [0].AllowTween (true);
		Assert.True (counters [0].GetComponent<TweenScale> ().enabled);
		Assert.Equal ("spr_NewsCounter02", counters [0].GetComponent<UISprite> ().spriteName);
	}

	[Fact]
	public void TapToStartPlays ()
	{
		BuildMenu (GameController.Scenes.Menu);
		// With a Panel_IngameMenu present under that name, a click on TapToStart loads the game
		// scene.
		Make ("MainMenu_Normal").AddComponent<Panel_IngameMenu> ();
		Make ("Tap").AddComponent<TapToStart> ().SendMessage ("OnClick");
		Assert.Equal (GameController.Scenes.Game, game.sceneLoaded);
	}

	GPSelectableElement Element (string name, GameObject parent = null)
	{
		return Make (name, parent).AddComponent<GPSelectableElement> ();
	}

	[Fact]
	public void GamepadSelectionMovesBetweenElements ()
	{
		BuildMenu (GameController.Scenes.Menu);
		GamepadController pad = panels.GamepadController;
		Panel_Customization shop = panels.Customization;
		GPSelectableElement a = Element ("A"), b = Element ("B"), level = Element ("Level");
		level.gameObject.AddComponent<WorldMapLevel> ();
		Make ("GC_Highlight", level.gameObject).AddComponent<TweenColor> ();
		a.RIGHT = b;
		b.LEFT = level;
		// Element a notifies the shop's Button_Right both on a right move and on leaving. Moving
		// right from a therefore switches the shop category to Hair.
		a.NotifyOnGamepadRIGHT = new EventDelegate (shop, "Button_Right");
		a.NotifyOnGamepadLeave = new EventDelegate (shop, "Button_Right");
		// Selecting the element that is already selected does not play the click a second time.
		pad.Select (a);
		pad.Select (a);
		Assert.Equal (1, Plays ("ButtonClick"));
		pad.Move (GPSelectableElement.Neighbour.Right);
		Assert.True (b.IsSelected () && !a.IsSelected ());
		Assert.Equal (GameController.ItemType.Hair, shop.category);
		// Moving left from b reaches the world-map level. Its GC_Highlight child is shown while it
		// is selected and hidden once b is selected again.
		pad.Move (GPSelectableElement.Neighbour.Left);
		Assert.True (level.IsSelected ());
		Assert.True (level.transform.Find ("GC_Highlight").gameObject.activeSelf);
		pad.Select (b);
		Assert.False (level.transform.Find ("GC_Highlight").gameObject.activeSelf);
		// A disabled WorldMapLevel is no longer returned as b's left neighbour.
		Host.Set (level.GetComponent<WorldMapLevel> (), "disabled", true);
		Assert.Null (b.GetNeighbour (GPSelectableElement.Neighbour.Left));

		UIButton button = b.gameObject.AddComponent<UIButton> ();
		button.onClick.Add (new EventDelegate (shop, "Button_Left"));
		// GPOnPress(true) puts the UIButton into Pressed. pad.Click then runs its onClick,
		// switching the category to Pants, and returns the button to Normal.
		b.GPOnPress (true);
		Assert.Equal (UIButtonColor.State.Pressed, button.state);
		pad.Click ();
		Assert.Equal (GameController.ItemType.Pants, shop.category);
		Assert.Equal (UIButtonColor.State.Normal, button.state);
		WorldMapButton map = level.gameObject.AddComponent<WorldMapButton> ();
		map.onClick = new EventDelegate (shop, "Button_Right");
		// GPOnClick on an element that carries a WorldMapButton runs that button's onClick.
		level.GPOnClick ();
		Assert.Equal (GameController.ItemType.Hair, shop.category);

		UIScrollView view = Make ("View").AddComponent<UIScrollView> ();
		view.gameObject.AddComponent<UICenterOnChild> ();
		GPSelectableElement far = Element ("Far", view.gameObject);
		far.transform.localPosition = new Vector3 (0, 300, 0);
		Host.Set (far, "ScrollView", view);
		// Selecting an element 300 up inside a centring scroll view springs the view to y = -300.
		pad.Select (far);
		Assert.Equal (-300f, view.GetComponent<SpringPanel> ().target.y);

		panels.OpenPanel (shop);
		GPSelectableElement[] grid = new GPSelectableElement[4];
		for (int i = 0; i < 4; i++) {
			grid [i] = Element ("Item" + i, shop.gameObject);
			grid [i].gameObject.AddComponent<CustomizationItem> ().itemCode = 1001 + i;
			grid [i].gameObject.AddComponent<CustomizationIemGPConfigurator> ();
		}
		// From item 0, right reaches item 1 and down keeps item 1. Left and then down end on item
		// 3.
		pad.Select (grid [0]);
		pad.Move (GPSelectableElement.Neighbour.Right);
		Assert.Same (grid [1], pad.lastSelectedElement);
		pad.Move (GPSelectableElement.Neighbour.Down);
		Assert.Same (grid [1], pad.lastSelectedElement);
		pad.Move (GPSelectableElement.Neighbour.Left);
		pad.Move (GPSelectableElement.Neighbour.Down);
		Assert.Same (grid [3], pad.lastSelectedElement);
		// With item 1004 recorded as shopped, clicking it selects it in the shop and writes it to
		// the first customization slot.
		game.GetSaveDataContainer ().playerSaveData.shoppedItems.Add (new ShoppedItemClass (1004, 2));
		pad.Click ();
		Assert.Equal (1004, shop.selectedItem.itemCode);
		Assert.Equal (1004, game.GetSaveDataContainer ().playerSaveData.customization [0]);
	}

	[Fact]
	public void SwipeTurnsTheShopsPages ()
	{
		BuildMenu (GameController.Scenes.Menu);
		Make ("UI Camera").AddComponent<Camera> ().gameObject.AddComponent<UICamera> ();
		GameObject arrows = Make ("Arrows", panels.Customization.gameObject);
		Make ("Button_ArrowLeft", arrows).transform.position = new Vector3 (-2, 1, 0);
		GameObject go = Make ("Swipe", arrows);
		go.SetActive (false);
		SwipeDetect swipe = go.AddComponent<SwipeDetect> ();
		Host.Set (swipe, "panel", panels.Customization);
		go.SetActive (true);
		Host.Step ();
		panels.OpenPanel (panels.Customization);

		// Each drag presses at one x, optionally cancels the swipe, and releases at another x 10
		// pixels higher.
		System.Action<float, float, bool> drag = (from, to, cancel) => {
			Host.SetMousePosition (new Vector3 (from, 300, 0));
			Host.SetMouseButton (true);
			Host.Step ();
			if (cancel)
				swipe.CancelSwipe ();
			Host.SetMousePosition (new Vector3 (to, 310, 0));
			Host.SetMouseButton (false);
			Host.Step ();
		};
		// A 100-pixel drag right turns to Hats, and two drags left reach Pants. A drag from 400
		// and a 40-pixel drag both leave Pants.
		drag (600, 700, false);
		Assert.Equal (GameController.ItemType.Hats, panels.Customization.category);
		drag (700, 600, false);
		drag (700, 600, false);
		Assert.Equal (GameController.ItemType.Pants, panels.Customization.category);
		drag (400, 500, false);
		drag (600, 640, false);
		Assert.Equal (GameController.ItemType.Pants, panels.Customization.category);
		// Back turns PanelActive off. After reopening, a cancelled drag changes no page and leaves
		// PanelActive off.
		panels.Customization.Back ();
		Assert.False (swipe.PanelActive);
		panels.OpenPanel (panels.Customization);
		drag (600, 700, true);
		Assert.Equal (GameController.ItemType.Pants, panels.Customization.category);
		Assert.False (swipe.PanelActive);
	}

	void Click (string button, string method)
	{
		Transform t = hud.transform.Find (button);
		// The button's onClick is wired to the HUD method first, so the sent OnClick reaches that
		// method.
		t.GetComponent<UIButton> ().onClick.Add (new EventDelegate (hud, method));
		t.SendMessage ("OnClick");
	}

	[Fact]
	public void ScenesOpenTheirFirstPanelsWithTheHudsLayout ()
	{
		BuildMenu (GameController.Scenes.Game);
		Panel menu = panels.MainMenu;
		// The MainMenu panel's HUD flags are set before the first step. The game scene then opens
		// MainMenu with the HUD above it, laid out from those flags, while the world map opens
		// only the HUD.
		menu.menuHud = menu.hudOptions = menu.hudPlay = menu.hudBackstage = true;
		menu.hudTitle = "T_MENU_PLAY";
		Host.Step ();
		Assert.Equal (new Panel[] { menu, hud }, panels.PanelStack);
		Assert.Equal ("Play", hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ().text);
		Assert.True (hud.transform.Find ("HUD_Button_Backstage").gameObject.activeSelf);
		Assert.False (hud.transform.Find ("HUD_Button_Back").gameObject.activeSelf);
		game.LoadWorldRoom ();
		BuildMenu (GameController.Scenes.WorldMap);
		Host.Step ();
		Assert.Equal (new Panel[] { hud }, panels.PanelStack);
	}

	[Fact]
	public void HudStaysUnderTheShopAndOpensAgain ()
	{
		BuildMenu (GameController.Scenes.Menu);
		Panel menu = panels.MainMenu, shop = panels.InApp;
		// Opening the shop keeps the HUD active under it. Back returns the stack to MainMenu and
		// HUD, re-enables the colliders, restores the Play title, hides Back and leaves the
		// gamepad on an active element.
		menu.menuHud = menu.hudOptions = menu.hudPlay = menu.hudBackstage = shop.menuHud = shop.hudBack = true;
		menu.hudTitle = "T_MENU_PLAY";
		shop.hudTitle = "T_MENU_SHOP";
		hud.lastChildElement = hud.transform.Find ("HUD_Button_Play").GetComponent<GPSelectableElement> ();
		Host.Step ();
		Click ("HUD_Button_Shop", "Button_InApp");
		Assert.Same (panels.InApp, panels.getTopPanel ());
		Assert.True (hud.gameObject.activeSelf);
		Click ("HUD_Button_Back", "Button_Back");
		Assert.Equal (new Panel[] { menu, hud }, panels.PanelStack);
		Assert.True (System.Array.TrueForAll (hud.colliders, c => c.enabled));
		Assert.Equal ("Play", hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ().text);
		Assert.False (hud.transform.Find ("HUD_Button_Back").gameObject.activeSelf);
		Assert.True (panels.GamepadController.lastSelectedElement.gameObject.activeInHierarchy);
	}

	[Fact]
	public void PadMovesAndClicksTheSelection ()
	{
		BuildMenu (GameController.Scenes.Game);
		GPSelectableElement play = hud.transform.Find ("HUD_Button_Play").GetComponent<GPSelectableElement> ();
		play.RIGHT = hud.transform.Find ("HUD_Button_Backstage").GetComponent<GPSelectableElement> ();
		play.RIGHT.GetComponent<UIButton> ().onClick.Add (new EventDelegate (hud, "Button_Backstage"));
		play.NotifyOnGamepadDOWN = new EventDelegate (hud, "GPLeaveMenuHUDPanel");
		// The gamepad starts from play on the HUD. Down calls GPLeaveMenuHUDPanel, and right
		// reaches backstage, whose click runs Button_Backstage.
		hud.lastChildElement = play;
		Panel_HallOfFame fame = Make ("HallOfFame", panels.gameObject).AddComponent<Panel_HallOfFame> ();
		fame.scrollView = Make ("Scroll", fame.gameObject).AddComponent<UIScrollView> ();
		fame.scrollView.enabled = false;
		panels.HallOfFame = fame;
		Host.Step ();
		panels.OpenPanel (fame, true);
		// Each key is held for one step and released for one. The expected end is the hall-of-fame
		// scroll view enabled and the menu scene loaded.
		foreach (KeyCode key in new[] { KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.JoystickButton0 }) {
			Host.SetKey (key, true);
			Host.Step ();
			Host.SetKey (key, false);
			Host.Step ();
		}
		Assert.True (fame.scrollView.enabled);
		Assert.Equal (GameController.Scenes.Menu, game.sceneLoaded);
	}
}
