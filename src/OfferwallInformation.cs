using System;

/// <summary>
/// The save file's record of the offer wall; it holds nothing the game reads.
/// </summary>
[Serializable]
public class OfferwallInformation
{
}
