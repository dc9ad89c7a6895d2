/*
 * Keeps the main HUD task tracker: a three-cell scroll view showing the traced branch or main
 * task, the region task and one other task, each at a fixed row. Callers queue task receive or
 * finish animations through PlayTaskAni. While the host task manager allows UI refresh, Tick
 * handles the head of that queue on the cell matching the task's category. It waits for all
 * animations to end before a full refresh, then updates each cell, leaving the main and region
 * cells alone while their task is queued or animating. CreateTaskCallBack fills cells for the
 * scroll view, and SelectTaskCallBack handles clicks.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgMainTask : DlgChild
{
    /// <summary>
    /// Queued request naming which task template and which animation to play on the cell that shows
    /// it.
    /// </summary>
    public class TaskAniParam
    {
        public uint taskTID;
        public TaskAniType aniType;
    }

    public enum TaskAniType
    {
        TASK_RECEIVE = 1,
        TASK_FINISHED = 2,
    }

    /// <summary>
    /// Cell indexes in _taskListUI, which also fix row order; TASKCOUNT is the number of cells
    /// created.
    /// </summary>
    public class TaskCellDef
    {
        public const int INVALID = -1;
        public const int MAIN_BRANCH = 0;
        public const int REGION = 1;
        public const int OTHER = 2;
        public const int TASKCOUNT = 3;
    }
    //Main Task List
    public DlgScrollView _taskListUI;

    /// <summary>
    /// Set by PlayTaskAni; Tick clears it only after the queue is empty and no cell is animating.
    /// </summary>
    private bool _isNeedRefreshData;
    /// <summary>
    /// FIFO of pending animations; only the head is handled, once per Tick.
    /// </summary>
    private List<TaskAniParam> _taskAniList = new List<TaskAniParam>();

    /// <summary>
    /// Queues instead of playing, so Tick can wait for the target cell to be free; the flag makes a
    /// full refresh follow once the queue drains.
    /// </summary>
    public void PlayTaskAni(TaskAniParam taskAniParam)
    {
        _taskAniList.Add(taskAniParam);
        _isNeedRefreshData = true;
    }

    public override void OnInit()
    {
        base.OnInit();

        // Layout options are set before Init builds the TASKCOUNT cells with the fill and click
        // callbacks.
        _taskListUI._uiGridBase.sorting = DlgGridBase.Sorting.Vertical;
        _taskListUI._uiGridBase.hideInactive = true;
        _taskListUI.Init((int)TaskCellDef.TASKCOUNT, CreateTaskCallBack, SelectTaskCallBack);

        RefreshTaskData();
    }

    public void OnWorldChanged()
    {
        RefreshTaskData();
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshTaskData();
    }

    protected override void Tick()
    {
        base.Tick();

        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        // 任务刷新队列检测
        if (hostTaskMan != null && hostTaskMan.canRefreshTaskUI)
        {
            // Queued animations take priority over the full refresh, but the per-cell updates
            // below still run in the same Tick.
            if (_taskAniList.Count > 0)
            {
                bool bRemoveParam = false;
                
                TaskAniParam taskAniParam = _taskAniList[0];
                UETaskDef.UETask taskTemp = UEGlobal.GetTaskMan().GetTaskTempByID(taskAniParam.taskTID);
                if (taskTemp != null)
                {
                    int cellIndex = -1;
                    // Key and branch tasks go to the main/branch cell, region tasks to the region
                    // cell, and all others to the other cell.
                    if (taskTemp.IsKeyTask() || taskTemp.IsBranch())
                    {
                        cellIndex = (int)TaskCellDef.MAIN_BRANCH;
                    }
                    else if (taskTemp.IsRegionTask())
                    {
                        cellIndex = (int)TaskCellDef.REGION;
                    } 
                    else
                    {
                        cellIndex = (int)TaskCellDef.OTHER;
                    }


                    DlgGridCell cell = _taskListUI.GetCell(cellIndex);
                    if (cell != null)
                    {
                        DlgMainTaskCell taskCell = cell as DlgMainTaskCell;
                        // A shown but busy cell keeps the request at the head, so the queue stalls
                        // until that cell's animation ends. A hidden or missing cell, or an
                        // unknown template, drops the request.
                        if (taskCell.IsShow())
                        {
                            if (!taskCell.isPlayingAni)
                            {
                                taskCell.PlayAni(taskAniParam);
                                bRemoveParam = true;
                            }
                        }
                        else 
                        {
                            bRemoveParam = true;
                        }
                    }
                    else
                    {
                        bRemoveParam = true;
                    }
                }
                else
                {
                    bRemoveParam = true;
                }

                if (bRemoveParam)
                {
                    _taskAniList.RemoveAt(0);
                }
            }
            else if (_isNeedRefreshData)
            {
                // The full refresh waits while any cell still animates, so it cannot cut an
                // animation short; the flag stays set and is checked again next Tick.
                bool bIsPlayingAni = false;

                List<DlgGridCell> l = _taskListUI.GetCellList();
                if (l != null)
                {
                    for (int i = 0; i < l.Count; ++i)
                    {
                        DlgMainTaskCell taskCell = l[i] as DlgMainTaskCell;
                        if (taskCell != null)
                        {
                            if (taskCell.isPlayingAni)
                            {
                                bIsPlayingAni = true;
                                break;
                            }
                        }
                    }
                }

                if (!bIsPlayingAni)
                {
                    RefreshTaskData();
                    _isNeedRefreshData = false;
                }
            }

            ///////////////////////////////////////////////////////////////////////////////////////////////////
            // Update主线/支线UI
            DlgGridCell cell0 = _taskListUI.GetCell((int)TaskCellDef.MAIN_BRANCH);
            bool WaitingAni0 = false;
            if (cell0 != null)
            {
                DlgMainTaskCell mainCell = cell0 as DlgMainTaskCell;
                if (mainCell != null)
                {
                    // A cell is left untouched while its current task is still queued or it is
                    // animating, so new data does not overwrite the animation.
                    WaitingAni0 = DoNeedWaitTaskAni(mainCell._taskID) || mainCell.isPlayingAni;
                }
            }

            if (!WaitingAni0)
            {
                // A traced branch task wins over the active main task. The cell hides when there
                // is neither, or when the host is in an instance or IsHostInChaosMazeMap holds.
                UETaskDef.ActiveTask needShowCellTask = hostTaskMan.GetActiveTaskByID(hostTaskMan.GetTraceBranchTaskID());
                if (needShowCellTask == null)
                {
                    needShowCellTask = hostTaskMan.GetActiveMainTask();
                }
                // 刷新主线
                if ((needShowCellTask == null) || (UEPlayerUtil.IsHostInInstance()) || (UEPlayerUtil.IsHostInChaosMazeMap()))
                {
                    if (cell0 != null && cell0.IsShow())
                    {
                        cell0.Hide();
                        _taskListUI.Reposition();
                    }
                }
                else
                {
                    if (cell0 != null)
                    {
                        DlgMainTaskCell cell = cell0 as DlgMainTaskCell;
                        // Refreshes only when the task changes or the cell was hidden, so the cell
                        // is not rebuilt every Tick; it is pinned to y 10 before Reposition.
                        if (cell != null && (cell._taskID != needShowCellTask.taskTID || !cell.IsShow()))
                        {
                            cell.Show();
                            cell.RefreshData(needShowCellTask.taskTID);
                            cell.gameObject.transform.localPosition = new Vector3(0f, 10f, 0f);
                            _taskListUI.Reposition();
                        }
                    }
                }
            }
            /// ///////////////////////////////////////////////////////////////////////////////////////////////
            // Update区域任务UI
            DlgGridCell cell1 = _taskListUI.GetCell((int)TaskCellDef.REGION);
            WaitingAni0 = false;
            if (cell1 != null)
            {
                DlgMainTaskCell regionTaskCell = cell1 as DlgMainTaskCell;
                if (regionTaskCell != null)
                {
                    WaitingAni0 = DoNeedWaitTaskAni(regionTaskCell._taskID) || regionTaskCell.isPlayingAni;
                }
            }

            if (!WaitingAni0)
            {
                UETaskDef.ActiveTask needShowCellTask = hostTaskMan.GetActiveRegionTask(UETaskDef.ReginShowMode.enumShowInRegin);
                if (needShowCellTask == null)
                {
                    if (cell1 != null && cell1.IsShow())
                    {
                        cell1.Hide();
                        _taskListUI.Reposition();
                    }
                }
                else
                {
                    if (cell1 != null)
                    {
                        DlgMainTaskCell cell = cell1 as DlgMainTaskCell;
                        if (cell != null && (cell._taskID != needShowCellTask.taskTID || !cell.IsShow()))
                        {
                            cell.Show();
                            cell.RefreshData(needShowCellTask.taskTID);

                            // 如果主线被激活则，区域任务上移一格，否则保留原位置
                            if (cell0 != null && cell0.IsShow())
                            {
                                // With a cell height of 60, the region cell sits at y -59 under a
                                // shown main cell, and at the top row, y 10, otherwise.
                                cell.gameObject.transform.localPosition = new Vector3(0f, -_taskListUI._cellSize.y + 1, 0f);
                            }
                            else
                            {
                                cell.gameObject.transform.localPosition = new Vector3(0f, 10f, 0f);
                            }
                            _taskListUI.Reposition();
                        }
                    }
                }
            }
            /// ////////////////////////////////////////////////////////////////////////////////////////////
            // Update其他任务UI
            DlgGridCell cell2 = _taskListUI.GetCell((int)TaskCellDef.OTHER);
            // Unlike the two cells above, this cell is not held back by queued or running
            // animations.
            if (cell2 != null)
            {
                // 如果当前区域任务不显示则显示其他任务
                UETaskDef.ActiveTask focusTask = null;
                // In a camp battle map this cell shows the region task meant for the other slot.
                // Elsewhere it shows the traced task only while the region cell is hidden, so a
                // shown region cell leaves focusTask null and hides this cell.
                if (UEGlobal.GetCampBattleMan() != null && UEGlobal.GetCampBattleMan().IsInCampBattleMap())
                {
                    //　如果处于战场中, 则不需要显示国战任务在其他任务栏
                    focusTask = hostTaskMan.GetActiveRegionTask(UETaskDef.ReginShowMode.enumShowInOther);
                }
                // 否之则显示追踪任务　
                else if( cell1 != null && !cell1.IsShow() )
                {
                    focusTask = hostTaskMan.GetTraceTask();
                    if (focusTask != null)
                    {
                        // 副本中不显示追踪任务　
                        if(UEPlayerUtil.IsHostInInstance() || UEPlayerUtil.IsHostInChaosMazeMap() || UEGlobal.IsFakeBountyTask(focusTask.taskTID)) 
                        {
                            focusTask = null;
                        }
                    }
                }

                // 刷新其他
                if (focusTask != null)
                {
                    DlgMainTaskCell cell = cell2 as DlgMainTaskCell;
                    if (cell != null && (cell._taskID != focusTask.taskTID || !cell.IsShow()))
                    {
                        cell.Show();
                        cell.RefreshData(focusTask.taskTID);
                        // Third row: with a cell height of 60 it sits at y -120, whether or not
                        // the rows above are shown.
                        cell.gameObject.transform.localPosition = new Vector3(0f, -_taskListUI._cellSize.y * 2, 0f);
                        _taskListUI.Reposition();
                    }
                }
                else if (cell2.IsShow())
                {
                    cell2.Hide();
                    _taskListUI.Reposition();
                }
            }
        }
    }

    /// <summary>
    /// Linear scan of the queue; returns true if any pending request names this task template id.
    /// </summary>
    bool  DoNeedWaitTaskAni(uint taskTID)
    {
        for (int i = 0;i < _taskAniList.Count;i ++)
        {
            if (_taskAniList[i].taskTID == taskTID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Does nothing before the scroll view is assigned; Reposition follows UpdateView so the rows
    /// are laid out again.
    /// </summary>
    public void RefreshTaskData()
    {
        if (_taskListUI == null)
        {
            return;
        }
        _taskListUI.UpdateView();
        _taskListUI.Reposition();
    }

    /// <summary>
    /// Updates only the first cell showing the task and stops; nothing happens if no cell shows it.
    /// </summary>
    public void RefreshTaskCell(uint taskTID)
    {
        List<DlgGridCell> l = _taskListUI.GetCellList();
        if (l != null)
        {
            for (int i = 0; i < l.Count; ++i)
            {
                DlgMainTaskCell cell = l[i] as DlgMainTaskCell;
                if (cell != null && taskTID == cell._taskID)
                {
                    cell.UpdateData();
                    return;
                }
            }
        }
    }
  
    /// <summary>
    /// Fill callback registered in OnInit, where index is a TaskCellDef slot. It resets animations,
    /// then picks the slot's task: active main, active region, or traced. Hiding for an instance or
    /// the chaos maze map does not return, so a hidden cell with a task still gets RefreshData. A
    /// missing task, or a fake bounty task in the other slot, hides the cell and stops.
    /// </summary>
    void CreateTaskCallBack(DlgGridCell cell, int index)
    {
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if (hostTaskMan == null)
        {
            return;
        }

        if (cell == null)
        {
            BelraVex.UELogMan.LogError("task cell is null!", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        DlgMainTaskCell taskCell = cell as DlgMainTaskCell;
        if (taskCell == null)
        {
            BelraVex.UELogMan.LogError("task cell ui error!", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        taskCell.ResetAllAnim();

        UETaskDef.ActiveTask task = null;
        switch (index)
        {
            // Picks the active main task only; Tick later swaps in a traced branch task when there
            // is one.
            case (int)TaskCellDef.MAIN_BRANCH:
                task = hostTaskMan.GetActiveMainTask();
                if (UEPlayerUtil.IsHostInInstance() || UEPlayerUtil.IsHostInChaosMazeMap())
                {
                    taskCell.Hide();
                }
                else
                {
                    taskCell.ShowClickEffect(true);
                }
                break;
            case (int)TaskCellDef.REGION:
                // The region slot is never hidden for instances here and always gets the click
                // effect.
                task = hostTaskMan.GetActiveRegionTask();
                taskCell.ShowClickEffect(true);
                break;
            case (int)TaskCellDef.OTHER:
                task = hostTaskMan.GetTraceTask();
                if (UEPlayerUtil.IsHostInInstance() || UEPlayerUtil.IsHostInChaosMazeMap())
                {
                    taskCell.Hide();
                }
                else {
                    taskCell.ShowClickEffect(true);
                }
                break;
        }

        if (task == null || ((index == (int)TaskCellDef.OTHER) && UEGlobal.IsFakeBountyTask(task.taskTID)))
        {
            taskCell.Hide();
            return;
        }

        taskCell.RefreshData(task.taskTID);
    }

    /// <summary>
    /// Click callback: clears the click effect when the task is still active with a template, then
    /// hands the id to UETaskUtil.HandleTaskHelpOperation even when the task manager is missing.
    /// </summary>
    void SelectTaskCallBack(DlgGridCell cell, int index)
    {
        if (cell != null)
        {
            DlgMainTaskCell visibleTaskCell = cell as DlgMainTaskCell;
            if (visibleTaskCell != null)
            {
                uint taskID = visibleTaskCell._taskID;
                UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
                if (hostTaskMan != null)
                {
                    UETaskDef.ActiveTask activeTask = hostTaskMan.GetActiveTaskByID(taskID);
                    if (activeTask != null && activeTask.taskTemp != null)
                    {
                        visibleTaskCell.ShowClickEffect(false);
                    }
                }

                UETaskUtil.HandleTaskHelpOperation(taskID);
            }
        }
    }

    /// <summary>
    /// Only the main/branch cell has a new tip; its object is activated when CanShowNewTip allows
    /// and is never deactivated here.
    /// </summary>
    public void ShowNewTip()
    {
        DlgMainTaskCell cell = _taskListUI.GetCell((int)TaskCellDef.MAIN_BRANCH) as DlgMainTaskCell;
        if (cell != null && cell.CanShowNewTip())
        {
            cell.NewTipObj.SetActive(true);
        }
    }

    /// <summary>
    /// For each of the three cells that is not animating, reloads data when its task template asks
    /// for scene variable refresh; cells mid-animation get nothing until a later call.
    /// </summary>
    public void RefreshSceneVarData()
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();

        if (taskMan == null)
        {
            return;
        }

        DlgMainTaskCell cell = _taskListUI.GetCell((int)TaskCellDef.MAIN_BRANCH) as DlgMainTaskCell;
        if (cell != null && !cell.isPlayingAni)
        {
            UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(cell._taskID);
            if (taskTemp != null && taskTemp.DoNeedFreshSceneVar())
            {
                cell.UpdateData();
            }
        }

        cell = _taskListUI.GetCell((int)TaskCellDef.REGION) as DlgMainTaskCell;
        if (cell != null && !cell.isPlayingAni)
        {
            UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(cell._taskID);
            if (taskTemp != null && taskTemp.DoNeedFreshSceneVar())
            {
                cell.UpdateData();
            }
        }

        cell = _taskListUI.GetCell((int)TaskCellDef.OTHER) as DlgMainTaskCell;
        if (cell != null && !cell.isPlayingAni)
        {
            UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(cell._taskID);
            if (taskTemp != null && taskTemp.DoNeedFreshSceneVar())
            {
                cell.UpdateData();
            }
        }
    }

    /// <summary>
    /// Calls ResetAllAnim on every cell the scroll view holds.
    /// </summary>
    public void ResetPos()
    {
        if (_taskListUI != null)
        {
            for (int i = 0; i < _taskListUI.GetCellCount(); i++)
            {
                DlgMainTaskCell taskCell = _taskListUI.GetCell(i) as DlgMainTaskCell;
                if (taskCell != null)
                {
                    taskCell.ResetAllAnim();
                }
            }
        }
    }

    /// <summary>
    /// Drops the animation queue along with the dialog.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        _taskAniList = null;
    }
}
