/// <summary>
/// Categories of the item database.
/// </summary>
public enum Categories {
	MINIGAME = 5
}
