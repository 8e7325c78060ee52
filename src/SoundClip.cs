/// <summary>
/// The game's sounds; each is played through the Master Audio sound group of the same name.
/// </summary>
public enum SoundClip {
	ButtonClick,
	CoinCollect,
	Heartbeat,
	StringBreak,
	CrowdDeath,
	CrowdAtmo,
	CrowdCheer,
	LeadGuitar,
	RopeSwing,
	BusMove,
	BusStop,
	BoostScaffold
}
