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
