using System.Collections.Generic;
using System.IO;
using SaveGameData;
using UnityEngine;

/// <summary>
/// The game's start, a component of the start scene that is kept across scene loads. It loads the save
/// from the persistent data path (or begins a new one), the item database and the plug-in layer, switches
/// the scenes and holds the player's progress; the save is written when the game is paused or quits.
/// </summary>
public class GameController : MonoBehaviour {

	public enum Scenes { Menu, Game, WorldMap, MiniGame }

	public enum GameState { Menu, Game, GameOver }

	/// <summary>The customization categories, by their subcategory in the database.</summary>
	public enum ItemType { Faces = 0, Pants = 1, Hair = 2, Shirts = 3, Hats = 4 }

	public static GameController Instance;

	public Scenes sceneLoaded;
	public Scenes lastScene;
	public DBItem CurrentLevel;
	private GameObject player;
	public bool miniGameCompleted;
	/// <summary>The shield layers and power-ups the mini game hands to the next run.</summary>
	public int miniGameLayers;
	public List<StateSwitcher.PowerUps> miniGamePowerUps = new List<StateSwitcher.PowerUps>();

	private SaveDataContainer saveData;
	private GameState state;
	private int playerGameCoins;
	private Stack<string> trackedViews = new Stack<string>();

	void Awake () {
		if (Instance != null) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		// A missing, unreadable or outdated save begins a new game.
		if (File.Exists(SavePath()))
			saveData = SaveDataContainer.Load(SavePath());
		if (saveData == null || saveData.version < SaveDataContainer.saveGameVersion)
			saveData = NewSave();
		DB.Load();
		// The run's level is the last one played; a new game starts on the first story level.
		List<DBItem> levels = DB.instance.GetCategory((int)Categories.LEVELS).items;
		CurrentLevel = levels.Find(l => l.code == saveData.playerSaveData.lastPlayedLevel) ?? levels.Find(l => !l.GetItemType().endlessLevel);
		galrerel.Plugins.Start();
	}

	void Start () {
		LoadMenuRoom(true);
	}

	private static string SavePath () {
		return Path.Combine(Application.persistentDataPath, "savegame.dat");
	}

	private static SaveDataContainer NewSave () {
		SaveDataContainer save = new SaveDataContainer();
		save.version = SaveDataContainer.saveGameVersion;
		save.playerSaveData = new PlayerSaveData();
		save.playerSaveData.distance = new List<DistanceClass>();
		save.playerSaveData.sound = new float[] { 1f, 1f };
		save.playerSaveData.miniGameFirstRun = true;
		save.missionSaveData = new MissionSaveData();
		save.hallOfFameSaveData = new HallOfFameSaveData();
		save.achievementSaveData = new AchievementSaveData();
		save.interstitialInformationData = new InterstitialInformation();
		save.offerwallInformationData = new OfferwallInformation();
		save.levelSaveData = new List<LevelSaveData>();
		return save;
	}

	void OnApplicationPause (bool paused) {
		if (paused)
			Save();
	}

	void OnApplicationQuit () {
		Save();
	}

	private void Save () {
		Directory.CreateDirectory(Application.persistentDataPath);
		saveData.Save(SavePath());
	}

	void OnLevelWasLoaded (int level) {
		sceneLoaded = (Scenes)System.Enum.Parse(typeof(Scenes), Application.loadedLevelName);
		player = null;
	}

	/// <summary>The scene's "Player", found when first asked.</summary>
	public GameObject Player {
		get {
			if (player == null)
				player = GameObject.Find("Player");
			return player;
		}
	}

	public StateSwitcher stateSwitcher {
		get { return Player.GetComponent<StateSwitcher>(); }
	}

	public ScrollController ScrollController {
		get { return GetComponent<ScrollController>(); }
	}

	public HeightColliders HeightCollider {
		get {
			HeightColliders[] found = FindObjectsOfType<HeightColliders>();
			return found.Length > 0 ? found[0] : null;
		}
	}

	public AudioController AudioController {
		get { return AudioController.Instance; }
	}

	public GameState State () {
		return state;
	}

