using System;
using UnityEngine;

/// <summary>
/// The host's part and no more: registers the scenes, builds the start scene as Unity would hold it,
/// steps frames and prints what the game shows.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		foreach (string scene in Enum.GetNames (typeof(GameController.Scenes)))
			Host.RegisterScene (scene, () => { });

		GameObject start = new GameObject ("GameController");
		start.AddComponent<InputController> ();
		start.AddComponent<AudioController> ();
		start.AddComponent<MissionController> ();
		start.AddComponent<ScrollController> ();
		start.AddComponent<AssetLoaderSDL> ();
		start.AddComponent<GameController> ();
		Host.Step ();
		Show ();

		GameController.Instance.LoadGameRoom ();
		Host.Step ();
		Show ();
		Host.Broadcast ("OnApplicationQuit");
	}

	static void Show ()
	{
		GameController game = GameController.Instance;
		Console.WriteLine ("scene: " + game.sceneLoaded + ", coins: " + game.GetPlayerCoins () + ", hearts: " + game.GetHearts ());
	}
}
