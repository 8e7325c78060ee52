using UnityEngine;

/// <summary>
/// Switches the player between its controls (the enabled PlayerControl is current) and holds its power-up
/// and invincibility.
/// </summary>
public class StateSwitcher : MonoBehaviour {

	public enum PowerUps {
		DoubleCoin,
		Magnet
	}

	/// <summary>0 without a power-up; 4 is Hammer Time.</summary>
	public int currentPowerupID;
	public bool invincible;

	public PlayerControl GetCurrentControl () {
		foreach (PlayerControl control in GetComponents<PlayerControl>())
			if (control.enabled)
				return control;
		return null;
	}

	/// <summary>Makes the player vulnerable again.</summary>
	public void SetVincible () {
		invincible = false;
	}
}
