/*
 * Defines item database records read with XmlSerializer, where each property maps to an XML
 * attribute. DBItem carries the shared id, code, name, subcategory and item kind. GetItemType then
 * hands out a per-kind object built on DBItemTypeBase. The base declares every kind-specific
 * member as an ignored virtual property, and each subclass overrides only the members of its kind
 * with an attribute name, so callers can read any member through the base type. Small nested
 * classes hold repeated parts such as colors, missions, patterns and customizable sprites.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class DBItem
{
	#region Databse Fields
	[XmlAttribute("id")]
	public int id {get;set;}

	[XmlAttribute("code")]
	public int code {get;set;}

	[XmlAttribute("name")]
	public string name {get;set;}

	[XmlAttribute("subcategory")]
	public int subcategory {get; set;}

	[XmlAttribute("itemType")]
	public DBItemType type {get;set;}
	#endregion

	/// <summary>
	/// These are cache slots for GetItemType, one per kind. Each starts null and is only assigned
	/// inside this class.
	/// </summary>
	public DBItemPattern patternType {get;private set;}
	public DBItemLevelObject levelObjectType {get; private set;}
	public DBItemCustomizables customizableType{get; private set; }
	public DBItemLevel levelType {get; private set; }

	/// <summary>
	/// Picks the object for the current type, creating it on first use and keeping it, so later
	/// calls return the same instance and values set on it persist. Example: with type Level, the
	/// first call builds a DBItemLevel into levelType and the second call returns that same object.
	/// If type later changes, another slot is used and the earlier object stays in its own slot. A
	/// freshly created object holds only its property defaults.
	/// </summary>
	public DBItemTypeBase GetItemType()
	{
		switch(type)
		{
			case DBItemType.Pattern:
			if(patternType == null)
				patternType =new DBItemPattern();
			return patternType;

			case DBItemType.LevelObject:
			if(levelObjectType == null)
				levelObjectType = new DBItemLevelObject();
			return levelObjectType;

			case DBItemType.Customizable:
			if(customizableType == null)
				customizableType = new DBItemCustomizables();
			return customizableType;

			case DBItemType.Level:
			if(levelType == null)
				levelType = new DBItemLevel();
			return levelType;

			default:
			// Any other DBItemType value gives null, so callers that read members straight off the
			// result must handle that.
			return null;
		}
	}
}


/// <summary>
/// Reading a member through a DBItemTypeBase reference reaches these overrides. Members not
/// overridden here, such as levelTime, fall back to the base auto-properties.
/// </summary>
public class DBItemCustomizables  : DBItemTypeBase
{
	[XmlAttribute("customizableSpriteCount")]
	public override int customizableSpriteCount {get;set;}

	[XmlAttribute("gender")]
	public override int gender {get;set;}

	[XmlAttribute("price")]
	public override int price {get;set;}

	[XmlAttribute("cutSprite")]
	public override bool cutSprite {get;set;}

	[XmlAttribute("unlockedOnDefault")]
	public override bool unlockedOnDefault {get;set;}

	[XmlAttribute("hatScale")]
	public override float hatScale {get;set;}

	[XmlAttribute("beardOffset")]
	public override float beardOffset {get;set;}

	[XmlAttribute("colorizeSprite")]
	public override bool colorizeSprite {get;set;}

	[XmlAttribute("spritecolor")]
	public override int spritecolor {get;set;}

	/// <summary>
	/// Each customizable element gives a type number, a sprite page and a sprite name.
	/// </summary>
	[XmlArrayAttribute("customizables"),XmlArrayItemAttribute("customizable")]
	public override List<CustomizableSerialized> customizables { get; set; }
}

public class CustomizableSerialized
{
	[XmlAttribute("customizableType")]
	public int customizableType { get; set; }

	[XmlAttribute("spritePage")]
	public string spritePage { get; set; }

	[XmlAttribute("spriteName")]
	public string spriteName { get; set; }

}

/// <summary>
/// Holds level data: scalar settings as attributes, plus nested lists of colors, missions, endless
/// missions, non-lethal objects and pattern entries.
/// </summary>
public class DBItemLevel : DBItemTypeBase
{
	[XmlAttribute("endlessLevel")]
	public override bool endlessLevel {get;set;}

	[XmlAttribute("country")]
	public override int country {get;set;}

	[XmlAttribute("levelRequirement")]
	public override string levelRequirement {get;set;}

	[XmlAttribute("levelTime")]
	public override string levelTime {get;set;}

	[XmlAttribute("scrollSpeed")]
	public override float scrollSpeed {get;set;}

	[XmlAttribute("patternOffset")]
	public override float patternOffset {get;set;}

	[XmlAttribute("stageVersion")]
	public override int stageVersion {get;set;}

	[XmlAttribute("scaffoldVersion")]
	public override int scaffoldVersion {get;set;}

	[XmlAttribute("backgroundType")]
	public override int backgroundType {get;set;}

	[XmlAttribute("burgerVariation")]
	public override int burgerVariation {get;set;}

	[XmlAttribute("canVariation")]
	public override int canVariation {get;set;}

	[XmlAttribute("guitarVariation")]
	public override int guitarVariation {get;set;}

	[XmlArrayAttribute("levelColors"),XmlArrayItemAttribute("levelColor")]
	public override SerializedColor[] levelColors {get;set;}

	[XmlArrayAttribute("missions"),XmlArrayItemAttribute("mission")]
	public override List<DBLevelMissions> levelMissions {get;set;}

	/// <summary>
	/// Each array entry wraps its own mission list, so one endless level can carry several mission
	/// groups.
	/// </summary>
	[XmlArrayAttribute("endlessMissions"),XmlArrayItemAttribute("endlessMission")]
	public override EndlessLevelMissionsWrapper[] endlessLevelMissions {get;set;}

	[XmlArrayAttribute("nonLethalObjects"),XmlArrayItemAttribute("nonLethalObject")]
	public override List<float> nonLethalObjects {get;set;}

	[XmlArrayAttribute("patterns"),XmlArrayItemAttribute("pattern")]
	public override List<DBLevelSerialized> levelPatterns {get;set;}
}

public class EndlessLevelMissionsWrapper
{
	/// <summary>
	/// No XmlArray name is given, so the list element takes the property name and each item element
	/// is also called missions.
	/// </summary>
	[XmlArrayItemAttribute("missions")]
	public List<DBLevelMissions> missions{get;set;}
}

/// <summary>
/// Holds one pattern entry in a level: its pattern code, difficulty and fixed position.
/// </summary>
public class DBLevelSerialized
{
	[XmlAttribute("patternCode")]
	public int patternCode {get; set;}

	[XmlAttribute("difficulty")]
	public float difficulty {get; set;}

    [XmlAttribute("fixedPosition")]
    public int fixedPosition { get; set; }
}

/// <summary>
/// Holds one mission slot: an ID, an x value, a reward type and a reward value kept as text.
/// </summary>
public class DBLevelMissions
{
    [XmlAttribute("missionID")]
    public int missionID { get; set; }

    [XmlAttribute("xValue")]
    public int xValue { get; set; }

    [XmlAttribute("rewardType")]
    public int rewardType { get; set; }

    [XmlAttribute("rewardValue")]
    public string rewardValue { get; set; }

    [XmlAttribute("prioritySteps")]
    public float prioritySteps { get; set; }
}

public class SerializedColor
{
	/// <summary>
	/// The four channels are in r, g, b, a order and default to opaque white. A loaded color
	/// replaces this array with whatever entries the XML holds.
	/// </summary>
	[XmlArrayItemAttribute("col"), XmlArrayAttribute("color")]
	public float[] color = new float[]{1f,1f,1f,1f}; // r g b a

	/// <summary>
	/// Needs at least four entries in color; a shorter array from XML makes the indexing throw.
	/// </summary>
	public UnityEngine.Color GetColor()
	{
		return new UnityEngine.Color(color[0],color[1],color[2],color[3]);
	}

	/// <summary>
	/// Writes into the existing array in place rather than replacing it, so it also needs four
	/// entries.
	/// </summary>
	public void SetColor(UnityEngine.Color col)
	{
		color[0] = col.r;
		color[1] = col.g;
		color[2] = col.b;
		color[3] = col.a;
	}
}

/// <summary>
/// Holds level object data: a path under Resources and a preload count.
/// </summary>
public class DBItemLevelObject : DBItemTypeBase
{
	[XmlAttribute("resourcesPath")]
	public override string resourcesPath  {get; set;}

	[XmlAttribute("preloadAmount")]
	public override int preloadAmount  {get;set;}
}

public class DBItemPattern : DBItemTypeBase
{	
	[XmlAttribute("patternDifficulty")]
	public override float patternDifficulty {get;set;}
	
	[XmlAttribute("patternSize")]
	public override int patternSize {get; set;}
	
	[XmlAttribute("patternVersion")]
	public override int patternVersion {get;set;}
	
}

/// <summary>
/// Every member here is XmlIgnore and virtual. Subclasses override the members of their kind and
/// give them XML attribute names, while members left unoverridden still work as plain in-memory
/// properties.
/// </summary>
public class DBItemTypeBase
{
	#region LevelObject Specific Fields
	[XmlIgnore]
	public virtual string resourcesPath  {get; set;}

	[XmlIgnore]
	public virtual int preloadAmount  {get;set;}
	#endregion

	#region Pattern Specific Fields
	[XmlIgnore]
	public virtual float patternDifficulty {get;set;}
	
	[XmlIgnore]
	public virtual int patternSize {get; set;}
	
	[XmlIgnore]
	public virtual int patternVersion {get;set;}
	#endregion

	#region Level Specific Fields
	[XmlIgnore]
	public virtual float patternOffset {get;set;}
	
	[XmlIgnore]
	public virtual string spritePage {get;set;}

	[XmlIgnore]
	public virtual string spriteName {get;set;}

	[XmlIgnore]
	public virtual int customizableSpriteCount {get;set;}

	[XmlIgnore]
	public virtual int gender {get;set;}

	[XmlIgnore]
	public virtual int price {get;set;}

	[XmlIgnore]
	public virtual bool cutSprite {get; set;}

	[XmlIgnore]
	public virtual bool unlockedOnDefault {get;set;}

	[XmlIgnore]
	public virtual float hatScale {get;set;}
	
	[XmlIgnore]
	public virtual float beardOffset{get;set;}
	
	[XmlIgnore]
	public virtual bool colorizeSprite{get;set;}
	
	[XmlIgnore]
	public virtual int spritecolor {get;set;}
	
	[XmlIgnore]
	public virtual List<CustomizableSerialized> customizables { get; set; }

	[XmlIgnore]
	public virtual List<DBLevelSerialized> levelPatterns { get; set; }

	[XmlIgnore]
	public virtual List<DBLevelMissions> levelMissions { get; set; }

	[XmlIgnore]
	public virtual EndlessLevelMissionsWrapper[] endlessLevelMissions { get;set; }

	[XmlIgnore]
	public virtual List<float> nonLethalObjects { get;set; }

	[XmlIgnore]
	public virtual string levelRequirement {get;set;}

	[XmlIgnore]
	public virtual string levelTime {get;set;}

	[XmlIgnore]
	public virtual float scrollSpeed {get;set;}

	[XmlIgnore]
	public virtual bool endlessLevel {get;set;}

	[XmlIgnore]
	public virtual int backgroundType {get;set;}

	[XmlIgnore]
	public virtual int stageVersion {get;set;}

	[XmlIgnore]
	public virtual int scaffoldVersion {get;set;}

	[XmlIgnore]
	public virtual int country {get;set;}

	[XmlIgnore]
	public virtual int burgerVariation {get;set;}

	[XmlIgnore]
	public virtual int canVariation {get;set;}

	[XmlIgnore]
	public virtual int guitarVariation {get;set;}

	[XmlIgnore]
	public virtual SerializedColor[] levelColors {get;set;}
	#endregion
}
