using System;

/// <summary>
/// The save file's record of interstitial ads; it holds nothing the game reads.
/// </summary>
[Serializable]
public class InterstitialInformation
{
}
