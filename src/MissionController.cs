/*
 * Keeps one persistent controller that owns three mission slots, filled from mission prototypes
 * found by attribute at startup and cloned on demand. Normal levels call InitMissions, which marks
 * a mission as done when its save entry is no longer available. Endless levels call
 * InitEndlessMissions, which either restores each slot's saved mission or rotates in a new one by
 * priority. During play, and on each SendInfo call, only missions that are neither complete nor
 * failed receive updates. Endless progress is written into the current level's save data as a list
 * whose first item is the mission's progress and whose remaining items come from the mission's own
 * Save.
 */
using UnityEngine;
using System.Collections.Generic;

using MissionsInternal;

public class MissionController : MonoBehaviour {

    /// <summary>
    /// Prototype missions from AutoDiscoverMissions, one per discovered type; PickMission hands out
    /// clones of these, never the prototypes themselves.
    /// </summary>
    List<Mission> missionList;
    /// <summary>
    /// Three slots; in endless levels slot i also indexes lData.missions and
    /// endlessLevelMissions[i], so these three must stay aligned.
    /// </summary>
    Mission[] activeMissions;

    /// <summary>
    /// Current level's save data, fetched from GameController in InitMissions and
    /// InitEndlessMissions; while it is null, PickMission skips restoring progress.
    /// </summary>
    LevelSaveData lData;

    /// <summary>
    /// Guards Init so the prototype list is built once, even though Singleton and both
    /// Init*Missions methods can reach Init.
    /// </summary>
    bool init = false;

    #region Endless Attributes
    /// <summary>
    /// Pairs an endless candidate's database entry with its running priority, which PickNewMission
    /// raises and resets.
    /// </summary>
    class EndlessLevelMission
    {
        public DBLevelMissions mission;
        public float prio;
        public EndlessLevelMission(DBLevelMissions m, float prio)
        {
            mission = m;
            this.prio = prio;
        }
    }

    /// <summary>
    /// Candidate lists for the three endless slots, created lazily and rebuilt on every
    /// InitEndlessMissions call.
    /// </summary>
    List<EndlessLevelMission>[] endlessLevelMissions = new List<EndlessLevelMission>[3];
    #endregion

    public static MissionController instance = null;

