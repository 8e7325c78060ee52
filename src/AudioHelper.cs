public static class AudioHelper {

	/// <summary>The name of the Master Audio sound group that plays the clip.</summary>
	public static string GetSound (SoundClip clip) {
		return clip.ToString();
	}
}
