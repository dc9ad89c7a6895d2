/*
 * Loads task templates from a binary asset and then a text asset under the same root, and answers
 * lookups by task id, region, zone, finish-counter group and text id. LoadData fills the tables
 * through AddTask, which indexes each task by region and zone as soon as it is read. The text
 * table loads only when the binary part was read without an exception. Lookups made before
 * loading, or for unknown keys, return null, -1, false, an empty string or the id as text instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using BelraVex;

/// <summary>
/// Task templates. root&amp;tasks is binary: int32 version, int32 dataVersion, int32 task count and
/// the tasks in UETask.ReadData layout, int32 bounty target count and the targets in
/// TaskTarget.ReadData layout, int32 group entry count and for each uint32 task id, int32
/// finish-counter group id, int32 order in the group. root&amp;task_text holds the texts that the
/// templates refer to by id, one "id&lt;TAB&gt;text" a line.
/// </summary>
public class UETaskMan
{
    /// <summary>
    /// Both suffixes go straight after root, so a root of "data/" gives "data/&amp;tasks" and
    /// "data/&amp;task_text".
    /// </summary>
    public const string TASK_FILE = "&tasks";
    public const string TASK_TEXT_FILE = "&task_text";

    /// <summary>
    /// Read from the header and kept as it is; nothing here compares it to another value.
    /// </summary>
    public int version;
    public int dataVersion;

    // Zone of each task that a zone opens, and the task.
    public Dictionary<UETaskDef.UETask.MapZone, uint> _zoneRequestTaskData = new Dictionary<UETaskDef.UETask.MapZone, uint>();

    /// <summary>
    /// When an id appears twice, AddTask keeps the task read later.
    /// </summary>
    private Dictionary<uint, UETaskDef.UETask> mTasks = new Dictionary<uint, UETaskDef.UETask>();
    /// <summary>
    /// Region id to the ids of its region tasks, in the order the file lists them.
    /// </summary>
    private Dictionary<uint, List<uint>> mRegionTasks = new Dictionary<uint, List<uint>>();
    private List<UETaskDef.UETask.TaskTarget> mBountyTargets = new List<UETaskDef.UETask.TaskTarget>();
    /// <summary>
    /// Both group tables are keyed by task id; a task id repeated in the group entries keeps its
    /// last entry.
    /// </summary>
    private Dictionary<uint, int> mTaskGroups = new Dictionary<uint, int>();
    private Dictionary<uint, int> mTaskGroupOrders = new Dictionary<uint, int>();
    private Dictionary<uint, string> mTexts = new Dictionary<uint, string>();

    public bool LoadData(string root)
    {
        string path = root + TASK_FILE;
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("UETaskMan: no task data " + path);
            return false;
        }
        // An exception part way through leaves the tasks, targets and groups read so far in the
        // tables, returns false and skips the texts.
        try
        {
            BinaryReader br = new BinaryReader(new MemoryStream(asset.bytes));
            version = br.ReadInt32();
            dataVersion = br.ReadInt32();
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                UETaskDef.UETask task = new UETaskDef.UETask();
                task.ReadData(br);
                AddTask(task);
            }
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                UETaskDef.UETask.TaskTarget target = new UETaskDef.UETask.TaskTarget();
                target.ReadData(br);
                mBountyTargets.Add(target);
            }
            count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                uint taskID = br.ReadUInt32();
                mTaskGroups[taskID] = br.ReadInt32();
                mTaskGroupOrders[taskID] = br.ReadInt32();
            }
        }
        catch (Exception e)
        {
            UELogMan.LogError("UETaskMan: load " + path + " error: " + e.ToString());
            return false;
        }
        finally
        {
            // Runs on success and on failure alike, so the asset is released before LoadTexts
            // fetches its own.
            BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        }
        // LoadData's result is the text load's result once the binary part has succeeded.
        return LoadTexts(root + TASK_TEXT_FILE);
    }

    private void AddTask(UETaskDef.UETask task)
    {
        mTasks[task.taskId] = task;
        // Only tasks that pass IsRegionTask go into the region index.
        if (task.IsRegionTask())
        {
            List<uint> tasks;
            if (!mRegionTasks.TryGetValue(task.regionId, out tasks))
            {
                tasks = new List<uint>();
                mRegionTasks[task.regionId] = tasks;
            }
            tasks.Add(task.taskId);
        }
        for (int i = 0; i < task.regionTaskShowCheckDCIdxList.Count; i++)
        {
            // Each listed index picks one deliver condition, and that condition's zone maps to
            // this task. A zone named by several tasks keeps the task added last. An index outside
            // taskDeliverConds throws, and LoadData's catch turns that into a failed load.
            _zoneRequestTaskData[task.taskDeliverConds[task.regionTaskShowCheckDCIdxList[i]].zoneParam.zone] = task.taskId;
        }
    }

    private bool LoadTexts(string path)
    {
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            UELogMan.LogError("UETaskMan: no task text " + path);
            return false;
        }
        using (StringReader reader = new StringReader(Encoding.UTF8.GetString(asset.bytes)))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Needs a non-empty id before the tab. Lines with no tab, a leading tab or a
                // non-numeric id are skipped. "12\tHello" stores "Hello" under 12, and any further
                // tabs stay inside the text.
                int tab = line.IndexOf('\t');
                uint id;
                if (tab > 0 && uint.TryParse(line.Substring(0, tab), out id))
                {
                    // A repeated id keeps the later line.
                    mTexts[id] = line.Substring(tab + 1);
                }
            }
        }
        BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        return true;
    }

    public UETaskDef.UETask GetTaskTempByID(uint id)
    {
        UETaskDef.UETask task;
        return mTasks.TryGetValue(id, out task) ? task : null;
    }

    public ICollection<uint> GetTaskIDs()
    {
        // Returns the dictionary's live key view, not a copy, so it shows tasks added after the
        // call.
        return mTasks.Keys;
    }

    public UETaskDef.UETask.TaskTarget GetTaskTargetTemp(uint taskID, int index)
    {
        UETaskDef.UETask task = GetTaskTempByID(taskID);
        if (task == null || index < 0 || index >= task.taskTargets.Count)
        {
            return null;
        }
        return task.taskTargets[index];
    }

    public UETaskDef.UETask.TaskTarget GetBountyTarget(int index)
    {
        return index >= 0 && index < mBountyTargets.Count ? mBountyTargets[index] : null;
    }

    public List<uint> GetRegionRequestTask(uint regionID)
    {
        List<uint> tasks;
        // Returns the stored list itself, so a caller that edits it changes the region index.
        return mRegionTasks.TryGetValue(regionID, out tasks) ? tasks : null;
    }

    /// <summary>
    /// Order of the task in its finish-counter group, or -1 for a task in no group.
    /// </summary>
    public int GetGroupOrderIDByTaskID(uint taskID)
    {
        int order;
        return mTaskGroupOrders.TryGetValue(taskID, out order) ? order : -1;
    }

    public bool IsGroupIDPointToAchievementTask(int groupID, ref uint taskID)
    {
        // Returns the first achievement task that the enumeration reaches among the entries of
        // that group.
        foreach (KeyValuePair<uint, int> pair in mTaskGroups)
        {
            UETaskDef.UETask task = GetTaskTempByID(pair.Key);
            if (pair.Value == groupID && task != null && task.IsAchievement())
            {
                taskID = pair.Key;
                return true;
            }
        }
        return false;
    }

    public string GetTaskNameStringByID(uint nameID, uint taskID)
    {
        string text;
        // A missing name falls back to the task id, so task 1005 with an unknown nameID is shown
        // as "1005".
        return mTexts.TryGetValue(nameID, out text) ? text : taskID.ToString();
    }

    /// <summary>
    /// A text with a {0} gets param in its place.
    /// </summary>
    public string GetTaskDesStringByID(uint id, int param = 0)
    {
        string text;
        if (!mTexts.TryGetValue(id, out text))
        {
            return string.Empty;
        }
        // Only texts that contain "{0}" go through string.Format; for example, "Kill {0} wolves"
        // with param 5 gives "Kill 5 wolves". Texts with other braces are returned unchanged.
        return text.Contains("{0}") ? string.Format(text, param) : text;
    }
}
