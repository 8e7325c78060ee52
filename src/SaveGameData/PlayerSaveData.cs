/*
 * Holds the player profile for saving: tutorial flags, currencies, shop and customization state,
 * sound, upgrade levels, timers and minigame flags. The small helper classes each pair a code with
 * a value and keep a public parameterless constructor, which XmlSerializer needs to create them
 * when loading. Field initializers give a new profile its starting values, and a loaded save
 * overrides only the members its XML contains.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CustomizationColors
{
    public int code;
    public int color;

    public CustomizationColors()
    {
    }

    public CustomizationColors(int code, int color)
    {
        this.code = code;
        this.color = color;
    }
}

[Serializable]
public class ShoppedItemClass
{
    public int code;
    public int status;

    public ShoppedItemClass()
    {
    }

    public ShoppedItemClass(int code, int status)
    {
        this.code = code;
        this.status = status;
    }
}

namespace SaveGameData
{
    [Serializable]
    public class DistanceClass
    {
        public int continentID;
        public int distance;

        public DistanceClass()
        {
        }

        /// <summary>
        /// Sets only the continent; distance stays 0.
        /// </summary>
        public DistanceClass(int ID)
        {
            continentID = ID;
        }
    }
}

[Serializable]
public class PlayerSaveData
{
    public bool SeenWMTutorial;
    public bool SeenBS1Tutorial;
    public bool SeenBS2Tutorial;
    public bool SeenEndlessTutorial;

    /// <summary>
    /// XmlSerializer skips private fields, so these values reach the save only through the public
    /// coins and hearts properties.
    /// </summary>
    private int coinsValue;
    private int heartsValue;

    public List<int> powerupOnStart = new List<int>();
    public int[] customization = new int[19];
    public int[] skinColor = new int[2];
    public List<ShoppedItemClass> shoppedItems = new List<ShoppedItemClass>();
    public List<CustomizationColors> customizationColors = new List<CustomizationColors>();
    public float[] sound = new float[2];
    public int analyticsEnabled = -1;
    /// <summary>
    /// A loaded profile whose XML lacks one of these elements keeps the initializer value given
    /// here.
    /// </summary>
    public int upgradeLvlSurf = -2;
    public int upgradeLvlBoost = -2;
    public int upgradeLvlBalloon = -2;
    public int upgradeLvlDoubleCoin = -1;
    public int upgradeLvlMagnet = -2;
    public int upgradeLvlBoat = -2;
    public int upgradeLvlJump = -1;
    public int upgradeLvlRevive = -1;
    public int upgradeLvlStone = -2;
    public int[] dailyRewardIndex = new int[7];

    public int coins
    {
        get { return coinsValue; }
        set { coinsValue = value; }
    }

    /// <summary>
    /// Has no initializer, so this stays null until it is assigned or loaded.
    /// </summary>
    public List<SaveGameData.DistanceClass> distance { get; set; }

    public int hearts
    {
        get { return heartsValue; }
        set { heartsValue = value; }
    }

    public bool invertMovement { get; set; }
    public bool characterCustomization { get; set; }
    public long rateMeTimeout { get; set; }
    public int rateMeIndex { get; set; }
    public long fbTimeout { get; set; }
    public int fbIndex { get; set; }
    public long removeAdsPopupTimeout { get; set; }
    public int removeAdsPopupIndex { get; set; }
    public bool adsAway { get; set; }
    public int lastPlayedLevel { get; set; }
    public int hapticsLevel { get; set; }
    public long dailyTimer { get; set; }
    public int dailyIndex { get; set; }
    public bool miniGameUnlocked { get; set; }
    public int miniGameFreeRuns { get; set; }
    public bool miniGameFirstRun { get; set; }
}
