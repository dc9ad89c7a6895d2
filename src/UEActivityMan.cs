using System.Collections.Generic;

/// <summary>
/// The host's activities: which open at which level (by list), the newly opened ones that wait
/// for the host to look (the red points), and the task an activity has the host trace.
/// </summary>
public class UEActivityMan
{
    public class ActivityOpen
    {
        public int ActivityID;
        public int OpenLevel;
        public ACTIVITY_PARENT_TYPE ParentType;
        public uint TraceTaskID;
    }

    private readonly List<ActivityOpen> mActivities = new List<ActivityOpen>();

    public List<int> RedPointActivity = new List<int>();
    public List<int> RedPointPVPActivity = new List<int>();

    /// <summary>
    /// The activities of the list that open between the old level (excluded) and the new one.
    /// </summary>
    public List<int> GetNewOpen(int oldLevel, int newLevel, ACTIVITY_PARENT_TYPE type)
    {
        List<int> list = new List<int>();
        foreach (ActivityOpen a in mActivities)
        {
            if (a.ParentType == type && a.OpenLevel > oldLevel && a.OpenLevel <= newLevel)
                list.Add(a.ActivityID);
        }
        return list;
    }

    public void SetNewActivityRedPoint(List<int> ids)
    {
        Merge(RedPointActivity, ids);
    }

    public void SetNewPVPActivityRedPoint(List<int> ids)
    {
        Merge(RedPointPVPActivity, ids);
    }

    private static void Merge(List<int> into, List<int> ids)
    {
        if (ids == null)
            return;
        foreach (int id in ids)
        {
            if (!into.Contains(id))
                into.Add(id);
        }
    }

    /// <summary>
    /// The task to trace for the activity whose task this is; 0 when none.
    /// </summary>
    public uint GetTraceID(uint taskID)
    {
        foreach (ActivityOpen a in mActivities)
        {
            if (a.TraceTaskID != 0 && (taskID == 0 || a.TraceTaskID == taskID))
                return a.TraceTaskID;
        }
        return 0;
    }
}
