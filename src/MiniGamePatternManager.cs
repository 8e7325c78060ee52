using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The song of the mini game: the times its coins reach the neon and the lead guitar that plays it.
/// </summary>
public class MiniGamePatternManager : MonoBehaviour {

	public float[] coinTimes = new float[0];
	public SoundClip leadGuitar = SoundClip.LeadGuitar;

	/// <summary>A fresh list of the coin times, for the caller to adjust.</summary>
	public List<float> GetSpawnTimes () {
		return new List<float>(coinTimes);
	}

	public SoundClip GetLeadGuitar () {
		return leadGuitar;
	}
}
