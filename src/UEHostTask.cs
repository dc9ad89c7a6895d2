/*
 * Keeps the client-side record of the host player's tasks: accepted tasks, a bitset of finished
 * tasks, per-group finish counters and a capped list of recently finished achievements.
 * OnCmdActiveTaskList rebuilds this state from a full server snapshot. OnCmdVARTaskData then
 * applies single notifications (new, finished, completed, given up, finish time and others) and
 * refreshes whichever dialogs are open. Query methods such as IsTaskComplete, CanGetTaskAward,
 * GetTaskState and CheckCanReceiveTaskMannually read the same state. The traced task ids live in
 * the game config's GameSet, not in this object. Tick samples the top main-task cell on a timer
 * and moves a persistent 3D sign, which Release destroys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UEHostTask
{
    /// <summary>
    /// Result of GetTaskState. After Invalid the members take the implicit values 1 to 7 in
    /// declaration order, which are the numbers in parentheses in their comments. GetTaskState
    /// tests the states in a fixed order, so one task maps to exactly one value.
    /// </summary>
    public enum TaskState
    {
        Invalid = 0,
        NotOnSelf_Unacceptable_NotCompleted,            //任务没做完并且不可接（1）
        NotSelf_Acceptable,                             //任务没接过并且可接（2）
        NotOnSelf_Unacceptable_Completed,               //任务做完并且不可接（3）
        OnSelf_CanGetPrize,                             //任务已接并且完成（4）
        OnSelf_CannotGetPrize_Tracing,                   //任务已接未完成并且正在追踪（5）
        OnSelf_CannotGetPrize_NoTracing,                //任务已接未完成不可追踪（6）
        OnSelf_CannotGetPrize_CanTracing,               //任务已接未完成可以追踪（7）
    }
    public int WipeoutWeekTaskTime = 0;   //记录本周累计刷新次数
    /// <summary>
    /// Built lazily by GetWeekTaskWipeOutInfo the first time it is called and keyed by each config
    /// entry's task_id. It stays null until that call.
    /// </summary>
    Dictionary<uint /*task_id*/, WIPEOUT_WEEK_TASK_CONFIG.TASK_INFO> mWipeOutWeekTaksDic;
    /// <summary>
    /// Upper bound on _recentFinishedAchievements. OnCmdActiveTaskList appends until this many
    /// entries exist and sorts once at that point. Later entries go through
    /// HandleNewFinishedAchievement, which inserts by time and trims back to this size.
    /// </summary>
    private const int RECENT_ACHIEVEMENT_COUNT = 10;

    /// <summary>
    /// Accepted tasks, plus the pending achievement award ids and the bounty finish records the
    /// snapshot and notifications feed in. Most queries in this class delegate to it.
    /// </summary>
    private UETaskDef.ActiveTaskList    _activeTaskList              = new UETaskDef.ActiveTaskList();
    /// <summary>
    /// Bitset of finished task ids from the snapshot. The COMPLETE notification sets a bit for
    /// tasks whose template has needRecord. IsTaskComplete reads it only for templates without
    /// recFinishCount.
    /// </summary>
    private UETaskDef.FinishedTaskList  _finishedTaskList            = new UETaskDef.FinishedTaskList();
    /// <summary>
    /// Finish counters keyed by task group order id, not by task id. Several tasks in one group
    /// share one entry. Lookups first map a task id to its group through GetGroupOrderIDByTaskID.
    /// </summary>
    private UETaskDef.TaskFinishCounterMap _finishCntMap                = new UETaskDef.TaskFinishCounterMap();
    /// <summary>
    /// Holds references to the same entry objects stored in _finishCntMap, so updating an entry
    /// through the map also changes what this list shows.
    /// </summary>
    private List<UETaskDef.TaskFinishCounterEntry> _recentFinishedAchievements = new List<UETaskDef.TaskFinishCounterEntry>();
    /// <summary>
    /// Set to true for a newly accepted, shown branch task when the feeder-task red point is raised
    /// in OnCmdVARTaskData. It is public so other code can read and clear the flags.
    /// </summary>
    public Dictionary<uint, bool> RedPointFeederTaskNew = new Dictionary<uint, bool>();

    /// <summary>
    /// Created on the first call to SetActivityOnTrace and reused afterwards.
    /// </summary>
    private UEActivityMan _activity = null;
    /// <summary>
    /// Throttles Tick: the main-task sign is recomputed only after the counter has accumulated its
    /// period of 500 in the units Tick's delTime is given in.
    /// </summary>
    private UECounter mCounter;
    /// <summary>
    /// Task id of the top cell in the main task dialog, sampled by Tick. It is 0 when the dialog,
    /// its list or the top cell is missing. CanShowTaskSign decides from it whether the sign is
    /// shown.
    /// </summary>
    public uint mShowMainTaskId;
    /// <summary>
    /// Instantiated once from a prefab by UpdateTaskSign and kept across scene loads. Release is
    /// what destroys it.
    /// </summary>
    private GameObject mTaskSign;
    public UEHostTask()
    {
        canRefreshTaskUI = true;
        RedPointFeederTaskNew.Clear();
        mCounter = new UECounter();
        // Sets how much accumulated time must pass between two refreshes of the task sign in Tick.
        mCounter.period = 500;
    }

    public bool canRefreshTaskUI
    {
        get;
        set;
    }

    /// <summary>
    /// Returns the live list field, not a copy. Callers see later inserts and sorts, and anything
    /// they change alters this object's state. Before ten entries exist it is in server order;
    /// after that it is kept ordered by the rules in SortRecentAchievementList and
    /// HandleNewFinishedAchievement.
    /// </summary>
    public List<UETaskDef.TaskFinishCounterEntry> GetRecentFinishedAchievement()
    {
        return _recentFinishedAchievements;
    }

    /// <summary>
    /// Reports whether an id appears in any achievement UI entry's included_achievements list. Each
    /// non-empty list is split on commas and every piece that parses as an int is compared with the
    /// id. For example, "12,40" with id 40 returns true, while a non-numeric piece such as "x" is
    /// skipped. The first match ends the scan. A missing dictionary or no match returns false. Both
    /// achievement popup paths in this class require this to be true.
    /// </summary>
    public bool IsAchieveIdInXML(uint id)
    {
        Dictionary<int, UIDataBase> dataDic = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.Achievement);
        if (dataDic == null)
        { 
            return false;
        }
        Dictionary<int, UIDataBase>.Enumerator enumerator = dataDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            UIDataAchievement achieveData = enumerator.Current.Value as UIDataAchievement;
            if (!string.IsNullOrEmpty(achieveData.included_achievements))
            {
                // Split on ',' only, so a piece with surrounding spaces relies on int.TryParse
                // accepting it; a piece that fails to parse simply never matches.
                string[] achieveArray = achieveData.included_achievements.Split(',');
                if (achieveArray != null)
                {
                    for (int i = 0; i < achieveArray.Length; i++)
                    {
                        int tmpId = -1;
                        if (int.TryParse(achieveArray[i], out tmpId) && tmpId == id)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    //设置支线任务追踪
    public void SetTraceBranchTask(uint taskID)
    {
        // Only an accepted task can become the traced branch task. Asking for the id that is
        // already traced does nothing, so the feeder dialog is not refreshed for no change.
        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(taskID);
        if (activeTask != null && activeTask.taskTID != GetTraceBranchTaskID())
        {
            // The traced branch id is stored in the game config settings. GetTraceBranchTaskID,
            // GetTraceBranchTask and ResetTraceBranchTask all read or write this same slot.
            UEGlobal.GetGame().Config.GameSet.traceBranchTask = taskID;

            DlgFeederTask dialog = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
            if (dialog != null)
            {
                dialog.RefreshData();
            }
        }
    }

    public uint GetTraceBranchTaskID()
    {
        return UEGlobal.GetGame().Config.GameSet.traceBranchTask;
    }

    //设置悬赏任务追踪
    public void SetTraceBountyTask(uint taskID)
    {
        // Fake bounty ids are never written by this method. A real id is accepted only if its
        // template exists and canBeShown is set. Unlike SetTraceBranchTask, it does not require
        // the task to be active and does not skip the write when the id is already traced.
        if (!UEGlobal.IsFakeBountyTask(taskID))
        {
            UETaskDef.UETask task = UEGlobal.GetTaskMan().GetTaskTempByID(taskID);
            if (task != null && task.canBeShown)
            {
                // Writes the shared traceTask slot, which GetTraceTaskID, GetTraceTask,
                // GetTaskState and the activity trace code also use.
                UEGlobal.GetGame().Config.GameSet.traceTask = taskID;

                DlgBountyTask dialog = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                if (dialog != null)
                {
                    dialog.Refresh();
                }
            }
        }
    }
    /// <summary>
    /// Zero is the value this class writes to clear the branch trace. It is applied when the traced
    /// key or branch task is completed.
    /// </summary>
    public void ResetTraceBranchTask()
    {
        UEGlobal.GetGame().Config.GameSet.traceBranchTask = 0;
    }

    public uint GetTraceTaskID()
    {
        return UEGlobal.GetGame().Config.GameSet.traceTask;
    }

    public void ResetTraceTask()
    {
        UEGlobal.GetGame().Config.GameSet.traceTask = 0;
    }

    /// <summary>
    /// Delegates to the active list, so only monsters tied to currently accepted tasks count.
    /// </summary>
    public bool IsTaskMonster(uint monsterTID)
    {
        if (_activeTaskList != null)
        {
            return _activeTaskList.IsTaskMonster(monsterTID);
        }
        return false;
    }

    /// <summary>
    /// Derives activeTask.endTime from the template's time limit. A timeLimit of 0 means no limit
    /// and leaves endTime as it was. A null task or template is ignored.
    /// </summary>
    void CalculateEndTime(ref UETaskDef.ActiveTask activeTask)
    {
        if (activeTask == null || activeTask.taskTemp == null)
        {
            return;
        }

        if (activeTask.taskTemp.timeLimit != 0)
        {
            if (activeTask.taskTemp.absTime)
            {
                // Absolute limit counts from the moment the task was received. Received at 1000
                // with a limit of 600 gives an endTime of 1600, whatever time has passed since.
                activeTask.endTime = (int)activeTask.timeStampReceiveTask + (int)activeTask.taskTemp.timeLimit;
            }
            else
            {
                // Relative limit counts only time already used. With limit 600, 200 used and
                // server time 5000, the result is 5400. If used exceeds the limit the result can
                // go negative, and the clamp below turns that into 0.
                activeTask.endTime = (int)(activeTask.taskTemp.timeLimit - activeTask.timeUsedOnLastIO) + UEGlobal.GetGame().GetServGMTTime();
                if (activeTask.endTime < 0)
                {
                    activeTask.endTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Replaces the whole task state from a full server snapshot. The steps run in this order:
    /// accepted tasks are rebuilt, pending achievement awards are loaded and popups shown, bounty
    /// finish records are restored, the finished bitset is reloaded, finish counters and recent
    /// achievements are rebuilt, the main dialog is refreshed, and a trace target is chosen. The
    /// trace step runs after the active list is filled because CheckSetTraceBountyTask looks tasks
    /// up in it.
    /// </summary>
    public void OnCmdActiveTaskList(UEGSS2CTaskList cmd)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return;
        }
        if (_activeTaskList == null)
        {
            _activeTaskList = new UETaskDef.ActiveTaskList();
        }
        // Clearing first makes a repeated snapshot replace the list instead of appending
        // duplicates.
        _activeTaskList.Clear();

        for (int i = 0; i < cmd._taskList.Count; i++)
        {
            InfoTask infoTask = cmd._taskList[i];
            // Entries whose id has no local template are logged and dropped, so the active list
            // only ever holds tasks with a template.
            if (taskMan.GetTaskTempByID(infoTask.taskTID) == null)
            {
                BelraVex.UELogMan.LogError("task template cann't find the right task data,id = " + infoTask.taskTID, BelraVex.LoggerFile.LF_DEFAULT);
                continue;
            }

            UETaskDef.ActiveTask activeTask = new UETaskDef.ActiveTask(infoTask.taskTID);
            activeTask.taskState = infoTask.taskState;
            activeTask.quality = infoTask.quality;
            activeTask.timeStampReceiveTask = infoTask.timeStampReceiveTask;
            activeTask.timeStampLastIO = infoTask.timeStampLastIO;
            activeTask.timeUsedOnLastIO = infoTask.timeUsedOnLastIO;
            activeTask.timeLimit = infoTask.timeLimit;
            activeTask.finishedSubTargetList = infoTask.finishedSubTargetList;
            activeTask.NPCID = infoTask.NPCID;
            activeTask.subTargetIDList = infoTask.subTargetIDList;
            activeTask.summonedUniteList = infoTask.summonedUniteList;
            activeTask.slotNumMap = infoTask.slotNumMap;

            // The task is added before CalculateEndTime runs. Because the list stores this same
            // object, the end time computed next still lands on the stored task.
            _activeTaskList.AddActiveTask(activeTask);

            CalculateEndTime(ref activeTask);

            // An accepted rename task that has not yet succeeded reopens the rename dialog and
            // sends the SDK event. This repeats on every snapshot while the condition holds.
            if (activeTask.IsRenameTask() && !activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS))
            {
                UEGlobal.GetUIMan().OpenDialog<DlgHostRename>(false);
                SDKMan.GetInstance().SendTuneSDKEvent("tutorial_complete");
            }
        }

        // Loads the achievement ids whose awards the client still has to claim. CanGetTaskAward
        // answers for achievements from this data.
        _activeTaskList.InitAwardTaskData(cmd._achievementList);

        if (taskMan != null)
        {
            // Completion popups are suppressed while on a cross server or in a map that forbids
            // them. Inside the loop they are further limited to shown templates that
            // IsAchieveIdInXML finds, and never on the central server.
            if (UEGlobal.GetServerListMan().IsCrossServer(UEGlobal.GetSession().curSever.OrigClusterId) == false
                && (UEPlayerUtil.IsHostInSpecialMapForbidShowTaskFinish() == false))
            {
                // Each qualifying achievement id in the snapshot calls ShowTaskComplte on the
                // dialog returned by OpenDialog, one call per id.
                for (int i = 0; i < cmd._achievementList.Count; i++)
                {
                    UETaskDef.UETask task = taskMan.GetTaskTempByID(cmd._achievementList[i]);

                    if (task != null
                            && task.canBeShown
                            && !UEGlobal.IsServerCentral()
                            && IsAchieveIdInXML(cmd._achievementList[i]))
                    {
                        DlgTaskComplete taskComplete = UEGlobal.GetUIMan().OpenDialog<DlgTaskComplete>(false);
                        if (taskComplete != null)
                        {
                            taskComplete.ShowTaskComplte(task.taskId);
                        }
                    }
                }
            }
        }

        // Restores bounty finish records (task, quality, sub-target index). GetBountyFinishState
        // later reads them, and accepting a new bounty task clears the record for that id.
        for (int i = 0; i < cmd._bountyFinishState.Count; i++)
        {
            _activeTaskList.AddBountyFinishData(cmd._bountyFinishState[i].taskID, cmd._bountyFinishState[i].quality, cmd._bountyFinishState[i].subTargetIndex);
        }

        // Rebuilds the finished bitset from the snapshot's count and raw bit array.
        _finishedTaskList.InitData(cmd._finishedTaskList.taskCount, cmd._finishedTaskList.arrBitset);

        // Only the recent list is cleared. _finishCntMap is updated entry by entry through
        // SearchOrCreate, so a group missing from the snapshot keeps whatever entry it already
        // had.
        _recentFinishedAchievements.Clear();

        // Iterates up to the snapshot's declared count, not the length of dataList.
        for (int idx = 0; idx < cmd._taskFinishCounterInfo.count; idx++)
        {
            // Finds the counter for this group or creates one, then overwrites all four fields
            // with the server values.
            UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.SearchOrCreate(cmd._taskFinishCounterInfo.dataList[idx].groupID);

            if (entry != null)
            {
                entry.updateTime = cmd._taskFinishCounterInfo.dataList[idx].updateTime;
                entry.timeStampComplete = cmd._taskFinishCounterInfo.dataList[idx].timeStampComplete;
                entry.finishCount = cmd._taskFinishCounterInfo.dataList[idx].finishCount;
                entry.timeStampDeliver = cmd._taskFinishCounterInfo.dataList[idx].timeStampDeliver;

                uint taskID = 0;
                // Only groups that map to an achievement task can enter the recent list. A missing
                // template or a hidden achievement (canBeShown false) is skipped with continue,
                // after its counter entry has already been updated.
                if (taskMan != null && taskMan.IsGroupIDPointToAchievementTask((int)cmd._taskFinishCounterInfo.dataList[idx].groupID, ref taskID))
                {

                    UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
                    if (task == null)
                    {
                        continue;
                    }

                    if (!task.canBeShown)
                    {
                        continue;
                    }

                    // The first ten qualifying entries are appended in server order, and the tenth
                    // triggers one sort. For example, with 12 qualifying groups, entries 1 to 10
                    // are sorted and entries 11 and 12 each go through
                    // HandleNewFinishedAchievement, which keeps the list at ten.
                    if (_recentFinishedAchievements.Count < RECENT_ACHIEVEMENT_COUNT)
                    {
                        _recentFinishedAchievements.Add(entry);
                        if (_recentFinishedAchievements.Count == RECENT_ACHIEVEMENT_COUNT)
                        {
                            SortRecentAchievementList();
                        }
                    }
                    else if (_recentFinishedAchievements.Count == RECENT_ACHIEVEMENT_COUNT)
                    {
                        //handle nth achievement
                        HandleNewFinishedAchievement(entry);
                    }
                }
            }
        }

        // The main task dialog is rebuilt from the new active list if it is open.
        DlgMainTask mainTaskDlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
        if (mainTaskDlg != null)
        {
            mainTaskDlg.RefreshTaskData();
        }

        // Bounty tracing is tried first. Only when CheckSetTraceBountyTask sets nothing does the
        // activity manager get a chance to pick a traced id.
        if (!CheckSetTraceBountyTask())
        {
            SetActivityOnTrace();
        }
        UIUnlockMan.GetInstance().CheckLock();
    }

    /// <summary>
    /// Asks the activity manager for a trace id related to taskID; the default 0 is what is passed
    /// in that case. Only a positive result is written to traceTask, so a result of 0 leaves the
    /// current trace untouched.
    /// </summary>
    public void SetActivityOnTrace(uint taskID = 0)
    {
        if (_activity == null)
            _activity = new UEActivityMan();

        if (_activity.GetTraceID(taskID) > 0)
            UEGlobal.GetGame().Config.GameSet.traceTask = _activity.GetTraceID(taskID);
    }
    /// <summary>
    /// Picks a new traced bounty task only when the currently traced id is not an accepted task.
    /// Returns true only when it set a new trace. Candidates come from the fake bounty list
    /// filtered to the host's adventure level. If that yields any id, the method returns false
    /// without tracing. Otherwise every real bounty task is a candidate and the first one that is
    /// accepted, not complete and not ready for its award is traced.
    /// </summary>
    public bool CheckSetTraceBountyTask()
    {
        // When the traced task is still accepted the current trace is kept, so this method never
        // overrides a live trace.
        UETaskDef.ActiveTask trace = GetActiveTaskByID(UEGlobal.GetGame().Config.GameSet.traceTask);

        if (trace != null)
        {
            return false;
        }
        List<uint> taskList = new List<uint>();
        int host_adventure_level = UEGlobal.GetHostAdventureLv();

        var bounty_fake_list = UIDataUtil.GetLstBountyTaskFake();
        if (bounty_fake_list != null)
        {
            for (int i = 0; i < bounty_fake_list.Count; ++i)
            {
                // Fake entries must match the host adventure level exactly. An entry for a lower
                // level is not a candidate.
                if (bounty_fake_list[i].adventureLV == host_adventure_level)
                    taskList.Add((uint)bounty_fake_list[i].taskId);
            }
        }
        // A non-empty fake candidate list ends the method with false, and the fake ids are never
        // traced from here. SetTraceBountyTask would refuse fake ids anyway.
        if (taskList.Count < 1)
        {
            
            var bounty_list = UIDataUtil.GetLstBountyTask(); 
            if (bounty_list != null)
            {
                for (int i = 0; i < bounty_list.Count; ++i)
                {
                    taskList.Add((uint)bounty_list[i].taskID);
                }
            }
        }
        else
            return false;
        
        // Candidates are tried in list order. For example, with real bounty ids [A, B, C], where A
        // is complete and B is accepted but ready for its award, C is traced if it is accepted; if
        // C is not accepted, nothing is traced and the result is false.
        for (int i = 0; i < taskList.Count; ++i)
        {
            if (IsTaskComplete(taskList[i]))
            {
                continue;
            }

            UETaskDef.ActiveTask newTrace = GetActiveTaskByID(taskList[i]);

            if (newTrace != null)
            {
                // A task that is accepted but already awaiting its reward is skipped, so the trace
                // moves to work that still needs doing.
                if (CanGetTaskAward(taskList[i]))
                {
                    continue;
                }
            }
            else
                continue;

            // SetTraceBountyTask can still refuse a template with canBeShown false, yet this
            // method returns true either way.
            SetTraceBountyTask(taskList[i]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares by reference. Entries come from _finishCntMap, so the same group always yields the
    /// same object.
    /// </summary>
    bool IsEntryInRecentFinishedAchievements(UETaskDef.TaskFinishCounterEntry entry)
    {
        for (int i = 0; i < _recentFinishedAchievements.Count; i++)
        {
            if (_recentFinishedAchievements[i] == entry)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Bubble sort, newest timeStampDeliver first. Ten entries need at most 45 comparisons. Only a
    /// strictly smaller stamp triggers a swap, so entries with equal stamps keep their relative
    /// order.
    /// </summary>
    void SortRecentAchievementList()
    {
        if (_recentFinishedAchievements == null)
        {
            return;
        }
        for (int i = 0; i < _recentFinishedAchievements.Count - 1; i++)
        {
            for (int j = 0; j < _recentFinishedAchievements.Count - 1 - i; j++)
            {
                if (_recentFinishedAchievements[j].timeStampDeliver < _recentFinishedAchievements[j + 1].timeStampDeliver)
                {
                    UETaskDef.TaskFinishCounterEntry tmp = _recentFinishedAchievements[j + 1];
                    _recentFinishedAchievements[j + 1] = _recentFinishedAchievements[j];
                    _recentFinishedAchievements[j] = tmp;
                }
            }
        }
    }

    /// <summary>
    /// Places one entry into the recent list ordered by timeStampComplete, newest first, without
    /// exceeding RECENT_ACHIEVEMENT_COUNT. This key differs from the timeStampDeliver key used by
    /// SortRecentAchievementList.
    /// </summary>
    void HandleNewFinishedAchievement(UETaskDef.TaskFinishCounterEntry newEntry)
    {
        if (_recentFinishedAchievements == null)
        {
            return;
        }
        if (_recentFinishedAchievements.Count > 0)
        {
            for (int i = 0; i < _recentFinishedAchievements.Count; i++)
            {
                // The new entry goes before the first entry that completed earlier. With stamps
                // [50, 40, 30] and a new stamp of 35, it is inserted at index 2, giving [50, 40,
                // 35, 30]. An equal stamp does not count as earlier, so a tie is placed after
                // existing entries with that stamp.
                if (_recentFinishedAchievements[i].timeStampComplete < newEntry.timeStampComplete)
                {
                    _recentFinishedAchievements.Insert(i, newEntry);
                    // Inserting into a full list makes eleven entries, so the oldest one at the
                    // end is dropped to get back to ten.
                    if (_recentFinishedAchievements.Count > RECENT_ACHIEVEMENT_COUNT)
                    {
                        _recentFinishedAchievements.RemoveAt(_recentFinishedAchievements.Count - 1);
                    }
                    return;
                }
            }

            // does not insert , maybe it is the smallest time;
            if (_recentFinishedAchievements.Count < RECENT_ACHIEVEMENT_COUNT)
            {
                // Reached when no existing entry is older. The new entry is appended only if there
                // is room. In a full list where every entry is newer, it is discarded.
                _recentFinishedAchievements.Add(newEntry);
            }

        }
        else
        {
            // An empty list simply takes the entry.
            _recentFinishedAchievements.Add(newEntry);
        }
    }

    /// <summary>
    /// Applies one incremental task notification, chosen by cmd.taskBase.reason. Each case may
    /// record a task id whose main-dialog cell needs redrawing. After the switch that cell is
    /// refreshed and the welfare and task-main dialogs are refreshed for every reason. The early
    /// returns in the NEW and COMPLETE_AWARD cases skip this common refresh.
    /// </summary>
    public void OnCmdVARTaskData(UEGSS2CTaskVARData cmd)
    {
        // Set by the cases that change something the main task list shows. taskParamChanged holds
        // the id whose cell is redrawn after the switch.
        bool bTaskParamChanged = false;
        uint taskParamChanged = 0;

        UETaskDef.ServerNotification notify = cmd.taskBase.reason;

        switch (notify)
        {
            // New task accepted. The handler checks the template, sends analytics and help events,
            // and builds and stores the ActiveTask. It then handles rename and forced tracing, and
            // runs the follow-up for the task type: bounty, adventure, or key/branch. Last, it
            // plays the receive animation when the task is the current main or region task.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_NEW:
                {
                    if (cmd.notifyNewTask != null)
                    {

                        UETaskMan taskMan = UEGlobal.GetTaskMan();
                        if (taskMan == null)
                        {
                            return;
                        }
                        // Without a template the task is logged and the whole method returns, so
                        // it is never added and no dialog refresh happens.
                        UETaskDef.UETask task = taskMan.GetTaskTempByID(cmd.taskBase.id);
                        if (task == null)
                        {
                            BelraVex.UELogMan.LogError("task template cann't find the right task data,id = " + cmd.taskBase.id, BelraVex.LoggerFile.LF_DEFAULT);
                            return;
                        }
                        SDKMan.GetInstance().DataBreakPoint("Game_Task_Accept", string.Format("type:{0} id:{1}", task.taskType.ToString(), cmd.taskBase.id.ToString()));

                        // Daily tasks are reported under the DAILY category and every other type
                        // under DEFAULT.
                        GROWTHY_ACHIEVEMENT_CAT catType = GROWTHY_ACHIEVEMENT_CAT.DEFAULT;
                        if (task.taskType == UETaskDef.TaskType.TASK_DAILY)
                        {
                            catType = GROWTHY_ACHIEVEMENT_CAT.DAILY;
                        }
                        UEGrowthyMan.SendGrowthyAchievementEvent(GROWTHY_ACHIEVEMENT_TAG.QUEST, catType, task.taskName.ToString(), task.taskId);

                        if (UEGlobal.GetHelpMan() != null)
                        {
                            UEGlobal.GetHelpMan().OnHelpEvent((int)UEHelpMan.HELP_EVENT_TYPE.GET_TASK, (int)cmd.taskBase.id);
                        }

                        // A fresh task starts with state 0, which has no state flags set. The time
                        // of receipt comes from the server's curTime.
                        UETaskDef.ActiveTask activeTask = new UETaskDef.ActiveTask(cmd.taskBase.id);
                        activeTask.timeStampReceiveTask = cmd.notifyNewTask.curTime;
                        activeTask.quality = cmd.notifyNewTask.quality;
                        activeTask.taskState = 0;
                        // Copies sub-target ids up to the declared size field, not the length of
                        // tagsIndex.
                        for (int i = 0; i < cmd.notifyNewTask.subTags.size; i++)
                        {
                            activeTask.subTargetIDList.Add(cmd.notifyNewTask.subTags.tagsIndex[i]);
                        }

                        // The end time is computed before adding. Because the list stores the
                        // object itself, the order against AddActiveTask does not matter.
                        CalculateEndTime(ref activeTask);

                        _activeTaskList.AddActiveTask(activeTask);

                        if (activeTask.IsRenameTask())
                        {
                            UEGlobal.GetUIMan().OpenDialog<DlgHostRename>(false);
                        }

                        // Runs the task's own accept handling after it is in the active list, so
                        // anything it looks up there already finds it.
                        activeTask.HandleNewTaskOpertation();
                        // Forced tracing sends key and branch tasks to the branch trace slot. Any
                        // other type except region tasks goes to the bounty slot, where
                        // SetTraceBountyTask still requires a shown, non-fake template.
                        if (activeTask.taskTemp.forceTrace)
                        {
                            if (activeTask.taskTemp.IsKeyTask() || activeTask.taskTemp.IsBranch())
                            {
                                SetTraceBranchTask(activeTask.taskTID);
                            }
                            else if (!activeTask.taskTemp.IsRegionTask())
                            {
                                SetTraceBountyTask(activeTask.taskTID);
                            }
                        }

                        if (activeTask.taskTemp.IsBounty())
                        {
                            if (_activeTaskList != null)
                            {
                                // A bounty task accepted again starts clean, so any finish record
                                // left from its previous run is removed.
                                if (_activeTaskList.GetBountyFinishState(cmd.taskBase.id) != null)
                                {
                                    _activeTaskList.CleanBountyFinishState(cmd.taskBase.id);
                                }
                            }

                            // Marks the new bounty task's cell for the redraw after the switch.
                            // CheckSetTraceBountyTask then only acts if the traced task is no
                            // longer accepted.
                            bTaskParamChanged = true;
                            taskParamChanged = activeTask.taskTID;

                            //check for trace bounty task
                            CheckSetTraceBountyTask();
                            // The bounty dialog gets the accepted id so it can update that entry.
                            DlgBountyTask bountyDlg = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                            if (bountyDlg != null)
                            {
                                bountyDlg.ServerRefreshCallBack(activeTask.taskTID);
                            }
                        }
                        else if (activeTask.taskTemp.IsAdventure())
                        {
                            // Adventure tasks get the same cell redraw and trace check as bounty
                            // tasks, but no bounty dialog callback.
                            bTaskParamChanged = true;
                            taskParamChanged = activeTask.taskTID;

                            //check for trace bounty task
                            CheckSetTraceBountyTask();
                        }
                        else if (activeTask.taskTemp.IsKeyTask() || activeTask.taskTemp.IsBranch())
                        {
                            // Key and branch tasks show the new-task tip in the main dialog and
                            // refresh the feeder dialog if they are open.
                            DlgMainTask dlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                            if (dlg != null)
                            {
                                dlg.ShowNewTip();
                            }
                            DlgFeederTask DFTdlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                            if (DFTdlg != null)
                            {
                                DFTdlg.RefreshData();
                            }
                            if (UEGlobal.GetRedPointMan() != null)
                            {
                                // The feeder red point is raised only for shown branch tasks, not
                                // key tasks. It also requires that the first red point level row's
                                // task_limit is not reported as limited by UEGlobal.IsLimited.
                                if (activeTask.taskTemp.canBeShown && activeTask.taskTemp.IsBranch())
                                {
                                    List<UIDataRedPointLevel> lstRedPointLevel = UIDataUtil.GetLstRedPointLevel();
                                    int host_level = UEGlobal.GetHostPlayerLevel();
                                    if(lstRedPointLevel != null && lstRedPointLevel.Count > 0 && (!UEGlobal.IsLimited(lstRedPointLevel[0].task_limit)))
                                    {
                                        // Marks this id as new before the red point is shown, so
                                        // the feeder UI can tell which tasks caused it.
                                        RedPointFeederTaskNew[cmd.taskBase.id] = true;
                                        UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.FeederTask, true);
                                    }
                                }
                            }
                        }

                        // Compares references, so the animation plays only when the new object is
                        // itself the list's current main or region task.
                        if (activeTask == _activeTaskList.GetActiveMainTask() || activeTask == _activeTaskList.GetActiveRegionTask())
                        {
                            var mainTaskDialog = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                            if (mainTaskDialog != null)
                            {
                                DlgMainTask.TaskAniParam param = new DlgMainTask.TaskAniParam();
                                param.aniType = DlgMainTask.TaskAniType.TASK_RECEIVE;
                                param.taskTID = cmd.taskBase.id;
                                mainTaskDialog.PlayTaskAni(param);

                                // When the robot is running and was started manually, help is
                                // started for the new task: region tasks while in an instance or
                                // chaos maze, key tasks elsewhere. Tasks for which
                                // IsTaskHelpTransInstance returns true are skipped.
                                UERobot pRobot = UEGlobal.GetRobot();
                                if (pRobot != null)
                                {
                                    if (pRobot.IsRunning() && pRobot.IsSourceFromMannual())
                                    {
                                        if (!activeTask.IsTaskHelpTransInstance())
                                        {
                                            if (UEPlayerUtil.IsHostInInstance() || UEPlayerUtil.IsHostInChaosMazeMap())
                                            {
                                                if (activeTask.taskTemp.IsRegionTask())
                                                {
                                                    UETaskUtil.HandleTaskHelpOperation(cmd.taskBase.id, false);
                                                }
                                            }
                                            else
                                            {
                                                if (activeTask.taskTemp.IsKeyTask())
                                                {
                                                    UETaskUtil.HandleTaskHelpOperation(cmd.taskBase.id, false);
                                                }
                                            }
                                        }
                                    }
                                }                                 
                            }
                        }                        
                    }
                    break;
                }
            // Sets one slot's number on an accepted task, adding the slot if the map does not have
            // it yet. Unknown tasks are ignored.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SLOT_SET_NUM:
                {
                    if (cmd.notifySlotSetNum != null)
                    {
                        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                        if (activeTask != null)
                        {
                            if (activeTask.slotNumMap.ContainsKey(cmd.notifySlotSetNum.slotID))
                            {
                                activeTask.slotNumMap[cmd.notifySlotSetNum.slotID] = cmd.notifySlotSetNum.slotNum;
                            }
                            else
                            {
                                activeTask.slotNumMap.Add(cmd.notifySlotSetNum.slotID, cmd.notifySlotSetNum.slotNum);
                            }

                            bTaskParamChanged = true;
                            taskParamChanged = activeTask.taskTID;
                        }
                    }
                    break;
                }
            // The given-up task is dropped from the active list. Traced ids in the config are not
            // reset here.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_GIVE_UP:
                {
                    UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                    if (activeTask != null)
                    {
                        _activeTaskList.RemoveActiveTask(activeTask);
                    }
                    break;
                }
            // Task completed, or failed if TS_SUCCESS is not set. The handler reports analytics,
            // queues mount quick actions, and then takes either the failure path or the success
            // path. The success path records the finish, queues any claimable achievement award,
            // removes the task and runs its type-specific follow-up.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_COMPLETE:
                {
                    UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                    if (activeTask != null)
                    {
                        SDKMan.GetInstance().DataBreakPoint("Game_Task_Clear", string.Format("type:{0} id:{1}", activeTask.taskTemp.taskType.ToString(), cmd.taskBase.id.ToString()));
                        if (UEDistrictConf.IsJapanBreakPoint())
                        {
                            UEJapanUtil.ReportTaskComplete(cmd.taskBase.id);
                        }

                        // Scans every mount for configs unlocked or time-activated by this task
                        // and queues a quick action for each. The mount id in the comparison is a
                        // fixed value.
                        List<UIDataMount> lstAllMount = UIDataUtil.GetLstMount();
                        for (int i = 0; i < lstAllMount.Count; i ++)
                        {
                            UIDataMount uiData = lstAllMount[i];
                            MOUNT_CONFIG mountConfig = UEDataUtil.GetMountConfig(uiData.tid);
                            if (mountConfig != null)
                            {
                                if (mountConfig.id == 2367 && mountConfig.unlock_req_mount_task_id1 == activeTask.taskTID)       //大侠坐骑
                                {
                                    if (UEGlobal.GetQuickActionMan() != null)
                                    {
                                        UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.MOUNT_UNLOCK, mountConfig.id);
                                    }
                                }
                                if (mountConfig.time_limit_active_task_tid == activeTask.taskTID)
                                {
                                    if (UEGlobal.GetQuickActionMan() != null)
                                    {
                                        UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.MOUNT_TIME_LIMIT_ACTIVE, mountConfig.id);
                                    }
                                    // This break leaves the mount loop, so at most one time-limit
                                    // activation is queued and later mounts are not checked.
                                    break;
                                }
                            }
                        }

                        // Without TS_SUCCESS the completion counts as a failure: the task's
                        // failure handling runs, the task is removed and its cell is redrawn. The
                        // finished bitset is not touched.
                        if (!activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS))   // it means the task is failed
                        {
                            bTaskParamChanged = true;
                            taskParamChanged = activeTask.taskTID;

                            activeTask.HandleTaskFailedOperation();
                            _activeTaskList.RemoveActiveTask(activeTask);
                        }
                        else
                        {
                            // One fixed task id sends an extra analytics event with the server
                            // cluster id, SDK uid and character id.
                            if (cmd.taskBase.id == 214u)
                            {
                                var newbieParam = new Dictionary<string, string>();
                                newbieParam.Add("af_success", "succed");
                                var serverId = UEGlobal.GetSession().curSever.ServerClusterId.ToString();
                                var charId = UEGlobal.GetSession().CharacterID.ToString();
                                var uId = SDKMan.GetInstance().uid;
                                newbieParam.Add("af_server", serverId);
                                newbieParam.Add("af_account", uId);
                                newbieParam.Add("af_char", charId);
                                SDKMan.GetInstance().AnalyticsTask("NewBie", newbieParam);
                            }
                            if (UEGlobal.GetHelpMan() != null)
                            {
                                UEGlobal.GetHelpMan().OnHelpEvent((int)UEHelpMan.HELP_EVENT_TYPE.COMPLETE_TASK, (int)cmd.taskBase.id);
                            }

                            // Only templates with needRecord set the finished bit. A task without
                            // it and without recFinishCount does not read as complete in
                            // IsTaskComplete, because the bitset never sees it.
                            if (activeTask.taskTemp.needRecord)
                            {
                                _finishedTaskList.SetTaskFinish(cmd.taskBase.id);
                            }

                            // An achievement that needs a client claim is added to the award list,
                            // so CanGetTaskAward reports true until COMPLETE_AWARD removes it.
                            if (activeTask.taskTemp.IsAchievement())
                            {
                                if (activeTask.taskTemp.DoNeedClientGetAward())
                                {
                                    _activeTaskList.AddAwardTask(cmd.taskBase.id);
                                }
                                UEGrowthyMan.SendGrowthyAchievementEvent(GROWTHY_ACHIEVEMENT_TAG.ACHIEVEMENT, GROWTHY_ACHIEVEMENT_CAT.EXPERIENCE,
                                    activeTask.taskTemp.taskName.ToString(), activeTask.taskTemp.taskId);
                            }

                            // Removed before HandleTaskCompleteOperation runs, so that handler
                            // sees an active list that no longer holds the task. The local
                            // reference keeps the object usable below.
                            _activeTaskList.RemoveActiveTask(activeTask);

                            activeTask.HandleTaskCompleteOperation();

                            // Completing the rename task closes the rename dialog if it is open.
                            if (activeTask.IsRenameTask())
                            {
                                DlgHostRename hostRenameDlg = UEGlobal.GetUIMan().GetDialog<DlgHostRename>();
                                if (hostRenameDlg != null)
                                {
                                    hostRenameDlg.Close();
                                }
                            }

                            if (activeTask.taskTemp.IsAchievement())
                            {
                                // Same popup filter as in the snapshot: not on a cross server, not
                                // in a forbidden map, not on the central server, and only shown
                                // achievements that IsAchieveIdInXML finds.
                                if (UEGlobal.GetServerListMan().IsCrossServer(UEGlobal.GetSession().curSever.OrigClusterId) == false
                                    && (UEPlayerUtil.IsHostInSpecialMapForbidShowTaskFinish() == false))
                                {
                                    if (!UEGlobal.IsServerCentral() && activeTask.taskTemp.canBeShown && IsAchieveIdInXML(activeTask.taskTemp.taskId))
                                    {

                                        DlgTaskComplete taskComplete = UEGlobal.GetUIMan().OpenDialog<DlgTaskComplete>(false);
                                        if (taskComplete != null)
                                        {
                                            taskComplete.ShowTaskComplte(activeTask.taskTemp.taskId);
                                        }
                                    }
                                }

                                DlgAdventureAchieve achievementDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureAchieve>();
                                if (achievementDlg != null)
                                {
                                    achievementDlg.AchievementDataUpdateCallBack(cmd.taskBase.id);
                                }
                            }
                            else if (activeTask.taskTemp.IsAdventure())
                            {
                                UEGlobal.ShowNotify(UEGlobal.GetString("ADVENTURE_COMPLETE"), DlgTipMan.MessageType.SPECIAL, false);

                                DlgAdventureLevel adventureDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureLevel>();
                                if (adventureDlg != null)
                                {
                                    adventureDlg.RefreshTaskCell(cmd.taskBase.id, true);
                                }
                            }
                            else if (activeTask.taskTemp.IsBounty())
                            {
                                // The task was removed above, so if it was the traced one,
                                // CheckSetTraceBountyTask no longer finds it active and searches
                                // for a replacement. If none is found, the activity trace is
                                // tried.
                                if (UEGlobal.GetGame().Config.GameSet.traceTask == activeTask.taskTID)
                                {
                                    if (!CheckSetTraceBountyTask())
                                    {
                                        SetActivityOnTrace();
                                    }
                                }
                                // The bounty finish record keeps the first sub-target id. A bounty
                                // with no sub-targets is only logged.
                                if (activeTask.subTargetIDList.Count >= 1)
                                {
                                    _activeTaskList.AddBountyFinishData(activeTask.taskTID, activeTask.quality, activeTask.subTargetIDList[0]);
                                }
                                else
                                {
                                    BelraVex.UELogMan.LogError("bounty task do not have any sub target!", BelraVex.LoggerFile.LF_DEFAULT);
                                }

                                DlgBountyTask dialog = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                                if (dialog != null)
                                {
                                    dialog.ServerFinishedCallBack(cmd.taskBase.id);
                                }
                            }
                            else if (activeTask.taskTemp.IsActivity())
                            {                                
                                DlgActivityInfo dialog = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
                                if (dialog != null)
                                {
                                    dialog.RefreshActivity();
                                }
                                DlgActivityTimeLimit activityTimeLimitDialog = UEGlobal.GetUIMan().GetDialog<DlgActivityTimeLimit>();
                                if (activityTimeLimitDialog != null)
                                {
                                    activityTimeLimitDialog.RefreshActivity();
                                }
                                DlgLeagueActivity DLAdialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
                                if (DLAdialog != null)
                                {
                                    DLAdialog.RefreshActivity();
                                }
                                // If the completed activity was traced, the activity manager is
                                // asked for a follow-up trace id based on it.
                                if (UEGlobal.GetGame().Config.GameSet.traceTask == activeTask.taskTID)
                                {
                                    SetActivityOnTrace(activeTask.taskTID);
                                }
                                DlgLeagueDonation dialog1 = UEGlobal.GetUIMan().GetDialog<DlgLeagueDonation>();
                                if (dialog1 != null)
                                {
                                    // Donation times are refreshed only for three fixed task ids.
                                    if (activeTask.taskTID == 736U || activeTask.taskTID == 884U || activeTask.taskTID == 885U)
                                        dialog1.RefreshTimes();
                                }

                                var dialog2 = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
                                if (dialog2 != null)
                                {
                                    if (activeTask.taskTID == 1382U)
                                        dialog2.RefreshActivity();
                                }
                            }
                            else if (activeTask.taskTemp.IsBranch() || activeTask.taskTemp.IsKeyTask())
                            {
                                // Reads and clears the branch trace through the instance returned
                                // by UEGlobal.GetHostTaskMan, if it was tracing the completed key
                                // or branch task.
                                UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
                                if (hostTaskMan != null)
                                {
                                    if (hostTaskMan.GetTraceBranchTaskID() == activeTask.taskTID)
                                    {
                                        hostTaskMan.ResetTraceBranchTask();
                                    }
                                }

                                DlgFeederTask dialog = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                                if (dialog != null)
                                {
                                    dialog.RefreshData();
                                }
                            }

                            // Completing a fake bounty task also re-runs the bounty trace choice
                            // when it was traced, and informs the bounty dialog.
                            if (UEGlobal.IsFakeBountyTask(cmd.taskBase.id))
                            {
                                if (UEGlobal.GetGame().Config.GameSet.traceTask == activeTask.taskTID)
                                {
                                    CheckSetTraceBountyTask();
                                }

                                DlgBountyTask dialog = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                                if (dialog != null)
                                {
                                    dialog.ServerFinishedCallBack(cmd.taskBase.id);
                                }
                            }

                            // Task completion can change unlock states, so the unlock manager is
                            // re-checked before the preview push is triggered.
                            UIUnlockMan.GetInstance().CheckLock();
							
						    UEPreviewPush pPreviewPush = UEGlobal.GetPreviewPush();
							if (pPreviewPush != null)
							{
							    pPreviewPush.TriggerPush(UEPreviewPush.TRIGGER_TYPE.TRIGGER_COMPLETE_TASK, (int)cmd.taskBase.id);
							}
                        }
                    }
                    break;
                }
            // Reward claimed. The id leaves the award list, so CanGetTaskAward turns false for
            // achievements. The achievement and feeder dialogs are refreshed by task type.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_COMPLETE_AWARD:
                {
                    UETaskMan taskMan = UEGlobal.GetTaskMan();
                    if (taskMan == null)
                    {
                        return;
                    }
                    UETaskDef.UETask task = taskMan.GetTaskTempByID(cmd.taskBase.id);
                    if (task == null)
                    {
                        return;
                    }
                    // Removal uses the task id alone, and the template is only needed to pick
                    // which dialogs to refresh.
                    _activeTaskList.RemoveAwardTask(cmd.taskBase.id);
                    if (task.IsAchievement())
                    {
                        DlgAdventureAchieve achievementDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureAchieve>();
                        if (achievementDlg != null)
                        {
                            achievementDlg.AchievementDataUpdateCallBack(cmd.taskBase.id);
                        }
                    }
                    if (task.IsBranch() || task.IsKeyTask())
                    {
                        DlgFeederTask dialog = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                        if (dialog != null)
                        {
                            dialog.RefreshData();
                        }
                    }
                    break;
                }
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_ERROR_CODE:
                {
                    if (cmd.notifyTaskError != null)
                    {
                        // The server's numeric code is cast to TaskErrorCode and shown through
                        // NotifyTaskError.
                        NotifyTaskError((UETaskDef.TaskErrorCode)cmd.notifyTaskError.errCode);
                    }
                    break;
                }
            // Task target reached but the task is not completed yet: the task stays in the active
            // list with the server's new state. The robot stops working on it. On success,
            // animations, popups or quick actions are chosen by task type. On failure only
            // analytics are sent.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISHED:
                {
                    if (cmd.notifyTaskFinished != null)
                    {
                        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                        if (activeTask != null)
                        {

                            UERobot currentRobot = UEGlobal.GetRobot();
                            if (currentRobot != null)
                            {
                                currentRobot.EndForTask(cmd.taskBase.id);
                            }

                            // The whole state is replaced, so later DoesTaskHasState checks,
                            // including CanGetTaskAward's TS_SUCCESS test, see the server's flags.
                            activeTask.taskState = cmd.notifyTaskFinished.state;

                            if (activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS))
                            {
                                SDKMan.GetInstance().DataBreakPoint("Game_Task_Success", string.Format("type:{0} id:{1}", activeTask.taskTemp.taskType.ToString(), cmd.taskBase.id.ToString()));
                                // The finish animation plays only for shown key or region tasks,
                                // and only if the main dialog is open.
                                if (activeTask.taskTemp.IsKeyTask() || activeTask.taskTemp.IsRegionTask())
                                {
                                    if (activeTask.taskTemp.canBeShown)
                                    {
                                        var mainTaskDialog = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                                        if (mainTaskDialog != null)
                                        {
                                            DlgMainTask.TaskAniParam param = new DlgMainTask.TaskAniParam();
                                            param.aniType = DlgMainTask.TaskAniType.TASK_FINISHED;
                                            param.taskTID = cmd.taskBase.id;
                                            mainTaskDialog.PlayTaskAni(param);
                                        }
                                    }
                                }
                                if (activeTask.taskTemp.IsDaily())
                                {
                                    // Daily task success popups use the same server and map
                                    // filters as the achievement popups, but without the XML
                                    // membership check.
                                    if (!UEGlobal.IsServerCentral()
                                        && UEGlobal.GetServerListMan().IsCrossServer(UEGlobal.GetSession().curSever.OrigClusterId) == false
                                        && (UEPlayerUtil.IsHostInSpecialMapForbidShowTaskFinish() == false))
                                    {
                                        DlgTaskComplete taskComplete = UEGlobal.GetUIMan().OpenDialog<DlgTaskComplete>(false);
                                        if (taskComplete != null)
                                        {
                                            taskComplete.ShowTaskComplte(activeTask.taskTemp.taskId);
                                        }
                                    }
                                }
                                else if (activeTask.taskTemp.IsAdventure())
                                {
                                    DlgAdventureLevel adventureDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureLevel>();
                                    if (adventureDlg != null)
                                    {
                                        adventureDlg.RefreshTaskCell(cmd.taskBase.id, false);
                                    }

                                    if (UEGlobal.GetQuickActionMan() != null)
                                    {
                                        UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.UPGRADE_ADVENTURE, cmd.taskBase.id);
                                    }
                                }
                                else if (activeTask.taskTemp.IsBounty() && GetTraceTaskID() == activeTask.taskTID)
                                {
                                    // A bounty task's cell is redrawn only when it is the traced
                                    // task.
                                    bTaskParamChanged = true;
                                    taskParamChanged = activeTask.taskTID;
                                }
                                else if (activeTask.taskTemp.IsBranch() || activeTask.taskTemp.IsKeyTask())
                                {
                                    // A key or branch task's cell and the feeder dialog are
                                    // refreshed only when it is the traced branch task.
                                    if (GetTraceBranchTaskID() == activeTask.taskTID)
                                    {
                                        bTaskParamChanged = true;
                                        taskParamChanged = activeTask.taskTID;

                                        DlgFeederTask dialog = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                                        if (dialog != null)
                                        {
                                            dialog.RefreshData();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                SDKMan.GetInstance().DataBreakPoint("Game_Task_Failed", string.Format("type:{0} id:{1}", activeTask.taskTemp.taskType.ToString(), cmd.taskBase.id.ToString()));
                            }
                        }
                    }
                    break;
                }
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SUB_FINISHED:
                {
                    if (cmd.notifySubTargetFinished != null)
                    {
                        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                        if (activeTask != null)
                        {
                            // Marks the sub-target as finished, then runs that sub-target's
                            // completion handling with the same index cast to int.
                            activeTask.SetSubTargetFinishedState(cmd.notifySubTargetFinished.subTargetIdx);
                            activeTask.HandleSubTargetCompleteOperation((int)cmd.notifySubTargetFinished.subTargetIdx);

                            bTaskParamChanged = true;
                            taskParamChanged = activeTask.taskTID;
                        }
                    }
                    break;
                }
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_PROTECT_OBJ:
                {
                    if (cmd.notifyProtectObj != null)
                    {
                        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                        if (activeTask != null)
                        {
                            // Updates the id of the object to protect for an accepted task. Other
                            // tasks are ignored.
                            activeTask.NPCID = cmd.notifyProtectObj.objID;
                        }
                    }
                    break;
                }
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_REMOVE_FINISH_RECORD:
                {
                    // Clears only the finished bit. CLEAR_FIN_REC below also removes the group's
                    // finish counter through RemoveFinishedTask.
                    _finishedTaskList.RemoveTask(cmd.taskBase.id);
                    break;
                }
            // Finish counter update. Repeatable tasks of certain types leave the active list. The
            // group's counter takes the server values, the recent achievements are reordered or
            // extended, activity traces are recomputed, and a fixed set of daily, bounty and
            // feeder dialogs is refreshed even when the task id is unknown.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISH_TIME:
                {
                    if (cmd.notifyFinishTime != null)
                    {
                        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(cmd.taskBase.id);
                        if (activeTask != null)
                        {
                            // Only bounty, daily, activity, treasure and branch tasks are removed
                            // here. Other types stay active until their own notifications arrive.
                            if(activeTask.taskTemp.IsBounty() || activeTask.taskTemp.IsDaily() || activeTask.taskTemp.IsActivity() || activeTask.taskTemp.IsTreature() || activeTask.taskTemp.IsBranch())
                            {
                                _activeTaskList.RemoveActiveTask(activeTask);
                            }
                        }

                        UETaskMan taskMan = UEGlobal.GetTaskMan();
                        if (taskMan != null)
                        {
                            // A negative order id means no finish group, and then the counter part
                            // is skipped.
                            int orderID = taskMan.GetGroupOrderIDByTaskID(cmd.taskBase.id);

                            if (orderID >= 0)
                            {
                                UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.SearchOrCreate((uint)orderID);

                                if (entry != null)
                                {
                                    // All four counter fields are overwritten, so the entry
                                    // mirrors the server after this message.
                                    entry.timeStampComplete = cmd.notifyFinishTime.timeStampComplete;
                                    entry.finishCount = cmd.notifyFinishTime.finishCount;
                                    entry.timeStampDeliver = cmd.notifyFinishTime.timeStampDeliver;
                                    entry.updateTime = cmd.notifyFinishTime.updateTime;

                                    UETaskDef.UETask task = taskMan.GetTaskTempByID(cmd.taskBase.id);

                                    if (task != null && task.IsAchievement() && task.canBeShown)
                                    {
                                        // An entry already in the recent list only had its stamps
                                        // changed, so the list is re-sorted in place. An entry not
                                        // yet listed is inserted, which may push out the oldest
                                        // one.
                                        if (IsEntryInRecentFinishedAchievements(entry))
                                        {
                                            SortRecentAchievementList();
                                        }
                                        else
                                        {
                                            HandleNewFinishedAchievement(entry);
                                        }
                                    }
                                    // Activity
                                    if(task.IsActivity())
                                    {
                                        // notify new data
                                        DlgActivityInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
                                        if (dlg != null)
                                        {
                                            dlg.RefreshActivity();
                                        }
                                        DlgActivityTimeLimit activityTimeLimitDialog = UEGlobal.GetUIMan().GetDialog<DlgActivityTimeLimit>();
                                        if (activityTimeLimitDialog != null)
                                        {
                                            activityTimeLimitDialog.RefreshActivity();
                                        }
                                        DlgLeagueActivity DLAdialog = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
                                        if (DLAdialog != null)
                                        {
                                            DLAdialog.RefreshActivity();
                                        }
                                        // test can trace
                                        if (taskMan.GetGroupOrderIDByTaskID(cmd.taskBase.id) == taskMan.GetGroupOrderIDByTaskID(UEGlobal.GetGame().Config.GameSet.traceTask)
                                            || UEGlobal.GetGame().Config.GameSet.traceTask == cmd.taskBase.id)
                                        {
                                            // Recomputes the activity trace when the updated task
                                            // is the traced one or shares its finish group.
                                            SetActivityOnTrace(UEGlobal.GetGame().Config.GameSet.traceTask);
                                        }
                                    }
                                }
                            }
                        }
                        DlgDailyTask dlgDaily = UEGlobal.GetUIMan().GetDialog<DlgDailyTask>();
                        if (dlgDaily != null)
                        {
                            dlgDaily.RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Daily);
                        }
                        DlgWeeklyTask dlgWeek = UEGlobal.GetUIMan().GetDialog<DlgWeeklyTask>();
                        if (dlgWeek != null)
                        {
                            dlgWeek.RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
                        }
                        DlgMainMenu dialog = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
                        if (dialog != null)
                        {
                            dialog.RefreshDailyTaskState();
                        }

                        DlgStrengthPoint dlgStrengthPoint = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
                        if (dlgStrengthPoint != null)
                        {
                            dlgStrengthPoint.RefreshDailyTaskState();
                        }

                        DlgMidas dlgMidas = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
                        if (dlgMidas != null)
                        {
                            dlgMidas.RefreshDailyTaskState();
                        }

                        DlgBountyTask bountyDlg = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                        if (bountyDlg != null)
                        {
                            bountyDlg.Refresh();
                        }

                        DlgFeederTask feederTaskDlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                        if (feederTaskDlg != null)
                        {
                            feederTaskDlg.RefreshData();
                        }

                        DlgDungeonRandom randomDlg = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
                        if (randomDlg != null)
                        {
                            randomDlg.RefreshTask();
                        }
                    }
                    break;
                }
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_CLEAR_FIN_REC:
                {
                    // Removes both the finished bit and the group's counter entry for this id.
                    RemoveFinishedTask(cmd.taskBase.id);
                }
                break;
        }
        // Only cases that set the flag redraw a main-dialog cell, and only the one task id
        // recorded last.
        if (bTaskParamChanged)
        {
            DlgMainTask dialog = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
            if (dialog != null)
            {
                dialog.RefreshTaskCell(taskParamChanged);
            }
        }
        // These refreshes run after every reason that did not return early, with the id from the
        // notification.
        DlgWelfareTask dlg1 = UEGlobal.GetUIMan().GetDialog<DlgWelfareTask>();
        if (dlg1 != null)
        {
            dlg1.TaskRefresh(cmd.taskBase.id);
        }
                
        DlgWelfareTaskSingle dlg2 = UEGlobal.GetUIMan().GetDialog<DlgWelfareTaskSingle>();
        if (dlg2 != null)
        {
            dlg2.TaskRefresh(cmd.taskBase.id);
        }

        DlgTaskMain dlg3 = UEGlobal.GetUIMan().GetDialog<DlgTaskMain>();
        if (dlg3 != null)
        {
            dlg3.Refresh();
        }
        
    }

    /// <summary>
    /// Lookup used by most methods here. It returns null for any id not currently accepted,
    /// including a traced id whose task has ended.
    /// </summary>
    public UETaskDef.ActiveTask GetActiveTaskByID(uint taskID)
    {
        return _activeTaskList.GetActiveTaskByID(taskID);
    }

    public UETaskDef.ActiveTask GetActiveMainTask()
    {
        return _activeTaskList.GetActiveMainTask();
    }

    public List<UETaskDef.ActiveTask> GetActiveBranchTask()
    {
        return _activeTaskList.GetActiveBranchTask();
    }

    public UETaskDef.ActiveTask GetActiveRegionTask()
    {
        return _activeTaskList.GetActiveRegionTask();
    }

    public UETaskDef.ActiveTask GetActiveRegionTask(UETaskDef.ReginShowMode showMode)
    {
        return _activeTaskList.GetActiveRegionTask(showMode);
    }

    /// <summary>
    /// Resolves the traced id to its active task. The result is null when nothing is traced or the
    /// traced task is no longer accepted.
    /// </summary>
    public UETaskDef.ActiveTask GetTraceTask()
    {
        uint taskID = UEGlobal.GetGame().Config.GameSet.traceTask;
        return GetActiveTaskByID(taskID);
    }

    public UETaskDef.ActiveTask GetTraceBranchTask()
    {
        uint taskID = UEGlobal.GetGame().Config.GameSet.traceBranchTask;
        return GetActiveTaskByID(taskID);
    }

    /// <summary>
    /// Removes both kinds of finish record: the bit by task id and the counter by group order id.
    /// When the task has no group only the bit is removed.
    /// </summary>
    public void RemoveFinishedTask(uint taskID)
    {
        _finishedTaskList.RemoveTask(taskID);
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan != null)
        {
            int orderID = taskMan.GetGroupOrderIDByTaskID(taskID);
            if (orderID >= 0)
            {
                _finishCntMap.Remove((uint)orderID);
            }
        }
    }
    /// <summary>
    /// Empties the finished bitset and every finish counter. Accepted tasks and the recent
    /// achievements list are left as they are.
    /// </summary>
    public void RemoveAllFinishedTask()
    {
        _finishedTaskList.RemoveAll();
        _finishCntMap.RemoveAll();
    }

    public UETaskDef.EFinishState GetTaskCompleteState(uint taskID)
    {
        return _finishedTaskList.GetState(taskID);
    }

    /// <summary>
    /// Counter-based templates compare the group's finishCount. When times is greater than 1 it is
    /// the threshold; otherwise, including the default of 1, maxFinishCount is. With a maximum of 3
    /// and a count of 2, the result is false for the default and true for times = 2. A missing
    /// template, group or entry gives false. Other templates read the finished bitset.
    /// </summary>
    public bool IsTaskComplete(uint taskID, int times = 1)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return false;
        }
        UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskID);
        if (taskTemp == null)
        {
            return false;
        }
        if (taskTemp.recFinishCount)
        {
            int orderID = taskMan.GetGroupOrderIDByTaskID(taskID);

            if (orderID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.Search((uint)orderID);
                if (entry != null)
                {
                    // Because a times of 1 or less falls back to maxFinishCount, this method
                    // cannot test "finished at least once" for a counter task with a larger
                    // maximum.
                    if (times > 1)
                    {
                        return entry.finishCount >= times;
                    }
                    else
                    {
                        return entry.finishCount >= taskTemp.maxFinishCount;
                    }
                }
            }
        }
        else
        {
            return GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS;
        }
        return false;
    }

    /// <summary>
    /// Returns the group's raw finishCount for counter-based templates and 0 or 1 from the bitset
    /// otherwise. A missing template, group or entry gives 0.
    /// </summary>
    public int GetTaskCompleteCount(uint taskID)
    {
        int finishNum = 0;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return 0;
        }
        UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskID);
        if (taskTemp == null)
        {
            return 0;
        }
        if (taskTemp.recFinishCount)
        {
            int orderID = taskMan.GetGroupOrderIDByTaskID(taskID);

            if (orderID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.Search((uint)orderID);
                if (entry != null)
                {
                    return (int)entry.finishCount;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            if (GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
            {
                finishNum = 1;
            }
            else
            {
                finishNum = 0;
            }
            return finishNum;
        }

        return finishNum;
    }

    /// <summary>
    /// Ratio of finishCount to maxFinishCount for counter-based templates, with no clamping: 2 of 4
    /// gives 0.5 and 5 of 4 gives 1.25. Other templates give 1 or 0 from the bitset. A missing
    /// template, group or entry gives 0.
    /// </summary>
    public float GetTaskCompleteValue(uint taskID)
    {
        float finishValue = 0;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return 0f;
        }
        UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskID);
        if (taskTemp == null)
        {
            return 0f;
        }
        if (taskTemp.recFinishCount)
        {
            int orderID = taskMan.GetGroupOrderIDByTaskID(taskID);

            if (orderID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.Search((uint)orderID);
                if (entry != null)
                {
                    return ((float)entry.finishCount / (float)taskTemp.maxFinishCount);
                }
                else
                {
                    return 0f;
                }
            }
        }
        else
        {
            if (GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
            {
                finishValue = 1f;
            }
            else
            {
                finishValue = 0f;
            }
            return finishValue;
        }

        return finishValue;
    }

    /// <summary>
    /// Builds a "done/max" label. Counter-based templates cap the displayed count at the maximum,
    /// so 5 of 4 shows "4/4", and a missing entry shows "0/4". Other templates show "1/1" or "0/1".
    /// A missing template or group gives an empty string.
    /// </summary>
    public string GetTaskCompleteDes(uint taskID)
    {
        string finishString = string.Empty;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return finishString;
        }
        UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskID);
        if (taskTemp == null)
        {
            return finishString;
        }

        if (taskTemp.recFinishCount)
        {
            int orderID = taskMan.GetGroupOrderIDByTaskID(taskID);

            if (orderID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.Search((uint)orderID);
                if (entry != null)
                {
                    if (entry.finishCount >= taskTemp.maxFinishCount)
                    {
                        return string.Format("{0}/{1}", taskTemp.maxFinishCount, taskTemp.maxFinishCount);
                    }
                    else
                    {
                        return string.Format("{0}/{1}", entry.finishCount, taskTemp.maxFinishCount);
                    }
                }
                else
                {
                    return string.Format("0/{0}", taskTemp.maxFinishCount);
                }
            }
        }
        else
        {
            if (GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
            {
                finishString = "1/1";
            }
            else
            {
                finishString = "0/1";
            }
            return finishString;
        }

        return finishString;
    }

    /// <summary>
    /// Achievements are ready when their id is in the pending award list. Other tasks are ready
    /// when they are accepted and carry TS_SUCCESS. A task that is not accepted is never ready.
    /// </summary>
    public bool CanGetTaskAward(uint taskID)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if( taskMan == null)
        {
            return false;
        }
        UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskID);
        if( taskTemp == null)
        {
            return false;
        }
        if (taskTemp.IsAchievement())
        {
            return _activeTaskList.CanGetAchievementAward(taskID);
        }
        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(taskID);
        if (activeTask == null || activeTask.taskTemp == null)
        {
            return false;
        }
        return activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS);
    }

    public UETaskDef.BountyFinishState GetBountyFinishState(uint taskID)
    {
        return _activeTaskList.GetBountyFinishState(taskID);
    }


    /// <summary>
    /// Writes "finished/total" for the daily task groups into result. In each group, ids are
    /// scanned in order. Every scanned id with a success bit adds to finished, and the first
    /// accepted task ends the scan. That task counts as finished if its award is ready and
    /// unfinished otherwise, only when type is ALL or matches its task_type. If any required data
    /// is missing, result is left unchanged.
    /// </summary>
    public void GetDailyTaskCompleteResult(ref string result, UETaskUIMan.TASK_DATELY_TYPE type = UETaskUIMan.TASK_DATELY_TYPE.ALL)
    {
        Dictionary<int, UIDataBase> dataDic = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.DailyTask);
        List<UIDataDailyTaskConf> taskGroupData = UIDataUtil.GetLstDailyTaskConf();

        int finishNum = 0;
        int unfinishNum = 0;

        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();

        if (hostTaskMan == null || taskMan == null || dataDic == null || taskGroupData == null)
        {
            return;
        }
        for (int i = 0; i < taskGroupData.Count; i++)
        {
            // For example, with group "10,11,12", where 10 has its success bit and 11 is accepted
            // but not ready, finished is 1 and unfinished is 1, giving "1/2"; 12 is never looked
            // at. Success bits are counted before the type filter, so they count for every type.
            string[] strArr = taskGroupData[i].idList.Split(',');

            if(strArr  == null)
            {
               continue;
            }

            UIDataDailyTask taskData = null;
            for (int j = 0; j < strArr.Length; j++)
            {
                int id = 0;
                if (!int.TryParse(strArr[j], out id))
                {
                    continue;
                }

                UIDataBase valueBase = null;
                if (!dataDic.TryGetValue(id, out valueBase))
                {
                    continue;
                }

                UIDataDailyTask data = valueBase as UIDataDailyTask;

                if (data == null)
                {
                    continue;
                }
                if (hostTaskMan.GetTaskCompleteState((uint)data.taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
                {
                    finishNum++;
                }
                UETaskDef.ActiveTask activeTask = hostTaskMan.GetActiveTaskByID((uint)data.taskID);

                if (activeTask != null)
                {
                    taskData = data;
                    break;
                }
            }

            if (taskData != null)
            {
                if (CanGetTaskAward((uint)taskData.taskID))
                {
                    if (type == UETaskUIMan.TASK_DATELY_TYPE.ALL)
                    {
                        finishNum++;
                    }
                    else if (taskData.task_type == (int)type)
                    {
                        finishNum++;
                    }
                }
                else
                {
                    if (type == UETaskUIMan.TASK_DATELY_TYPE.ALL)
                    {
                        unfinishNum++;
                    }
                    else if (taskData.task_type == (int)type)
                    {
                        unfinishNum++;
                    }
                }
            }
        }

        // The total is finished plus unfinished. A group with no accepted task contributes only
        // its success bits.
        result = finishNum.ToString() + "/" + (finishNum + unfinishNum).ToString();
    }

    /// <summary>
    /// Decides whether the host may accept a task. It checks in order: the manual-trigger flag,
    /// already accepted, group cooldown, redo rules, then each deliver condition. Each stage runs
    /// only while canReceive is still true, so errorCode names the first stage that failed. With
    /// autoNotify that error is shown. A missing task manager, template or host player returns
    /// false without an error.
    /// </summary>
    public bool CheckCanReceiveTaskMannually(uint taskID, bool autoNotify = false, bool clientTrig = true)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return false;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return false;
        }
        // With clientTrig true, the default, only templates flagged clientTrigManually can pass.
        // GetTaskState calls this with defaults, so other templates never read as acceptable
        // there.
        if (clientTrig && task.clientTrigManually == false)
        {
            return false;
        }

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return false;
        }

        bool canReceive = true;
        UETaskDef.TaskErrorCode errorCode = UETaskDef.TaskErrorCode.TASK_ERR_NONE;

        //taskconfig.xml中taskid结点
        if (canReceive)
        {
            // An id already in the active list cannot be accepted twice.
            UETaskDef.ActiveTask sameTask = GetActiveTaskByID(taskID);

            if (sameTask != null)
            {
                canReceive = false;
                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_SAME_TASK;
            }
        }

        if (canReceive)
        {
            // Cooldown: with a group entry present, acceptance waits until server time reaches
            // timeStampComplete plus the template's timeInterval. Completed at 1000 with an
            // interval of 3600, the task is blocked until 4600. A missing game object also fails
            // with the same wrong-time error.
            UETaskDef.TaskFinishCounterEntry entry = _finishCntMap.Search((uint)taskMan.GetGroupOrderIDByTaskID(task.taskId));
            if (entry != null)
            {
                UEGame game = UEGlobal.GetGame();
                if (game == null)
                {
                    canReceive = false;
                }
                else if ((uint)game.GetServGMTTime() < entry.timeStampComplete + task.timeInterval)
                {
                    canReceive = false;
                }
            }

            if (!canReceive)
            {
                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_WRONG_TIME;
            }
        }

        if (canReceive)
        {
            // A redoable template with a counter and a positive maximum is blocked once the group
            // count reaches that maximum. A redoable template without a counter is never blocked
            // here. A non-redoable template is blocked once IsTaskComplete reports it done.
            if (task.canRedo)
            {
                if (task.recFinishCount == true && task.maxFinishCount > 0)
                {
                    if (IsTaskComplete(task.taskId, (int)task.maxFinishCount))
                    {
                        canReceive = false;
                        errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CANT_REDO;
                    }
                }
            }
            else
            {
                if (IsTaskComplete(task.taskId))
                {
                    canReceive = false;
                    errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CANT_REDO;
                }
            }
        }

        //taskconfig.xml中deliverconds结点 
        if (canReceive)
        {
            // Conditions are evaluated in list order and the first failing one stops the loop.
            for (int i = 0; i < task.taskDeliverConds.Count; i++)
            {
                if (!canReceive)
                {
                    break;
                }
                UETaskDef.UETask.TaskCond taskCond = (UETaskDef.UETask.TaskCond)task.taskDeliverConds[i];
                UETaskDef.ETaskCondition condName = taskCond.deliverCondType;
                switch (condName)
                {
                    // Level must be at least the minimum. A maximum of 0 or less means no upper
                    // bound: with min 20 and max 0, level 35 passes.
                    case UETaskDef.ETaskCondition.enumTCLevel:
                        if (taskCond.lvParam == null ||
                            hostPlayer.Level < (long)taskCond.lvParam.premLvMin ||
                            (taskCond.lvParam.premLvMax > 0 && hostPlayer.Level > (long)taskCond.lvParam.premLvMax))
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_LEVEL;
                        }
                        break;
                    // Fight power must lie within both bounds inclusive. The maximum is always
                    // applied.
                    case UETaskDef.ETaskCondition.enumTCFight:
                        if (taskCond.fightParam == null ||
                            hostPlayer.FightPower < (long)taskCond.fightParam.premFightMin ||
                            hostPlayer.FightPower > (long)taskCond.fightParam.premFightMax)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_FIGHT;
                        }
                        break;
                    // For title, battle score, reputation, PK value, global key-value and card
                    // conditions, only the presence of the parameter block is checked. The values
                    // inside are not compared here.
                    case UETaskDef.ETaskCondition.enumTCTilte:
                        if (taskCond.titleParam == null)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_TITLE;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCVital:
                        // Current vital from the host treasure must reach the required amount. A
                        // missing treasure fails the condition.
                        if (taskCond.vitalParam == null || UEGlobal.GetHostTreasure() == null || UEGlobal.GetHostTreasure().CurVital < (long)taskCond.vitalParam.premVital)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_VITAL;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCBattleScore:
                        if (taskCond.battleScoreParam == null)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_BATTLE_SCORE;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCRepu:
                        if (taskCond.repuParam == null)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_REPU;
                        }
                        break;
                    // Prerequisite tasks. Each entry counts as met by its state rule: 0 uses
                    // IsTaskComplete, 1 requires GetTaskCompleteState to equal 0, and 2 requires
                    // the task to be accepted. When premTaskCond is true every entry must be met,
                    // otherwise at least one. With 3 entries and 2 met, the all-rule fails and the
                    // any-rule passes. A count of 0 passes.
                    case UETaskDef.ETaskCondition.enumTCTask:
                        if (taskCond.taskParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.taskParam.premTaskNum > 0)
                            {
                                int nNum = 0;
                                for (int j = 0; j < taskCond.taskParam.premTaskNum; j++)
                                {
                                    UETaskDef.UETask.TaskProcessInfo processData = (UETaskDef.UETask.TaskProcessInfo)taskCond.taskParam.premTasks[j];
                                    switch ((int)processData.state)
                                    {
                                        case 0:     //已经接受过此任务
                                            {
                                                if (IsTaskComplete(processData.taskId))
                                                {
                                                    nNum++;
                                                }
                                                break;
                                            }
                                        case 1:     //已经完成过此任务
                                            {
                                                if (GetTaskCompleteState(processData.taskId) == 0)
                                                {
                                                    nNum++;
                                                }
                                                break;
                                            }
                                        case 2:     //已经接受任务但还未完成
                                            {
                                                UETaskDef.ActiveTask activeTaskTemp = GetActiveTaskByID(processData.taskId);
                                                if (activeTaskTemp != null)
                                                {
                                                    nNum++;
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }

                                if ((taskCond.taskParam.premTaskCond && nNum != taskCond.taskParam.premTaskNum) || (!taskCond.taskParam.premTaskCond && nNum <= 0))
                                {
                                    canReceive = false;
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_PREV_TASK;
                        }
                        break;
                    // Each entry needs IsTaskComplete with its count. A count of 1 or less falls
                    // back to the template maximum for counter-based tasks. The all/any rule is
                    // the same as for prerequisite tasks.
                    case UETaskDef.ETaskCondition.enumTCFinishTaskCount:
                        if (taskCond.finishTaskParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.finishTaskParam.premFinishTaskNum > 0)
                            {
                                int nNum = 0;
                                for (int j = 0; j < taskCond.finishTaskParam.premFinishTaskNum; j++)
                                {
                                    UETaskDef.UETask.FinishTaskCountInfo processData = (UETaskDef.UETask.FinishTaskCountInfo)taskCond.finishTaskParam.premFinishTasks[j];
                                    if (IsTaskComplete(processData.taskId, (int)processData.count))
                                    {
                                        nNum++;
                                    }
                                }

                                if ((taskCond.finishTaskParam.premFinishTaskCond && nNum != taskCond.finishTaskParam.premFinishTaskNum) || (!taskCond.finishTaskParam.premFinishTaskCond && nNum <= 0))
                                {
                                    canReceive = false;
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_FINISH_COUNT;
                        }
                        break;
                    // Passes if any listed profession equals the host's profession; the loop stops
                    // at the first match. With no listed professions the condition passes.
                    case UETaskDef.ETaskCondition.enumTCCls:
                        if (taskCond.clsParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.clsParam.premProfNum > 0)
                            {
                                for (int j = 0; j < taskCond.clsParam.premProfNum; j++)
                                {
                                    if ((int)taskCond.clsParam.premProf[j] == hostPlayer.Profession)
                                    {
                                        canReceive = true;
                                        break;
                                    }
                                    else
                                    {
                                        canReceive = false;
                                    }
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_PROF;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCPKValue:
                        if (taskCond.pkValueParam == null)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_PK_VALUE;
                        }
                        break;
                    // Each required skill must exist with a base level at least the stated level.
                    // premSkillCond selects all or any, as for prerequisite tasks.
                    case UETaskDef.ETaskCondition.enumTCSkill:
                        if (taskCond.skillParam == null || UEGlobal.GetHostUserSkill() == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.skillParam.premSkillNum > 0)
                            {
                                UEHostUserSkill hostUserSkill = UEGlobal.GetHostUserSkill();
                                if (hostUserSkill != null)
                                {
                                    int nNum = 0;
                                    for (int j = 0; j < taskCond.skillParam.premSkillNum; j++)
                                    {
                                        UESkill skill = hostUserSkill.GetSkill((int)taskCond.skillParam.premSkills[j].skillId);
                                        if (skill != null && skill.GetBaseLevel() >= (int)taskCond.skillParam.premSkills[j].skillLv)
                                        {
                                            nNum++;
                                        }
                                    }

                                    if ((taskCond.skillParam.premSkillCond && nNum != taskCond.skillParam.premSkillNum) || (!taskCond.skillParam.premSkillCond && nNum <= 0))
                                    {
                                        canReceive = false;
                                    }
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_SKILL;
                        }
                        break;
                    // An entry with premExistMeet needs the buff present with a level at least
                    // minBuffStack. Any other entry needs the buff absent. The all/any rule
                    // follows premBuffCond.
                    case UETaskDef.ETaskCondition.enumTCBuff:
                        if (taskCond.buffParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.buffParam.premBuffNum > 0)
                            {
                                int nNum = 0;
                                for (int j = 0; j < taskCond.buffParam.premBuffNum; j++)
                                {
                                    UETaskDef.UETask.PremBuffInfo premBuffInfo = (UETaskDef.UETask.PremBuffInfo)taskCond.buffParam.premBuffs[j];
                                    BuffInfo buff = hostPlayer.GetBuffInfo(premBuffInfo.buffId);
                                    if (premBuffInfo.premExistMeet)
                                    {
                                        if (buff != null && buff.level >= (int)premBuffInfo.minBuffStack)
                                        {
                                            nNum++;
                                        }
                                    }
                                    else//必须不存在
                                    {
                                        if (buff == null)
                                        {
                                            nNum++;
                                        }
                                    }
                                }

                                if ((taskCond.buffParam.premBuffCond && nNum != taskCond.buffParam.premBuffNum) || (!taskCond.buffParam.premBuffCond && nNum <= 0))
                                {
                                    canReceive = false;
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_BUFF;
                        }
                        break;
                    // The host's achievement points, cast to uint, must be at least the required
                    // amount.
                    case UETaskDef.ETaskCondition.enumTCAchievementPoint:
                        if (taskCond.achievementParam == null || taskCond.achievementParam.achievementPoint > (uint)hostPlayer.Achievement)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_ACHIEVEMENT_POINT;
                        }
                        break;
                    // Counts each item through GetItemNum with true as the second argument and
                    // compares it with the required number. The all/any rule follows premItemCond.
                    // If the pack set is missing, the condition is left passing.
                    case UETaskDef.ETaskCondition.enumTCItem:
                        if (taskCond.itemParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.itemParam.premItemNum > 0)
                            {
                                UEHostPackSet packSet = UEGlobal.GetHostPackSet();
                                if (packSet != null)
                                {
                                    int nNum = 0;
                                    for (int j = 0; j < (int)taskCond.itemParam.premItemNum; j++)
                                    {
                                        UETaskDef.UETask.PremItemInfo premItmInfo = (UETaskDef.UETask.PremItemInfo)taskCond.itemParam.premItems[j];
                                        int bagCount = packSet.GetItemNum((uint)premItmInfo.itemTemplID, true);
                                        if (bagCount >= (int)premItmInfo.itemNum)
                                        {
                                            nNum++;
                                        }
                                    }

                                    if ((taskCond.itemParam.premItemCond && nNum != taskCond.itemParam.premItemNum) || (!taskCond.itemParam.premItemCond && nNum <= 0))
                                    {
                                        canReceive = false;
                                    }
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_ITEM;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCOpenTime:
                        if (taskCond.openTimeParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            int activeIndex = -1;
                            // The result of IsInOpenTime decides the condition. The active time
                            // index it reports back is not used here.
                            canReceive = taskCond.openTimeParam.IsInOpenTime(ref activeIndex);
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_WRONG_TIME;
                        }
                        break;
                    // Passes as soon as the current world reports the host inside any listed
                    // region. No listed regions means the condition passes.
                    case UETaskDef.ETaskCondition.enumTCOpenRegion:
                        if (taskCond.worldParam == null || UEGlobal.GetCurWorld() == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            if (taskCond.worldParam.regionNum > 0)
                            {
                                UEWorld currentWorld = UEGlobal.GetCurWorld();
                                if (currentWorld != null)
                                {
                                    for (int j = 0; j < taskCond.worldParam.regionNum; j++)
                                    {
                                        if (currentWorld.IsInRegion((uint)taskCond.worldParam.regionIDS[j]) == true)
                                        {
                                            canReceive = true;
                                        }
                                        else
                                        {
                                            canReceive = false;
                                        }
                                        if (canReceive)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_REGION;
                        }
                        break;
                    // The host must be in the zone's map instance and within its radius on the
                    // horizontal plane. Squared distances are compared, so radius 10 allows a
                    // squared distance of up to 100.
                    case UETaskDef.ETaskCondition.enumTCOpenZone:
                        {
                            if (taskCond.zoneParam == null || UEGlobal.GetCurWorld() == null)
                            {
                                canReceive = false;
                            }
                            else
                            {
                                UEWorld currentWorld = UEGlobal.GetCurWorld();
                                if (currentWorld != null)
                                {
                                    if (currentWorld.InstanceID == taskCond.zoneParam.zone.mapID)
                                    {
                                        if (BelraVex.UEMathUtil.SqrMagnitudeH(hostPlayer.GetPos() - taskCond.zoneParam.zone.pos.pos) > taskCond.zoneParam.zone.radius * taskCond.zoneParam.zone.radius)
                                        {
                                            canReceive = false;
                                        }
                                    }
                                    else
                                    {
                                        canReceive = false;
                                    }
                                }
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_ZONE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCKeyValue:
                        if (taskCond.sceneParam == null)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_GLOBAL_KEYVAL;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCard:
                        if (taskCond.cardParam == null)
                        {
                            canReceive = false;
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CARD;
                        }
                        break;
                    // When membership is required, the host must have a league id other than 0 and
                    // a caste at least the required one. If checkLeagueOwnMap is set, the league
                    // must also own a map. When membership is not required, any league id other
                    // than 0 fails.
                    case UETaskDef.ETaskCondition.enumTCLeagueMember:
                        if (taskCond.leagueMemberParam == null)
                        {
                            canReceive = false;

                        }
                        else
                        {
                            if (taskCond.leagueMemberParam.isLeagueMember)
                            {
                                if (hostPlayer.GetLeagueID() == 0 || hostPlayer.LeagueCaste < (LEAGUE_CASTES)taskCond.leagueMemberParam.leagueCaste)
                                {
                                    canReceive = false;
                                }
                                if (canReceive && taskCond.leagueMemberParam.checkLeagueOwnMap && !UEGlobal.DoLeagueOwnMap(hostPlayer.GetLeagueID()))
                                {
                                    canReceive = false;
                                }
                            }
                            else
                            {
                                if (hostPlayer.GetLeagueID() != 0)
                                {
                                    canReceive = false;
                                }
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_LEAGUE_MEMBER;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCMoney:
                        if (taskCond.moneyParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            UEHostUser hostUser = UEGlobal.GetHostUser();
                            if (hostUser != null && hostUser.HostTreasure != null)
                            {
                                // Money is checked with CheckMoney and false as its flag. A
                                // missing host user or treasure leaves the condition passing.
                                canReceive = hostUser.HostTreasure.CheckMoney(taskCond.moneyParam.money, false);
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_MONEY;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCash:
                        if (taskCond.cashParam == null)
                        {
                            canReceive = false;
                        }
                        else
                        {
                            UEHostUser hostUser = UEGlobal.GetHostUser();
                            if (hostUser != null && hostUser.HostTreasure != null)
                            {
                                long errorCash = 0;
                                // Cash is checked with CheckCash and flags true, false. The
                                // shortfall it reports in errorCash is not used.
                                canReceive = hostUser.HostTreasure.CheckCash(taskCond.cashParam.cash, ref errorCash, true, false);
                            }
                        }

                        if (!canReceive)
                        {
                            errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CASH;
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCGender:
                        {
                            if (taskCond.genderParam == null)
                            {
                                canReceive = false;
                            }
                            else
                            {
                                canReceive = (hostPlayer.Gender == taskCond.genderParam.gender);
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_GENDER;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCBindState:
                        {
                            if (taskCond.bindParam == null)
                            {
                                canReceive = false;
                            }
                            else
                            {
                                // Bind state 0 accepts either hug mode, 1 only BIND_HUG, and 2
                                // only BIND_HUGGED. Any other value leaves canReceive as it was,
                                // which is true at this point.
                                switch (taskCond.bindParam.bindState)
                                {
                                    case 0://夫妻状态
                                        {
                                            if (hostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG || hostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
                                            {
                                                canReceive = true;
                                            }
                                            else
                                            {
                                                canReceive = false;
                                            }
                                        }
                                        break;
                                    case 1:
                                        {
                                            if (hostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
                                            {
                                                canReceive = true;
                                            }
                                            else
                                            {
                                                canReceive = false;
                                            }
                                        }
                                        break;
                                    case 2:
                                        {
                                            if (hostPlayer.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
                                            {
                                                canReceive = true;
                                            }
                                            else
                                            {
                                                canReceive = false;
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_BIND_STATE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCVIPLevel:
                        {
                            UEHostUser hostUser = UEGlobal.GetHostUser();
                            if (taskCond.vipParam == null || hostUser == null || hostUser.VipInfo == null)
                            {
                                canReceive = false;
                            }
                            else
                            {
                                // VIP level must be at least the required level. A missing host
                                // user or VIP info fails.
                                canReceive = (hostUser.VipInfo.VipLevel >= taskCond.vipParam.vipLevel);
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_GENDER;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCMarry:
                        {
                            if (taskCond.marryParam != null)
                            {
                                // The marriage state must equal the required status exactly.
                                if ((int)hostPlayer.MarriageState == taskCond.marryParam.marryStatus)
                                {
                                    canReceive = true;
                                }
                                else
                                {
                                    canReceive = false;
                                }
                            }
                            else
                            {
                                canReceive = false;
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_MARRY_STATUS;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCIntimacy:
                        {
                            UEHostMarry pMarry = UEGlobal.GetHostMerry();
                            if (taskCond.intimacyParam != null && pMarry != null)
                            {
                                int repu = pMarry.GetCurMarryRepu();
                                // A bound is active only when it is greater than 0. With min 100
                                // and max 0, an intimacy of 150 passes. With both bounds 0 or
                                // less, any intimacy passes. A missing marriage manager fails.
                                if (taskCond.intimacyParam.intimacyMin > 0 && taskCond.intimacyParam.intimacyMax > 0)
                                {
                                    canReceive = (repu >= taskCond.intimacyParam.intimacyMin && repu <= taskCond.intimacyParam.intimacyMax);
                                }
                                else if (taskCond.intimacyParam.intimacyMin > 0 && taskCond.intimacyParam.intimacyMax <= 0)
                                {
                                    canReceive = (repu >= taskCond.intimacyParam.intimacyMin);
                                }
                                else if (taskCond.intimacyParam.intimacyMin <= 0 && taskCond.intimacyParam.intimacyMax > 0)
                                {
                                    canReceive = (repu <= taskCond.intimacyParam.intimacyMax);
                                }
                                else
                                {
                                    canReceive = true;
                                }
                            }
                            else
                            {
                                canReceive = false;
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_INTIMACY;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCFaction:
                        {
                            UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
                            if (taskCond.factionParam != null && campBattleMan != null)
                            {
                                // The host camp reported by the camp battle manager must equal the
                                // required faction. A missing manager fails.
                                if (taskCond.factionParam.faction == (int)UECampBattleMan.GetHostPlayerCamp())
                                {
                                    canReceive = true;
                                }
                                else
                                {
                                    canReceive = false;
                                }
                            }
                            else
                            {
                                canReceive = false;
                            }

                            if (!canReceive)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_FACTION;
                            }
                        }
                        break;
                    // Lua conditions are not evaluated here and always pass.
                    case UETaskDef.ETaskCondition.enumTCLua:
                        {
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCreateDays:
                        {
                            if(taskCond.createTimeParam != null)
                            {
                                DateTime CreateDateTime = default(DateTime);
                                if (taskCond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumOpenServer)
                                {
                                    CreateDateTime = UEWelfareUtil.GetServerOpenDateTime();
                                }
                                else if (taskCond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumCreateRole)
                                {
                                    CreateDateTime = UEWelfareUtil.GetRoleCreateDateTime();
                                }
                                else if (taskCond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumMergeServer)
                                {
                                    CreateDateTime = UEWelfareUtil.GetServerMerageDateTime();
                                }
                                else if (taskCond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumReturn)
                                {
                                    CreateDateTime = UEGlobal.GetHostReturnTime();
                                }
                                DateTime now = UETimeUtil.GetServDateTime();

                                // Counts days from the chosen reference date (server open, role
                                // creation, server merge or return) to server now. The task is
                                // open for day values from CreateDay - 1 up to but excluding
                                // EndDay - 1. With CreateDay 1 and EndDay 8, days 0 to 6 pass,
                                // which is the first seven days.
                                int day = UETimeUtil.GetIntervalDay(CreateDateTime, now, true);
                                if (day >= taskCond.createTimeParam.CreateDay - 1 && day < taskCond.createTimeParam.EndDay - 1)
                                {

                                }
                                else
                                {
                                    canReceive = false;
                                }
                            }
                            else
                            {
                                canReceive = false;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCOnlyCash:
                        {
                            if (taskCond.cashNumParam != null)
                            {
                                int cash = taskCond.cashNumParam.currentCash;
                                UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                                if (treasure != null)
                                {
                                    long errorCash = 0;
                                    // Only this cash check forwards autoNotify, so CheckCash
                                    // itself may notify the shortfall. A missing treasure fails,
                                    // and a missing parameter block leaves the condition passing.
                                    if (treasure.CheckCash(cash, ref errorCash, false, autoNotify))
                                    {
                                        //can receive
                                    }
                                    else
                                    {
                                        canReceive = false;
                                    }
                                }
                                else
                                {
                                    canReceive = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        // Only the first failing stage's code is shown, and only when autoNotify is set.
        if (!canReceive)
        {
            if (autoNotify)
            {
                NotifyTaskError(errorCode);
            }
        }

        return canReceive;
    }

    /// <summary>
    /// The enum member's name is used as the string key, so every TaskErrorCode member needs a
    /// matching localized string.
    /// </summary>
    public void NotifyTaskError(UETaskDef.TaskErrorCode errorCode)
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("" + errorCode.ToString()), DlgTipMan.MessageType.ERROR, false);
    }

    public int GetTaskCountWithSameType(UETaskDef.TaskType type)
    {
        if (_activeTaskList != null)
        {
            return _activeTaskList.GetTaskCountWithSameType(type);
        }
        return 0;
    }

    /// <summary>
    /// Flattens every daily group's id list into one list of daily task data. Ids that do not parse
    /// or have no data entry are skipped, and duplicates stay. Missing required data returns null,
    /// not an empty list.
    /// </summary>
    public List<UIDataDailyTask> GetDailyTaskData()
    {
        Dictionary<int, UIDataBase> dailyTask = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.DailyTask);
        List<UIDataDailyTaskConf> confList = UIDataUtil.GetLstDailyTaskConf();

        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();

        if (hostTaskMan == null || taskMan == null || dailyTask == null || confList == null)
        {
            return null;
        }

        List<UIDataDailyTask> result = new List<UIDataDailyTask>();
        for (int i = 0; i < confList.Count; i++)
        {
            string[] strArr = confList[i].idList.Split(',');

            if (strArr == null)
            {
                continue;
            }

            for (int j = 0; j < strArr.Length; j++)
            {
                int id = 0;
                if (!int.TryParse(strArr[j], out id))
                {
                    continue;
                }

                UIDataBase valueBase = null;
                if (!dailyTask.TryGetValue(id, out valueBase))
                {
                    continue;
                }

                UIDataDailyTask data = valueBase as UIDataDailyTask;

                if (data == null)
                {
                    continue;
                }
                result.Add(data);
            }
        }
        return result;
    }

    public List<uint> GetAwardAchievementList()
    {
        if (_activeTaskList == null)
        {
            return null;
        }
        return _activeTaskList.GetAwardAchievementList();
    }

    /// <summary>
    /// Maps a task to one TaskState. For a task that is not accepted, the receive check decides
    /// between acceptable and unacceptable, and IsTaskComplete splits unacceptable into completed
    /// or not. For an accepted task, TS_FINISHED means a prize is available. Otherwise hidden
    /// templates cannot be traced, the traced id reads as tracing, and any other accepted task can
    /// be traced. The receive check can run up to three times per call.
    /// </summary>
    public TaskState GetTaskState(uint mTaskID)
    {
        UETaskMan pTaskMan = UEGlobal.GetTaskMan();
        if (pTaskMan == null)
        {
            return TaskState.Invalid;
        }

        UETaskDef.UETask curTaskTemp = pTaskMan.GetTaskTempByID(mTaskID);
        if (curTaskTemp == null)
        {
            // Invalid task id
            return TaskState.Invalid;
        }
        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(mTaskID);
        // pure active, done
        if (activeTask == null && (!this.CheckCanReceiveTaskMannually(mTaskID) && IsTaskComplete(mTaskID)))
        {
            // The two unacceptable branches run the same CheckCanReceiveTaskMannually call with
            // default arguments, so they differ only in IsTaskComplete.
            return TaskState.NotOnSelf_Unacceptable_Completed;
        }
        // not pure
        if (activeTask == null && (!this.CheckCanReceiveTaskMannually(mTaskID) && !IsTaskComplete(mTaskID)))
        {
            return TaskState.NotOnSelf_Unacceptable_NotCompleted;
        }

        if (activeTask == null && (this.CheckCanReceiveTaskMannually(mTaskID) == true))
        {
            return TaskState.NotSelf_Acceptable;
        }

        // This state uses TS_FINISHED, while CanGetTaskAward tests TS_SUCCESS.
        if (activeTask != null && (activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED) == true))
        {
            return TaskState.OnSelf_CanGetPrize;
        }

        if (activeTask != null && (activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED) == false) && activeTask.taskTemp.canBeShown == false)
        {
            return TaskState.OnSelf_CannotGetPrize_NoTracing;
        }

        if (activeTask != null && (activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED) == false) && mTaskID == this.GetTraceTaskID())
        {
            return TaskState.OnSelf_CannotGetPrize_Tracing;
        }

        if (activeTask != null && (activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED) == false) && mTaskID != this.GetTraceTaskID())
        {
            return TaskState.OnSelf_CannotGetPrize_CanTracing;
        }

        return TaskState.Invalid;
    }

    /// <summary>
    /// Acts on a task from its state. An acceptable task is re-checked with error notification and,
    /// if it passes, the server is sent a task notify command with the value 4. A task that can be
    /// traced becomes the traced task, gets help started, and all panels close. The result is false
    /// only when no host task instance exists or the re-check fails; every other state returns
    /// true.
    /// </summary>
    public static bool TrackTask(uint taskID)
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
            return false;
        TaskState state = hostTask.GetTaskState(taskID);
        if (state == TaskState.NotSelf_Acceptable)//No need to refresh
        {
            if (hostTask == null)
                return false;
            if (!hostTask.CheckCanReceiveTaskMannually(taskID, true))
                return false;
            UEC2SCmd.UEGSC2STaskNotify(4, taskID);
        }
        else if (state == TaskState.OnSelf_CannotGetPrize_CanTracing)
        {
            // SetTraceBountyTask is used for any traceable type here, so its fake-bounty and
            // canBeShown checks also apply.
            hostTask.SetTraceBountyTask(taskID);
            
            UETaskUtil.HandleTaskHelpOperation(taskID, false);
            DlgPanel.CloseAll();
        }
        return true;
    }

    /// <summary>
    /// Looks up a task's weekly wipe-out config. The map is built once on the first call, with a
    /// later duplicate task_id overwriting an earlier one. If the config is missing at that moment,
    /// the map stays empty and is not rebuilt on later calls. Returns false when the id is absent.
    /// </summary>
    public bool GetWeekTaskWipeOutInfo(uint taskId, ref WIPEOUT_WEEK_TASK_CONFIG.TASK_INFO taskInfo)
    {
        if (mWipeOutWeekTaksDic == null)
        {
            mWipeOutWeekTaksDic = new Dictionary<uint, WIPEOUT_WEEK_TASK_CONFIG.TASK_INFO>();

            var cfg = UEDataUtil.GetWipeoutWeekTaskConfig();
            if (cfg != null)
            {
                for (int i = 0; i < cfg.taskInfos.Length; i++)
                {
                    var key = cfg.taskInfos[i].task_id;
                    mWipeOutWeekTaksDic[key] = cfg.taskInfos[i];
                }
            }
        }

        if (mWipeOutWeekTaksDic == null || !mWipeOutWeekTaksDic.ContainsKey(taskId))
            return false;

        taskInfo = mWipeOutWeekTaksDic[taskId];
        return true;
    }

    public void Tick(uint delTime)
    {
        // IncCounter accumulates delTime and reports when the 500 period is reached. Reset(false)
        // then starts the next period, so the sign is updated at most about once per period.
        if (mCounter != null && mCounter.IncCounter(delTime))
        {
            mCounter.Reset(false);
            DlgMainTask mainTask = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
            if (mainTask != null && mainTask._taskListUI != null)
            {
                // Only cell 0 is sampled, so the sign follows whatever task the main dialog
                // currently shows first.
                DlgMainTaskCell topCell = mainTask._taskListUI.GetCell(0) as DlgMainTaskCell;
                if(topCell != null)
                {
                    mShowMainTaskId = topCell._taskID;
                }
                else
                {
                    mShowMainTaskId = 0;
                }
            }
            else
            {
                mShowMainTaskId = 0;
            }
            UpdateTaskSign();
        }
    }

    /// <summary>
    /// Shows the sign at the position CanShowTaskSign returns, or hides it. The object is created
    /// only the first time it is needed and then reused, and a missing prefab or failed creation
    /// just skips this update.
    /// </summary>
    private void UpdateTaskSign()
    {
        int instanceId = 0;
        Vector3 pos = new Vector3();
        if (CanShowTaskSign(ref instanceId, ref pos))
        {
            if (mTaskSign == null)
            {
                GameObject go = UEUITools.GetPrefab("Interface&Dialog&3DText&UETaskSign");
                if (go == null)
                {
                    return;
                }
                mTaskSign = UEMonoTools.CreateChild(null, go);
                if (mTaskSign == null)
                {
                    return;
                }
                // Kept across scene loads, so it survives map changes and is destroyed only by
                // Release.
                GameObject.DontDestroyOnLoad(mTaskSign);
            }
            if(mTaskSign != null)
            {
                mTaskSign.transform.position = pos;
                mTaskSign.SetActive(true);
            }
        }
        else
        {
            if(mTaskSign != null)
            {
                mTaskSign.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Gives the sign's target only for the sampled key task while it is accepted and not yet ready
    /// for its award. The template's navigation point is used first, and the first sub-target's
    /// valid navigation point replaces it. The result is true only when that point's map id is
    /// positive and equals the current world's instance id. A task that is not accepted leaves the
    /// id at 0 and returns false.
    /// </summary>
    private bool CanShowTaskSign(ref int instanceId, ref Vector3 pos)
    {
        instanceId = 0;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if(taskMan == null)
        {
            return false;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(mShowMainTaskId);
        if(task == null)
        {
            return false;
        }
        if(task.IsKeyTask() == false)
        {
            return false;
        }
        if (CanGetTaskAward(mShowMainTaskId))
        {
            return false;
        }
        UETaskDef.ActiveTask activeTask = GetActiveTaskByID(mShowMainTaskId);
        if(activeTask != null)
        {
            // A point is used only if path finding is not skipped and its map is valid. If neither
            // check passes, the id stays 0 and the sign is hidden.
            if(task.navParam.isSkipPathFind == false && task.navParam.isValidMap == true)
            {
                instanceId = (int)task.navParam.mapID;
                pos = task.navParam.pos.pos;
            }
            if (activeTask.subTargetIDList.Count > 0)
            {
                uint tempSubTargetId = activeTask.subTargetIDList[0];
                UETaskDef.UETask.TaskTarget target = taskMan.GetTaskTargetTemp(mShowMainTaskId, (int)tempSubTargetId);
                if(target != null && target.navPos.isSkipPathFind == false && target.navPos.isValidMap == true)
                {
                    instanceId = (int)target.navPos.mapID;
                    pos = target.navPos.pos.pos;
                }
            }
        }
        if(instanceId > 0 && UEGlobal.GetCurWorld() != null && instanceId == UEGlobal.GetCurWorld().InstanceID)
        {
            return true;
        }
       
        return false;
    }

    /// <summary>
    /// Destroys the persistent sign and clears the field, so a later UpdateTaskSign would create a
    /// fresh one.
    /// </summary>
    public void Release()
    {
        if(mTaskSign != null)
        {
            GameObject.Destroy(mTaskSign);
            mTaskSign = null;
        }
    }
}
