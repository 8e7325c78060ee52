/*
 * Stores achievement progress for saving: a list written as an achievements element of achievement
 * items, each with an ID, progress, goal and an optional list of floats. The empty constructor
 * lets XmlSerializer create items when loading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
public class AchievementSaveData
{
    [XmlArrayItemAttribute("achievement")]
    [XmlArrayAttribute("achievements")]
    public List<AchievementSaveItem> achievements = new List<AchievementSaveItem>();

    public class AchievementSaveItem
    {
        public AchievementSaveItem()
        {
        }

        public AchievementSaveItem(string ID, int progress, int goal)
        {
            this.ID = ID;
            this.Progress = progress;
            this.Goal = goal;
        }

        public string ID { get; set; }
        public int Progress { get; set; }
        public int Goal { get; set; }

        public List<float> Etc { get; set; }
    }
}
