/*
 * Checks small menu and scene components one at a time. Each check builds a bare object tree with
 * Make, adds the component, and drives it with Host.Step, SendMessage or a direct call. It then
 * reads back which objects are active, where they sit, which font or text they carry, or what was
 * written to Host.log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuPartTests : SceneTest
{
	[Fact]
	public void ScoreCounterPoolsSortedDigitsAndWritesScores ()
	{
		GameObject counter = Make ("Counter");
		GameObject numbers = Make ("Numbers", counter);
		// The ten digit children are added out of order. After one step the holder has fifty
		// children, none of them active, so the counter has added copies of the ten it was given.
		foreach (string name in new[] { "7", "3", "0", "9", "1", "5", "2", "8", "4", "6" })
			Make (name, numbers);
		counter.AddComponent<ScoreCounter> ();
		Host.Step ();
		Assert.Equal (50, numbers.transform.childCount);
		// Passing true includes inactive children in the search. The holder is left out because it
		// stays active itself.
		Assert.DoesNotContain (numbers.GetComponentsInChildren<Transform> (true), t => t != numbers.transform && t.gameObject.activeSelf);

		// Showing 407 activates three digits, and sorting them by x gives their left-to-right
		// order. Only the first character of each name is compared, so anything appended to the
		// names of the copies does not matter.
		counter.SendMessage ("WriteScore", 407);
		Transform[] shown = numbers.GetComponentsInChildren<Transform> ().Where (t => t != numbers.transform).OrderBy (t => t.localPosition.x).ToArray ();
		Assert.Equal (new[] { "4", "0", "7" }, shown.Select (t => t.name.Substring (0, 1)));
		// Neighbouring digits sit one unit apart, here from x = 8 to x = 10.
		Assert.Equal (new[] { 8f, 9f, 10f }, shown.Select (t => t.localPosition.x));

		// digitArr returns the most significant digit first, and 0 gives a single 0 rather than an
		// empty array.
		Assert.Equal (new[] { 0 }, ScoreCounter.digitArr (0));
		Assert.Equal (new[] { 1, 0, 2, 5 }, ScoreCounter.digitArr (1025));
	}

	[Fact]
	public void MenuButtonSwapsOptionsAndPause ()
	{
		GameObject root = Make ("HUD");
		GameObject option = Make ("Options", root), pause = Make ("Pause", root);
		pause.SetActive (false);
		NewMenuButton menu = root.AddComponent<NewMenuButton> ();
		// Both groups are assigned through Host.Set before any click. Pause starts hidden and
		// options starts shown.
		Host.Set (menu, "option", option);
		Host.Set (menu, "pause", pause);
		GameObject open = Make ("Options_button", Make ("Buttons", root));
		open.AddComponent<NewMenuButtonClick> ();
		GameObject resume = Make ("resume_button", pause);
		resume.AddComponent<NewMenuButtonClick> ();

		// A click on the options button hides the options group and shows pause. A click on
		// resume, which sits under pause, turns both back.
		open.SendMessage ("OnMouseDown");
		Assert.False (option.activeSelf);
		Assert.True (pause.activeSelf);
		resume.SendMessage ("OnMouseDown");
		Assert.True (option.activeSelf);
		Assert.False (pause.activeSelf);
	}

	[Fact]
	public void ShopItemHidesChildrenWithoutSprites ()
	{
		GameObject item = Make ("Item");
		item.AddComponent<UI2DSprite> ();
		GameObject empty = Make ("Empty", item), filled = Make ("Filled", item);
		empty.AddComponent<UI2DSprite> ();
		// Only Filled gets a sprite. After a step, the item and Filled stay active while Empty,
		// whose UI2DSprite has no sprite, is hidden.
		filled.AddComponent<UI2DSprite> ().sprite2D = new Sprite ();
		item.AddComponent<CustomizationShopItem> ();
		Host.Step ();
		Assert.True (item.activeSelf && filled.activeSelf);
		Assert.False (empty.activeSelf);
	}

	[Fact]
	public void FontSwitcherReplacesTheFont ()
	{
		// Three font prefabs are registered under Fonts/ plus their name. The array keeps the
		// listed order, so fonts[1] is the one registered as Garuda.
		UIFont[] fonts = new[] { "Slackey", "Garuda", "Default" }.Select (name => {
			GameObject prefab = new GameObject (name);
			Host.RegisterPrefab ("Fonts/" + name, prefab);
			return prefab.AddComponent<UIFont> ();
		}).ToArray ();
		GameObject ui = Make ("Font");
		UIFont own = ui.AddComponent<UIFont> ();
		own.dynamicFont = new Font ();
		ui.AddComponent<FontSwitcher> ();
		GameObject panel = Make ("Panel");
		Make ("Label", panel).AddComponent<UILabel> ().bitmapFont = own;
		panel.AddComponent<Panel> ();

		// Choosing Garuda points the scene UIFont's replacement at the Garuda prefab, and GetFont
		// reports the same choice back.
		FontSwitcher.SetFont (FontSwitcher.Fonts.Garuda);
		Assert.Same (fonts [1], own.replacement);
		Assert.Equal (FontSwitcher.Fonts.Garuda, FontSwitcher.GetFont ());

		// A TextMesh with a TextMeshFontSwitcher takes the scene UIFont's dynamic font after a
		// step. Its MeshRenderer takes that font's material.
		GameObject sign = Make ("Text");
		MeshRenderer meshRenderer = sign.AddComponent<MeshRenderer> ();
		TextMesh text = sign.AddComponent<TextMesh> ();
		sign.AddComponent<TextMeshFontSwitcher> ();
		Host.Step ();
		Assert.Same (own.dynamicFont, text.font);
		Assert.Same (own.dynamicFont.material, meshRenderer.material);
	}

	[Fact]
	public void HeightColliderFollowsTheCamera ()
	{
		Camera cam = Make ("Main Camera").AddComponent<Camera> ();
		cam.tag = "MainCamera";
		GameObject go = Make ("Height");
		// The holder starts at y = 7. After a step it follows the camera's x of 12, keeps its own
		// y and sits at z = 0 instead of the camera's -10.
		go.transform.position = new Vector3 (0, 7, 0);
		GameObject col = Make ("HeightCol", go);
		HeightColliders height = go.AddComponent<HeightColliders> ();
		cam.transform.position = new Vector3 (12, 0, -10);
		Host.Step ();
		Assert.Equal (new Vector3 (12, 7, 0), go.transform.position);
		// Switching the collider off deactivates the HeightCol child, and IsColliderActive reports
		// false. Switching it on reports true again.
		height.SetColliderActive (false);
		Assert.False (col.activeSelf || height.IsColliderActive ());
		height.SetColliderActive (true);
		Assert.True (height.IsColliderActive ());
	}

	[Fact]
	public void SignWritesTheDistance ()
	{
		GameObject sign = Make ("Sign");
		TextMesh text = Make ("Score Text", sign).AddComponent<TextMesh> ();
		// Init appends "m" to the given distance and writes it to the TextMesh on the Score Text
		// child.
		sign.AddComponent<HighscoreSign> ().Init ("120");
		Assert.Equal ("120m", text.text);
	}

	[Fact]
	public void DebuggerLogsOnlyWhileTurned ()
	{
		GameObject body = Make ("Body");
		// The parent Animator is set half way through its state, so the second logged line can be
		// checked as 0.5.
		body.AddComponent<Animator> ().normalizedTime = 0.5f;
		GameObject arm = Make ("Arm", body);
		arm.AddComponent<TransformDebugger> ();
		// With no rotation, a step logs nothing. Turning the arm to y = 30 logs a line with
		// Time.time and the angle, followed by the parent animator's normalized time.
		Host.Step ();
		Assert.Empty (Host.log);
		arm.transform.localEulerAngles = new Vector3 (0, 30, 0);
		Host.Step ();
		Assert.Equal (new[] { Time.time + " y is not null: y=30", "0.5" }, Host.log);
	}
}
