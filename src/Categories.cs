/// <summary>
/// Categories of the item database.
/// </summary>
public enum Categories {
	LEVELS = 4,
	MINIGAME = 5
}