	/// <summary>The run starts: the level's missions go to the MissionController, the endless ones set up the first time.</summary>
	public void StartRun () {
		state = GameState.Game;
		if (CurrentLevel == null)
			return;
		DBItemTypeBase level = CurrentLevel.GetItemType();
		ScrollController.SetScrollSpeed(level.scrollSpeed, false, true);
		// The run starts on the ground, with the height collider on.
		HeightColliders heightCollider = HeightCollider;
		if (heightCollider != null)
			heightCollider.SetColliderActive(true);
		if (IsEndlessLevel()) {
			LevelSaveData data = GetCurrentLevelData();
			if (data.missions.Count == 0) {
				data.missions.AddRange(new MissionSaveData.MissionSaveItem[level.endlessLevelMissions.Length]);
				MissionController.instance.SetupFirstEndlessMissions(level.endlessLevelMissions, ref data);
			}
			MissionController.instance.InitEndlessMissions(level.endlessLevelMissions);
		} else
			MissionController.instance.InitMissions(level.levelMissions);
	}

	/// <summary>
	/// The run ends: the missions are saved, a story level's completed ones recorded and an endless level's
	/// completed slots given their next mission; the continent keeps its best distance, and the end panel opens.
	/// </summary>
	public void EndRun () {
		state = GameState.GameOver;
		if (CurrentLevel == null)
			return;
		MissionController.instance.GameEnded();
		List<Mission> missions = MissionController.instance.GetActiveMissions();
		for (int i = 0; i < missions.Count; i++) {
			if (missions[i] == null || !missions[i].IsComplete())
				continue;
			if (IsEndlessLevel())
				MissionController.instance.SelectNewMission(i);
			else if (!MissionController.instance.MissionCompleted(missions[i].GetID()))
				MissionController.instance.MarkAsCompleted(missions[i].GetID());
		}
		UnlockPaths();
		DistanceClass best = saveData.playerSaveData.distance.Find(d => d.continentID == CurrentLevel.subcategory);
		if (best == null) {
			best = new DistanceClass(CurrentLevel.subcategory);
			saveData.playerSaveData.distance.Add(best);
		}
		best.distance = Mathf.Max(best.distance, (int)ScrollController.GetMetersF());
		if (PanelsController.Instance != null)
			PanelsController.Instance.OpenPanel(IsEndlessLevel() ? (Panel)PanelsController.Instance.Score : PanelsController.Instance.GameOver);
	}

	/// <summary>True once the player has started running.</summary>
	public bool GetGameStarted () {
		PlayerControl_Stage stage = Player != null ? Player.GetComponent<PlayerControl_Stage>() : null;
		return stage != null && stage.running;
	}

	public void SetMiniGamePowerUps (int layers, bool magnet, bool doubleCoin) {
		miniGameLayers = layers;
		miniGamePowerUps.Clear();
		if (magnet)
			miniGamePowerUps.Add(StateSwitcher.PowerUps.Magnet);
		if (doubleCoin)
			miniGamePowerUps.Add(StateSwitcher.PowerUps.DoubleCoin);
	}

	/// <summary>The gender of the face the player wears (0 without one).</summary>
	public int GetPlayerGender () {
		int face = saveData.playerSaveData.customization[(int)ItemType.Faces];
		DBItem item = Utilities.GetCustomizationDBItems(-1).Find(i => i.code == face);
		return item == null ? 0 : item.GetItemType().gender;
	}

	/// <summary>A star for each completed mission of the levels.</summary>
	public int GetStarCount () {
		int stars = 0;
		foreach (LevelSaveData level in saveData.levelSaveData)
			if (level.missions != null)
				stars += level.missions.FindAll(m => !m.priority.GetAvailability()).Count;
		return stars;
	}

	/// <summary>Narrow screens (under 3:2) use the smaller menu.</summary>
	public bool UseAdjustedMenu () {
		return Camera.main != null && Camera.main.aspect < 1.5f;
	}

	private void LoadRoom (Scenes scene) {
		lastScene = sceneLoaded;
		Application.LoadLevel(scene.ToString());
	}

	public void LoadGameRoom () {
		LoadRoom(Scenes.Game);
	}

