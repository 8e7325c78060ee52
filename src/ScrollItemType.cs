/// <summary>
/// The kinds of scroll items the ScrollController keeps in rows.
/// </summary>
public enum ScrollItemType {
	Crowd
}
