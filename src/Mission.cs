using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base of every mission. The controller keeps one instance per type and hands out clones.
/// </summary>
public class Mission : ICloneable
{

    protected MissionController missionController;
    private string missionName;
    private float progress = 0;
    private int id = 0;
    private bool completed = false;
    private bool failed = false;

    public void CompleteMission()
    {
        if (!completed)
        {
            SetProgress(100f, false);
        }
    }

    protected void SetMissionName(string number = "")
    {
        // The text key comes from the ID, and "{number}" is replaced by the argument.
        missionName = galrerel.Language.Get("T_MISSION_TEXT_" + GetID());
        missionName = missionName.Replace("{number}", number.ToString());
    }

    public string GetName()
    {
        return missionName;
    }

    public string GetIconName()
    {
        string output = "spr_Mission";
        // IDs below 10 are padded: 7 gives spr_Mission07, 12 gives spr_Mission12.
        if(GetID() < 10)
        {
            output += "0";
        }
        output += GetID();
        return output;
    }
    
    /// <summary>
    /// Only reaching 100 completes, notifies and saves. Lower values are just stored and do not
    /// clear completed.
    /// </summary>
    public void SetProgress(float amount, bool showNoti = true)
    {
        progress = amount;

        if (progress >= 100)
        {
            progress = Mathf.Clamp(progress, 0f, 100f);
            completed = true;
            missionController.Log("Mission " + GetID() + ": Completed");

            if (showNoti && MissionNotification.instance != null)
            {
                MissionNotification.instance.Show(this);
            }
            missionController.SaveMission(this);
        }
    }

    public float GetProgress()
    {
        if(progress < 100)
        {
            // Until completion the shown progress is capped at 92.5, so a stored 99 shows 92.5.
            return Mathf.Clamp(progress, 0, 92.5f);
        }
        return progress;
    }

    public void SetID(int id)
    {
        this.id = id;
    }

    public int GetID()
    {
        return id;
    }

    public bool IsComplete()
    {
        return completed;
    }

    public bool IsFailed()
    {
        return failed;
    }

    public void SetMissionFailed(bool failed)
    {
        if(failed)
        {
            missionController.Log("Mission " + GetID() + ": Failed");         
        }
        this.failed = failed;
    }

    /// <summary>
    /// Used to remove old values and stored progression
    /// </summary>
    public virtual void ClearMission()
    {
        SetProgress(0f);
        completed = false;
        failed = false;
    }
        
    /// <summary>
    /// Returns a clone, used for creating copys of the missions even after 
    /// Singleton MissionController has disposed it
    /// </summary>        
    public object Clone()
    {
        // Shallow copy: reference fields stay shared with the prototype.
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Used to intialize values before use, like setting name, translate name, set goals..    
    /// </summary>
    public virtual void Init(int xValue = 0)
    {        
        // SetMissionController must come first, or missionController is null here.
        missionController.Log("Mission " + GetID() + ": " + GetName() + " Initialized");        
    }

    /// <summary>
    /// Used for setting the missioncontroller that will handle the missions output
    /// </summary>
    /// <param name="mController">MissionController</param>
    public virtual void SetMissionController(MissionController mController)
    {
        missionController = mController;
    }

    /// <summary>
    /// Should be used for calculations if needed for deciding if a mission should fail or not
    /// </summary>
    public virtual void Update()
    {

    }

    /// <summary>
    /// Getter for the mission completion description, used by the Iconsystem
    /// </summary>
    /// <returns>Description of mission</returns>
    public virtual string GetIconDescription()
    {
        return "Not Implemented " + GetID();
    }

    /// <summary>
    /// Handles extra information about the mission
    /// </summary>
    /// <param name="info"></param>
    public virtual void SendInfo(MissionInformation info)
    {

    }

    /// <summary>
    /// Used before the game is ended, resettting progression and other values back to default
    /// </summary>
    public virtual void Reset()
    {
        SetProgress(0);
    }

    /// <summary>
    /// Return the name of the mission for analytics reasons
    /// </summary>    
    public virtual string GetAnalyticsName()
    {
        // Throws unless a subclass overrides it.
        throw new NotSupportedException();
    }


    /// <summary>
    /// Only for endless, saves and returns the progression of the Mission for saving reasons
    /// </summary>    
    public virtual List<object> Save()
    {
        // The controller prepends progress at index 0, and Load later receives the list without
        // it.
        return new List<object>();        
    }

    /// <summary>
    /// Only for endless, loads progression from last save, for continueing missions 
    /// </summary>
    public virtual void Load(List<object> objects)
    { 
    }
}
