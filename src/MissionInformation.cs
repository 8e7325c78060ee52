/// <summary>
/// What the game tells the active missions; each mission counts the kinds it knows.
/// </summary>
public class MissionInformation {
}
