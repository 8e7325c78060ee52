/*
 * Checks the item database, the save file container and the sprite loader, each through its static
 * entry point: DB.Load builds the database and publishes it as DB.instance, SaveDataContainer
 * writes to and reads from a temporary path, and SpriteLoader keeps a page cache that Flush
 * empties. Failures show up as null results plus lines in Host.log, which the tests read back.
 */
using System.Collections.Generic;
using System.IO;
using MissionsInternal;
using UnityEngine;
using Xunit;

public class DataTests : SceneTest
{
	[Fact]
	public void DatabaseFillsEachItemsTypePart ()
	{
		DB db = DB.Load ();
		Assert.Same (db, DB.instance);
		// 3101 comes before 3003 in the expected list, so a subcategory keeps the database's own
		// item order rather than sorting by code.
		List<DBItem> levels = db.GetCategory (4).getItemsFromSubCategory (0);
		Assert.Equal (new[] { 3001, 3002, 3101, 3003 }, levels.ConvertAll (l => l.code));
		DBItem level = levels.Find (l => l.code == 3002);
		// For a level item GetItemType hands back the very levelType object, so the typed fields
		// read below come from that part.
		Assert.Same (level.levelType, level.GetItemType ());
		Assert.Equal (8f, level.GetItemType ().scrollSpeed);
		Assert.Equal ("3001", level.GetItemType ().levelRequirement);
		Assert.Equal (0.8f, level.GetItemType ().levelColors [0].GetColor ().g);
		Assert.Equal (3, levels [0].GetItemType ().levelMissions [0].xValue);
		// A subcategory with no items gives an empty list, not null.
		Assert.Empty (db.GetCategory (4).getItemsFromSubCategory (1));

		Assert.Equal ("LevelObjects/HighscoreSign", db.GetCategory (3).items.Find (i => i.code == 4015).GetItemType ().resourcesPath);
		Assert.Equal ("spr_Hair01", db.GetCategory (1).getItemsFromSubCategory (2) [0].GetItemType ().customizables [0].spriteName);
		Assert.Equal (3, db.GetCategory (2).items [0].GetItemType ().patternSize);
	}

	[Fact]
	public void SaveFileRoundTripsEncrypted ()
	{
		string path = Path.GetTempFileName ();
		SaveDataContainer save = new SaveDataContainer {
			version = SaveDataContainer.saveGameVersion,
			playerSaveData = new PlayerSaveData { coins = 120, hearts = 3, distance = new List<SaveGameData.DistanceClass> { new SaveGameData.DistanceClass (1) { distance = 250 } } },
			missionSaveData = new MissionSaveData (),
			hallOfFameSaveData = new HallOfFameSaveData (),
			achievementSaveData = new AchievementSaveData (),
			levelSaveData = new List<LevelSaveData> { new LevelSaveData { levelCode = 3001, completed = true, unlockedPaths = new[] { true, false } } },
		};
		save.playerSaveData.shoppedItems.Add (new ShoppedItemClass (1201, 1));
		save.missionSaveData.Save (new List<MissionSaveData.MissionSaveItem> { new MissionSaveData.MissionSaveItem { priority = new MissionPriority (7, 2f), progression = new List<object> { 3, 1.5f } } });
		save.hallOfFameSaveData.dodged [2] = 4;
		save.achievementSaveData.achievements.Add (new AchievementSaveData.AchievementSaveItem ("MissionCompleted", 2, 10));
		save.Save (path);
		// The raw file must not show this name as readable text, which is how the test tells that
		// the contents are encrypted.
		Assert.DoesNotContain ("SaveDataCollection", File.ReadAllText (path));

		SaveDataContainer loaded = SaveDataContainer.Load (path);
		Assert.Equal (new[] { 120, 3, 250, 1201 }, new[] { loaded.playerSaveData.coins, loaded.playerSaveData.hearts, loaded.playerSaveData.distance [0].distance, loaded.playerSaveData.shoppedItems [0].code });
		MissionSaveData.MissionSaveItem mission = loaded.missionSaveData.Load () [0];
		Assert.Equal (7, mission.GetID ());
		// Assert.Equal compares the boxed elements by type as well as value, so the progression
		// must come back as an int 3 and a float 1.5, not as a long or a double.
		Assert.Equal (new List<object> { 3, 1.5f }, mission.progression);
		Assert.Equal (4, loaded.hallOfFameSaveData.dodged [2]);
		Assert.Equal (10, loaded.achievementSaveData.achievements [0].Goal);
		Assert.Equal (new[] { true, false }, loaded.levelSaveData [0].unlockedPaths);

		// A save that cannot be written keeps the old file.
		save.playerSaveData.coins = 5;
		// Apart from the coins, Vector2.zero in the progression is the only change, so it is what
		// makes this write fail, and the coins set to 5 must not reach the file.
		save.missionSaveData.Save (new List<MissionSaveData.MissionSaveItem> { new MissionSaveData.MissionSaveItem { priority = new MissionPriority (7, 2f), progression = new List<object> { Vector2.zero } } });
		save.Save (path);
		Assert.Equal (120, SaveDataContainer.Load (path).playerSaveData.coins);

		File.WriteAllText (path, "not a save");
		// A file that does not parse gives null rather than an exception, and the failure is
		// logged.
		Assert.Null (SaveDataContainer.Load (path));
		Assert.NotEmpty (Host.log);
	}

	[Fact]
	public void SpriteLoaderFindsPageSprites ()
	{
		SpriteLoader.Flush ();
		Assert.Equal ("spr_Hair02.png", SpriteLoader.GetSprite ("Customization", "spr_Hair02", true).name);
		// Fetching with the true flag returns the sprite but leaves the page unregistered, since
		// SpriteExists still answers false.
		Assert.False (SpriteLoader.SpriteExists ("Customization", "spr_Hair02"));
		Assert.Equal ("spr_Hair01.png", SpriteLoader.GetSprite ("Customization", "spr_Hair01").name);
		// A plain fetch of one sprite registers its whole page, so spr_Hair02 now exists although
		// it was not fetched again.
		Assert.True (SpriteLoader.SpriteExists ("Customization", "spr_Hair02"));
		Assert.Null (SpriteLoader.GetSprite ("Customization", "spr_Hair09"));
		Assert.Contains ("Key Not Found: spr_Hair09", Host.log);

		DBItem item = DB.Load ().GetCategory (1).items.Find (i => i.code == 1201);
		// Item 1201 starts with neither a sprite page nor a sprite name: the page is checked
		// first, then the name, and only with both set is a sprite returned.
		Assert.Null (SpriteLoader.GetSprite (item));
		Assert.Contains ("Item Hair01 SpritePage equals zero", Host.log);
		item.GetItemType ().spritePage = "Customization";
		Assert.Null (SpriteLoader.GetSprite (item));
		Assert.Contains ("Item Hair01 SpriteName equals zero", Host.log);
		item.GetItemType ().spriteName = "spr_Hair01";
		Assert.NotNull (SpriteLoader.GetSprite (item));

		SpriteLoader.Flush ();
		// Flush drops the page registered by the plain fetch above.
		Assert.False (SpriteLoader.SpriteExists ("Customization", "spr_Hair01"));
	}
}
