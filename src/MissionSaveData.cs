/*
 * Keeps the mission list and the IDs of the active missions for saving. Save and
 * SaveActiveMissions replace the stored values, and Load hands back a copy of the list.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

using MissionsInternal;

public class MissionSaveData
{
    [XmlArrayItemAttribute("mission")]
    [XmlArrayAttribute("activeMissions")]
    public int[] activeMissions = new int[3];

    [XmlArrayItemAttribute("mission")]
    [XmlArrayAttribute("missions")]
    public List<MissionSaveItem> missions = new List<MissionSaveItem>();

    /// <summary>
    /// Stores the caller's list itself, so later changes to that list show up in the saved data.
    /// </summary>
    public void Save(List<MissionSaveItem> missions)
    {
        this.missions = missions;
    }

    public void SaveActiveMissions(List<int> ids)
    {
        activeMissions = ids.ToArray();
    }

    /// <summary>
    /// Returns a new list holding the same items, so adding or removing in the result leaves the
    /// stored list alone, while edits to an item are shared.
    /// </summary>
    public List<MissionSaveItem> Load()
    {
        return new List<MissionSaveItem>(missions);
    }

    public class MissionSaveItem
    {
        public MissionPriority priority;
        public List<object> progression;

        public int GetID()
        {
            return this.priority.GetID();
        }
    }
}
