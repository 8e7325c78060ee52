/*
 * Holds the save record for one level: its code, completion and animation flags, per-path unlock
 * flags and its saved missions, with no logic.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

using MissionsInternal;

[Serializable]
public class LevelSaveData
{
    public int levelCode;

    public bool completed;
    public bool levelPlayed;
    public bool unlockAnimation;
    public bool[] unlockedPaths;
    public bool[] starAnimation;

    public List<MissionSaveData.MissionSaveItem> missions;


}