	public void LoadWorldRoom () {
		LoadRoom(Scenes.WorldMap);
	}

	/// <param name="firstStart">True when the start opens the menu for the first time.</param>
	public void LoadMenuRoom (bool firstStart) {
		LoadRoom(Scenes.Menu);
	}

	public void LoadMiniGameRoom () {
		LoadRoom(Scenes.MiniGame);
	}

	public SaveDataContainer GetSaveDataContainer () {
		return saveData;
	}

	/// <summary>All the player's coins, those of the current run included.</summary>
	public int GetPlayerCoins () {
		return saveData.playerSaveData.coins;
	}

	public int GetPlayerGameCoins () {
		return playerGameCoins;
	}

	public void IncrementPlayerCoins (int amount) {
		saveData.playerSaveData.coins += amount;
		playerGameCoins += amount;
	}

	public void ResetPlayerGameCoins () {
		playerGameCoins = 0;
	}

	public int GetHearts () {
		return saveData.playerSaveData.hearts;
	}

	/// <summary>The current level's save data, added to the save the first time.</summary>
	public LevelSaveData GetCurrentLevelData () {
		return GetLevelData(CurrentLevel);
	}

	/// <summary>A level's save data, added to the save the first time.</summary>
	public LevelSaveData GetLevelData (DBItem level) {
		LevelSaveData data = saveData.levelSaveData.Find(l => l.levelCode == level.code);
		if (data == null) {
			data = new LevelSaveData();
			data.levelCode = level.code;
			data.missions = new List<MissionSaveData.MissionSaveItem>();
			// A story level keeps a save item for each of its missions.
			if (!level.GetItemType().endlessLevel && level.GetItemType().levelMissions != null) {
				foreach (DBLevelMissions mission in level.GetItemType().levelMissions) {
					MissionSaveData.MissionSaveItem item = new MissionSaveData.MissionSaveItem();
					item.priority = new MissionsInternal.MissionPriority(mission.missionID, mission.prioritySteps);
					item.priority.availability = true;
					item.progression = new List<object>();
					data.missions.Add(item);
				}
			}
			saveData.levelSaveData.Add(data);
		}
		return data;
	}

	/// <summary>
	/// A story level whose missions are all completed is finished: each level that requires it gets its road
	/// from it (the entry of that requirement) opened.
	/// </summary>
	public void UnlockPaths () {
		if (IsEndlessLevel() || GetCurrentLevelData().missions.Exists(m => m.priority.GetAvailability()))
			return;
		foreach (DBItem level in DB.instance.GetCategory((int)Categories.LEVELS).items) {
			string[] required = level.GetItemType().levelRequirement.Split(',');
			for (int i = 0; i < required.Length; i++)
				if (required[i] == CurrentLevel.code.ToString()) {
					LevelSaveData data = GetLevelData(level);
					if (data.unlockedPaths == null)
						data.unlockedPaths = new bool[required.Length];
					data.unlockedPaths[i] = true;
				}
		}
	}

	public bool IsEndlessLevel () {
		return CurrentLevel != null && CurrentLevel.GetItemType().endlessLevel;
	}

	public int GetScaffoldType () {
		return CurrentLevel.GetItemType().scaffoldVersion;
	}

	/// <summary>The best distance on a continent; -1 for the current level's continent.</summary>
	public int GetPlayerHighscore (int continent) {
		if (continent == -1)
			continent = CurrentLevel.subcategory;
		DistanceClass best = saveData.playerSaveData.distance.Find(d => d.continentID == continent);
		return best == null ? 0 : best.distance;
	}

	public void TrackView (string view) {
		trackedViews.Push(view);
		galrerel.AnalyticsManager.Instance.TrackView(view);
	}

	/// <summary>Leaves the current view and tracks the one before it again.</summary>
	public void PopTrackedView () {
		if (trackedViews.Count > 0)
			trackedViews.Pop();
		if (trackedViews.Count > 0)
			galrerel.AnalyticsManager.Instance.TrackView(trackedViews.Peek());
	}

	public void TrackEvent (string category, string action, string label) {
		galrerel.AnalyticsManager.Instance.TrackEvent(category, action, label);
	}
}
