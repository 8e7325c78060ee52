/// <summary>
/// The music the game plays; each is the Master Audio sound group "Music" plus its name on the MUSIC bus.
/// </summary>
public enum MusicPlaylist {
	MiniGame
}