    /// <summary>
    /// Only the first controller survives scene loads; a later one gets Destroy(this), which
    /// removes just this component and leaves its GameObject in place.
    /// </summary>
    public void Singleton()
    {

        this.StopAllCoroutines();        
        if (instance == null)
        {
            instance = this;
            Init();
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    void Awake()
    {
        Singleton();
    }

    void Init()
    {
        if(init)
        {
            return;
        }

        missionList = new List<Mission>();
        activeMissions = new Mission[3];        
        AutoDiscoverMissions();


        init = true;
    }
    
	// Update is called once per frame
	void Update () {
        if (GameController.Instance.State() == GameController.GameState.Game)
        {
            
            // Missions do not advance while the tutorial runs.
            if (TutorialController.Instance.IsActive())
            {
                return;
            }

            Mission m;
            for (int i = 0; i < activeMissions.Length; i++)
            {
                m = activeMissions[i];
                if (m != null && !m.IsComplete() && !m.IsFailed())
                {
                    m.Update();
                }
            }
        }
	}
    public void SetupFirstEndlessMissions(EndlessLevelMissionsWrapper[] missions, ref LevelSaveData lData)
    {
        for (int i = 0; i < missions.Length; i++)
        {
            // Seeds each slot's save entry with the first mission listed for that slot, with empty
            // progression and availability true.
            lData.missions[i] = GetNewSaveItem(missions[i].missions[0].missionID);
        }
    }

    public void InitEndlessMissions(EndlessLevelMissionsWrapper[] missions)
    {
        if (!init)
        {
            Init();
        }

        for (int i = 0; i < missions.Length; i++)
        {
            if(endlessLevelMissions[i] == null)
            {
                endlessLevelMissions[i] = new List<EndlessLevelMission>();
            }
            endlessLevelMissions[i].Clear();
            for(int j = 0; j < missions[i].missions.Count; j++)
            {
                // Entries with an ID of zero or below never become candidates.
                if(missions[i].missions[j].missionID > 0)
                {
                    // Starting priority is prioritySteps times a random factor from 0.5 to 2.5, so
                    // a mission with steps 2 starts somewhere between 1 and 5, which shuffles the
                    // first pick order.
                    endlessLevelMissions[i].Add(new EndlessLevelMission(missions[i].missions[j], missions[i].missions[j].prioritySteps * Random.Range(0.5f, 2.5f)));

                }
            }
        }

        lData = GameController.Instance.GetCurrentLevelData();
        for (int i = 0; i < missions.Length; i++)
        {            
            // A zero ID or a null progression means there is nothing to resume, so the slot draws
            // a fresh mission and gets a fresh save entry.
            if (lData.missions[i].priority.missionID == 0 || lData.missions[i].progression == null)
            {
                SelectNewMission(i);                
            }
            else
            {
                int mArrayIndex = missions[i].missions.FindIndex(x => x.missionID == lData.missions[i].priority.missionID);
                activeMissions[i] = PickMission(missions[i].missions[mArrayIndex].missionID, missions[i].missions[mArrayIndex].xValue);

                EndlessLevelMission eMission = endlessLevelMissions[i].Find(x => x.mission.missionID == activeMissions[i].GetID());
                // Zeroing the resumed mission's priority puts it at the back of the rotation, so
                // PickNewMission does not return it as the next replacement.
                eMission.prio = 0;

                List<object> progObj = new List<object>();
                List<object> saveProgress = lData.missions[i].progression;
                if(saveProgress != null)
                {
                    // The save list is copied before RemoveAt, so the stored progression keeps its
                    // leading progress value.
                    progObj = new List<object>(saveProgress);
                    if (progObj.Count > 0)
                    {
                        // Item 0 is the progress value that SaveMission inserted; it is applied
                        // with notifications on, and the remaining items go to the mission's Load.
                        activeMissions[i].SetProgress((float)progObj[0]);
                        progObj.RemoveAt(0);
                    }
                }
                
                activeMissions[i].Load(progObj);
            }

        }
    }

	public void InitMissions(List<DBLevelMissions> missions)
	{
        if(!init)
        {
            Init();
        }
        lData = GameController.Instance.GetCurrentLevelData();
        for (int i = 0; i < missions.Count; i++)
        {
            // Slot i takes the i-th listed mission; PickMission returns null for an ID with no
            // discovered type.
            activeMissions[i] = PickMission(missions[i].missionID, missions[i].xValue);
            int saveIndex = lData.missions.FindIndex(x => x.GetID() == missions[i].missionID);
            if(saveIndex == -1)
            {
                continue;
            }
            // Availability false is the completed marker set by MarkAsCompleted, so such missions
            // start already finished, with no notification.
            if (!lData.missions[saveIndex].priority.availability)
            {
                activeMissions[i].CompleteMission();
            }
        }
        
	}

	public void Load()
	{
	}

    /// <summary>
    /// Sends info to all active missions about different things
    /// </summary>
    /// <param name="info"></param>
	public void SendInfo(MissionInformation info)
	{
        foreach (Mission m in activeMissions)
        {
            if (m != null && !m.IsComplete() && !m.IsFailed())
            {
                m.SendInfo(info);
            }
        }
	}

	public List<Mission> GetActiveMissions()
	{
		// Returns a new list over the same mission objects, null slots included.
		return new List<Mission> (activeMissions);
	}

    public void GameEnded()
    {
        for(int i = 0; i < activeMissions.Length; i++)
        {
            Mission m = activeMissions[i];
            if (m != null)
            {                
                // SaveMission writes only in endless levels, so in normal levels this loop stores
                // nothing.
                SaveMission(m);
            }            
        }
    }

    public void SaveMission(Mission mission)
    {
        if (GameController.Instance.IsEndlessLevel())
        {
            // The entry is found by mission ID, not by slot.
            int saveIndex = lData.missions.FindIndex(x => x.GetID() == mission.GetID());
            
            lData.missions[saveIndex].progression = mission.Save();
            // Progress goes in front of the mission's own saved values; GetProgress caps anything
            // below 100 at 92.5, so a progress of 95 is stored as 92.5.
            lData.missions[saveIndex].progression.Insert(0, mission.GetProgress());
        }
    }

    /// <summary>
    /// Used before the game is ended, cleaning all the missions progress and return default values back in
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < activeMissions.Length; i++)
        {
            Mission m = activeMissions[i];
            if (m != null)
            {
                m.Reset();
            }            
        }
    }

    public bool MissionCompleted(int id)
    {
        // Only normal levels keep completion; in endless levels this always reports false.
        if (!GameController.Instance.IsEndlessLevel())
        {
            int saveIndex = lData.missions.FindIndex(x => x.GetID() == id);
            return !lData.missions[saveIndex].priority.availability;
        }
        return false;
    }

