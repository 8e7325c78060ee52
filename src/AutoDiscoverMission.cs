using UnityEngine;

using System;

/// <summary>
/// Marks a Mission subclass for MissionController to create at startup. It needs a parameterless
/// constructor and a name of the form Mission plus its ID.
/// </summary>
public sealed class AutoDiscoverMission : System.Attribute
{  
}
