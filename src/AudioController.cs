/*
 * Sends each sound, bus and music request to Master Audio under the group name AudioHelper gives,
 * and reads the volume settings from GameController's save on every call, so a changed setting
 * applies from the next call on. Init, both PlaySound overloads, PlaySoundDelayed, SetBusVolume
 * and PlayMusic apply a setting; the fades, pauses and SetSoundClipVolume pass their values on as
 * given. The music calls share currentMusic, so PlayMusic must come before FadeMusic, PauseMusic
 * or ResumeMusic.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music through Master Audio, at the volumes of the player's sound settings
/// (the save's sound[0] for sounds, sound[1] for music).
/// </summary>
public class AudioController : MonoBehaviour {

	public static AudioController Instance;

	private string currentMusic;

	void Awake () {
		Instance = this;
	}

	public void Init () {
		SetBusVolume(AudioBus.ATMO, 1f);
		// The music bus takes the music setting as it is; going through SetBusVolume would scale
		// it by the sound setting instead.
		MasterAudio.SetBusVolumeByName(AudioBus.MUSIC.ToString(), GetMusicVolume());
	}

	public float GetSoundVolume () {
		return GameController.Instance.GetSaveDataContainer().playerSaveData.sound[0];
	}

	private float GetMusicVolume () {
		return GameController.Instance.GetSaveDataContainer().playerSaveData.sound[1];
	}

	public void PlaySound (SoundClip clip, float pitch = 1f, float delay = 0f, float volume = 1f) {
		MasterAudio.PlaySound(AudioHelper.GetSound(clip), volume * GetSoundVolume(), pitch, delay);
	}

	public void PlaySound (SoundClip clip, Transform follow, float delay, float volume) {
		MasterAudio.PlaySound3DFollowTransform(AudioHelper.GetSound(clip), follow, volume * GetSoundVolume(), 1f, delay);
	}

	/// <summary>Waits the given seconds, then plays the sound with its own delay.</summary>
	public IEnumerator PlaySoundDelayed (SoundClip clip, float delay, float wait) {
		yield return new WaitForSeconds(wait);
		PlaySound(clip, 1f, delay);
	}

	public void FadeSound (SoundClip clip, float volume, float time) {
		MasterAudio.FadeSoundGroupToVolume(AudioHelper.GetSound(clip), volume, time);
	}

	public void SetSoundClipVolume (SoundClip clip, float volume) {
		// A fade of zero seconds sets the group's volume at once, with no sound setting applied.
		MasterAudio.FadeSoundGroupToVolume(AudioHelper.GetSound(clip), volume, 0f);
	}

	public void PauseSound (SoundClip clip) {
		MasterAudio.PauseSoundGroup(AudioHelper.GetSound(clip));
	}

	public void SetBusVolume (AudioBus bus, float volume) {
		// The bus volume is scaled by the sound setting: 0.5 with a setting of 0.8 gives 0.4.
		MasterAudio.SetBusVolumeByName(bus.ToString(), volume * GetSoundVolume());
	}

	public void FadeBusToVolume (AudioBus bus, float volume, float time, float delay = 0f) {
		StartCoroutine(FadeBusLater(bus, volume, time, delay));
	}

	private IEnumerator FadeBusLater (AudioBus bus, float volume, float time, float delay) {
		// With no delay, the fade starts in the same frame as the StartCoroutine call.
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		MasterAudio.FadeBusToVolume(bus.ToString(), volume, time);
	}

	public void PlayMusic (MusicPlaylist playlist) {
		// The group name is "Music" followed by the playlist's name, and it is kept so the later
		// music calls reach the same group.
		currentMusic = "Music" + playlist;
		MasterAudio.PlaySound(currentMusic, GetMusicVolume());
	}

	public void FadeMusic (float volume, float time) {
		MasterAudio.FadeSoundGroupToVolume(currentMusic, volume, time);
	}

	public void PauseMusic () {
		MasterAudio.PauseSoundGroup(currentMusic);
	}

	public void ResumeMusic () {
		MasterAudio.UnpauseSoundGroup(currentMusic);
	}
}