    public void MarkAsCompleted(int id)
    {
        if (!GameController.Instance.IsEndlessLevel())
        {
            int saveIndex = lData.missions.FindIndex(x => x.GetID() == id);
            lData.missions[saveIndex].priority.availability = false;

            // Also notifies AchievementController with the mission ID.
            AchievementController.instance.SendInfo(new AchievementInfo.AchievementSendInfo(AchievementInfo.AchievementSendInfo.Target.MissionCompleted, id));
        }
    }

    /// <summary>
    /// Retires the slot's mission by clearing its progress and saving that cleared state, then
    /// fills the slot with the next rotation pick and writes a fresh save entry at the same index.
    /// </summary>
    public Mission SelectNewMission(int slot)
    {
        if (activeMissions[slot] != null)
        {
            activeMissions[slot].ClearMission();
            SaveMission(activeMissions[slot]);
        }

        activeMissions[slot] = PickNewMission(slot);
        lData.missions[slot] = GetNewSaveItem(activeMissions[slot].GetID());        
        
        return activeMissions[slot];
    }

    /// <summary>
    /// Rotates candidates by priority: the highest one wins (the first on ties, and index 0 if none
    /// is above zero), every candidate then gains its prioritySteps, and the winner drops to zero.
    /// With A at 3 (steps 1) and B at 2 (steps 2), A wins, leaving A at 0 and B at 4; B wins next,
    /// leaving A at 1 and B at 0.
    /// </summary>
    Mission PickNewMission(int slot)
    {
        int index = 0;
        float maxPrio = 0f;
        for (int i = 0; i < endlessLevelMissions[slot].Count; i++)
        {
            if (endlessLevelMissions[slot][i].prio > maxPrio)
            {
                index = i;
                maxPrio = endlessLevelMissions[slot][i].prio;
            }
        }
        
        foreach(EndlessLevelMission eMission in endlessLevelMissions[slot])
        {
            eMission.prio += eMission.mission.prioritySteps;
        }

        endlessLevelMissions[slot][index].prio = 0;

        return PickMission(endlessLevelMissions[slot][index].mission.missionID, endlessLevelMissions[slot][index].mission.xValue);
    }

    MissionSaveData.MissionSaveItem GetNewSaveItem(int id)
    {
        MissionSaveData.MissionSaveItem newItem = new MissionSaveData.MissionSaveItem();
        newItem.progression = new List<object>();
        newItem.priority = new MissionPriority();
        newItem.priority.availability = true;
        newItem.priority.missionID = id;
        return newItem;
    }

    /// <summary>
    /// Creates a copy of the mission with the given id, loaded with its saved progression
    /// </summary>
    /// <returns>Returns the clone of a mission</returns>
    public Mission PickMission(int id, int forceX = 0)
    {
        int mArrayIndex = missionList.FindIndex(x => x.GetID() == id);
        if (mArrayIndex == -1)
        {
            return null;
        }
        // MemberwiseClone copies field values, so each pick is a separate mission object whose
        // reference fields still point at the prototype's objects.
        Mission mis = (Mission)missionList[mArrayIndex].Clone();
        mis.SetMissionController(this);
        if (lData != null)
        {
            List<object> progObj = new List<object>();
            // Restores from the save entry with the same ID, with notifications off, using
            // SaveMission's layout: progress first, mission-specific values after it.
            var saveItem = lData.missions.Find(x => x.GetID() == id);
            List<object> missionProgress = saveItem != null ? saveItem.progression : null;
            if(missionProgress != null)
            {
                progObj = new List<object>(missionProgress);
            }

            if (progObj != null && progObj.Count > 0)
            {
                mis.SetProgress((float)progObj[0], false);
                progObj.RemoveAt(0);
            }
            
            mis.Load(progObj);
        }
        // Init runs after any restore and receives the forced value.
        mis.Init(forceX);

        return mis;
    }

    /// <summary>
    /// Instantiates, through its parameterless constructor, every type in this assembly that
    /// carries AutoDiscoverMission.
    /// </summary>
    void AutoDiscoverMissions()
    {
        System.Type[] types = GetType().Assembly.GetTypes();
        foreach (var type in types)
        {
            if (type.GetCustomAttributes(typeof(AutoDiscoverMission), true).Length > 0)
            {
                Mission m = (Mission)System.Activator.CreateInstance(type);
                // The ID is the integer formed by the type name's characters after its first
                // seven, so a name ending in 12 at that position gets ID 12; int.Parse throws when
                // those characters are not digits.
                int id = int.Parse(m.GetType().Name.Substring(7, m.GetType().Name.Length - 7));
                m.SetID(id);
                missionList.Add(m);
            }
        }
    }

    
    public void Log(string message)
    {
    }

}
