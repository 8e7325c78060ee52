/// <summary>
/// The Master Audio buses the game sets and fades.
/// </summary>
public enum AudioBus {
	ATMO,
	MINIGAME_GUITAR,
	MUSIC
}
