/*
 * XML-serialized priority record for one mission; MissionController matches save entries by
 * missionID and treats availability false as completed.
 */
using UnityEngine;

namespace MissionsInternal
{    
    public class MissionPriority
    {
        [System.Xml.Serialization.XmlAttribute("priority")]
        public float priority;

        [System.Xml.Serialization.XmlAttribute("missionID")]
        public int missionID;

        [System.Xml.Serialization.XmlAttribute("prioritySteps")]
        public float prioritySteps;

        [System.Xml.Serialization.XmlAttribute("availability")]
        public bool availability;

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create instances.
        /// </summary>
        public MissionPriority()
        {
        }
        
        /// <summary>
        /// Priority starts equal to the step size, so an entry built with steps 3 begins at
        /// priority 3.
        /// </summary>
        public MissionPriority(int id, float steps)
        {
            this.missionID = id;
            priority = steps;
            prioritySteps = steps;
        }

        public int GetID()
        {
            return missionID;
        }

        public void SetSteps(float amount)
        {
            prioritySteps = amount;
        }

        public float GetSteps()
        {
            return prioritySteps;
        }

        public void SetAvailability(bool available)
        {
            availability = available;
        }

        public bool GetAvailability()
        {
            return availability;
        }
    }
}
