using UnityEngine;
using Xunit;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh player and builds the objects its scene would hold.</summary>
public abstract class SceneTest
{
	protected readonly string dataPath = System.IO.Path.Combine (System.IO.Path.GetTempPath (), System.Guid.NewGuid ().ToString ());

	protected SceneTest () { Host.Reset (); }

	/// <summary>Builds the start scene as Unity would hold it, with empty scenes to move to, and runs its first frame.</summary>
	protected GameController StartGame ()
	{
		Host.SetPersistentDataPath (dataPath);
		foreach (string scene in new[] { "Menu", "Game", "WorldMap", "MiniGame" })
			Host.RegisterScene (scene, () => { });
		GameObject go = new GameObject ("GameController");
		go.AddComponent<InputController> ();
		go.AddComponent<AudioController> ();
		go.AddComponent<MissionController> ();
		go.AddComponent<ScrollController> ();
		go.AddComponent<AssetLoaderSDL> ();
		GameController game = go.AddComponent<GameController> ();
		Host.Step ();
		return game;
	}

	protected static GameObject Make (string name, GameObject parent = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The panels of a menu scene, each inactive under the PanelsController, and the menu HUD with its buttons, labels and tweens.</summary>
	protected static PanelsController Panels ()
	{
		PanelsController panels = Make ("Panels").AddComponent<PanelsController> ();
		foreach (System.Reflection.FieldInfo f in typeof(PanelsController).GetFields ())
			if (typeof(Panel).IsAssignableFrom (f.FieldType)) {
				GameObject go = Make (f.Name, panels.gameObject);
				go.SetActive (false);
				f.SetValue (panels, go.AddComponent (f.FieldType));
			}
		Panel_MenuHUD hud = panels.MenuHUD;
		Make ("Counter_Time", panels.LevelScore.gameObject);
		GameObject coin = Part<UIButton> (hud, "HUD_Coin Counter", null).gameObject;
		coin.GetComponent<UIButton> ().normalSprite = "spr_CounterVinylTotalShopStandard02";
		coin.AddComponent<UISprite> ();
		Make ("Label", coin).AddComponent<UILabel> ();
		Make ("Label_Heart", coin).AddComponent<UILabel> ();
		foreach (string[] part in new[] { new[] { "Optionsbutton", "HUD_Button_Options" }, new[] { "Playbutton", "HUD_Button_Play" }, new[] { "BackstageButton", "HUD_Button_Backstage" },
			new[] { "Backbutton", "HUD_Button_Back" }, new[] { "Title", "HUD_Title" }, new[] { "Line", "HUD_Line" }, new[] { "StarCounter", "HUD_Stars" } }) {
			GameObject go = Part<UIButton> (hud, part [1], null).gameObject;
			Host.Set (hud, part [0], go);
			Make ("Label", go).AddComponent<UILabel> ();
		}
		Host.Set (hud, "TitleText", hud.transform.Find ("HUD_Title/Label").GetComponent<UILabel> ());
		Part<UIButton> (hud, "HUD_Button_Shop", "InappButton");
		foreach (string tween in new[] { "CoinsAdd_Color", "CoinsSubstract_Color", "CoinsCount_Color" })
			Part<TweenColor> (hud, tween, tween);
		foreach (string tween in new[] { "CoinsAdd_Scale", "CoinsSubstract_Scale", "CoinsCount_Scale", "HeartAdd_Scale" })
			Part<TweenScale> (hud, tween, tween);
		hud.gameObject.SetActive (true);
		return panels;
	}

	// A part of the HUD with a disabled scale tween, a collider and a gamepad element, set in the field when named.
	static T Part<T> (Panel_MenuHUD hud, string name, string field) where T : Component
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

	/// <summary>The Master Audio object with a sound group, with one variation, for each name.</summary>
	protected static void Sounds (params string[] groups)
	{
		GameObject audio = Make ("MasterAudio");
		audio.AddComponent<MasterAudio> ();
		foreach (string group in groups)
			Make ("Variation", Make (group, audio)).AddComponent<SoundGroupVariation> ().transform.parent.gameObject.AddComponent<MasterAudioGroup> ();
	}

	protected static int Plays (string group) { return MasterAudio.Instance.transform.Find (group).GetComponentInChildren<SoundGroupVariation> ().plays; }

	protected static void Near (float[] expected, params float[] actual)
	{
		Assert.Equal (expected.Length, actual.Length);
		for (int i = 0; i < expected.Length; i++)
			Assert.Equal (expected [i], actual [i], 4);
	}
}
