// Replacement for the Master Audio kit, written from what the game calls: the MasterAudio object keeps its sound
// groups as child objects (a MasterAudioGroup on a bus, with SoundGroupVariation children) and plays, pauses and
// fades through them. Nothing is heard: a variation counts its plays and advances its samples while playing.
using System.Collections.Generic;
using UnityEngine;

public class MasterAudio : MonoBehaviour
{
	public static MasterAudio Instance;
	readonly Dictionary<string, float> busVolumes = new Dictionary<string, float> ();
	readonly Dictionary<string, float> busTargets = new Dictionary<string, float> ();
	readonly Dictionary<string, float> busSpeeds = new Dictionary<string, float> ();
	readonly HashSet<string> pausedBuses = new HashSet<string> ();

	void Awake () { Instance = this; }

	void Update ()
	{
		foreach (string bus in new List<string> (busTargets.Keys)) {
			busVolumes [bus] = Mathf.MoveTowards (GetBusVolume (bus), busTargets [bus], busSpeeds [bus] * Time.unscaledDeltaTime);
			if (busVolumes [bus] == busTargets [bus])
				busTargets.Remove (bus);
		}
	}

	static MasterAudioGroup Group (string name)
	{
		Transform t = Instance == null ? null : Instance.transform.FindChild (name);
		return t == null ? null : t.GetComponent<MasterAudioGroup> ();
	}

	public static float GetBusVolume (string bus)
	{
		float volume;
		return Instance != null && Instance.busVolumes.TryGetValue (bus, out volume) ? volume : 1f;
	}

	public static bool IsBusPaused (string bus) { return Instance != null && Instance.pausedBuses.Contains (bus); }

	public static void PlaySound (string group, float volume = 1f, float? pitch = null, float delay = 0f)
	{
		PlaySound3DFollowTransform (group, null, volume, pitch, delay);
	}

	public static void PlaySound3DFollowTransform (string group, Transform follow, float volume = 1f, float? pitch = null, float delay = 0f)
	{
		MasterAudioGroup g = Group (group);
		if (g != null)
			g.Play (volume, pitch ?? 1f, delay, follow);
	}

	public static void PauseSoundGroup (string group) { MasterAudioGroup g = Group (group); if (g != null) g.paused = true; }
	public static void UnpauseSoundGroup (string group) { MasterAudioGroup g = Group (group); if (g != null) g.paused = false; }
	public static void FadeSoundGroupToVolume (string group, float volume, float time) { MasterAudioGroup g = Group (group); if (g != null) g.FadeTo (volume, time); }

	public static void PauseBus (string bus) { if (Instance != null) Instance.pausedBuses.Add (bus); }
	/// <summary>The bus plays on with all its groups, those paused one by one included (the mini game pauses its song's group and resumes its bus).</summary>
	public static void UnpauseBus (string bus)
	{
		if (Instance == null)
			return;
		Instance.pausedBuses.Remove (bus);
		foreach (MasterAudioGroup g in Instance.GetComponentsInChildren<MasterAudioGroup> ())
			if (g.busName == bus)
				g.paused = false;
	}
	public static void SetBusVolumeByName (string bus, float volume)
	{
		if (Instance == null)
			return;
		Instance.busTargets.Remove (bus);
		Instance.busVolumes [bus] = volume;
	}
	public static void FadeBusToVolume (string bus, float volume, float time)
	{
		if (Instance == null)
			return;
		if (time <= 0f) {
			SetBusVolumeByName (bus, volume);
			return;
		}
		Instance.busTargets [bus] = volume;
		Instance.busSpeeds [bus] = Mathf.Abs (volume - GetBusVolume (bus)) / time;
	}
}

/// <summary>A sound group on its bus; playing picks its first variation.</summary>
public class MasterAudioGroup : MonoBehaviour
{
	public string busName = "";
	public float groupVolume = 1f;
	public bool paused;
	float target, speed;

	void Update ()
	{
		if (speed > 0f) {
			groupVolume = Mathf.MoveTowards (groupVolume, target, speed * Time.unscaledDeltaTime);
			if (groupVolume == target)
				speed = 0f;
		}
	}

	public void Play (float volume, float pitch, float delay, Transform follow)
	{
		SoundGroupVariation variation = GetComponentInChildren<SoundGroupVariation> ();
		if (variation != null)
			variation.Play (volume, pitch, delay, follow);
	}

	/// <summary>With no time the volume is set at once, as on the buses.</summary>
	public void FadeTo (float volume, float time)
	{
		target = volume;
		if (time <= 0f) {
			groupVolume = volume;
			speed = 0f;
		} else
			speed = Mathf.Abs (volume - groupVolume) / time;
	}
}

public class SoundGroupVariation : MonoBehaviour
{
	public int frequency = 44100;
	public int plays;
	public float volume = 1f, pitch = 1f;
	public bool isPlaying;
	public Transform followTarget;
	float delayLeft, samples;

	MasterAudioGroup Group { get { return transform.parent.GetComponent<MasterAudioGroup> (); } }
	bool Paused { get { return Group.paused || MasterAudio.IsBusPaused (Group.busName); } }

	public void Play (float volume, float pitch, float delay, Transform follow)
	{
		plays++;
		this.volume = volume;
		this.pitch = pitch;
		delayLeft = delay;
		followTarget = follow;
		samples = 0f;
		isPlaying = true;
	}

	void Update ()
	{
		if (!isPlaying || Paused)
			return;
		if (delayLeft > 0f)
			delayLeft -= Time.deltaTime;
		else
			samples += Time.deltaTime * frequency * pitch;
	}

	public int GetTimeSamples () { return (int)samples; }

	/// <summary>What is heard: the variation's volume times its group's and its bus's.</summary>
	public float GetVolume () { return volume * Group.groupVolume * MasterAudio.GetBusVolume (Group.busName); }
}
