/// <summary>
/// The kind of an item in the database; it says which type part DBItem.GetItemType returns.
/// </summary>
public enum DBItemType
{
	Pattern,
	LevelObject,
	Customizable,
	Level
}
