// Stands in for the game server's tasks: the role's task list as the client reads it, taking,
// finishing and handing in a task for its award, and the bounties' refresh and wipe-out.
using System;
using System.Collections.Generic;
using System.IO;

public partial class GSWorld
{
    private const string TASK_FILE = "Resources/Data/tasks.bytes";

    private static Dictionary<uint, UETaskDef.UETask> sTasks;
    private static List<UETaskDef.UETask.TaskTarget> sBountyTargets = new List<UETaskDef.UETask.TaskTarget>();
    // A bounty's exp factor by grade (D to S), as the client's UETaskDef.GetBountyTaskExpFactor has
    // it; grade S is scaled by the VIP level's bounty ratio.
    private static readonly float[] BOUNTY_EXP_FACTORS = { 0.0f, 1.0f, 1.445f, 2.088f, 3.017f, 3.71f };

    // The task templates of the game's own data file (UETaskMan's layout), found as the skills are.
    private static void LoadTasks()
    {
        lock (sLock)
        {
            if (sTasks != null)
            {
                return;
            }
            sTasks = new Dictionary<uint, UETaskDef.UETask>();
            string path = GSTemplates.FindData(TASK_FILE);
            if (path == null)
            {
                return;
            }
            using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
            {
                br.ReadInt32();
                br.ReadInt32();
                int count = br.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    UETaskDef.UETask task = new UETaskDef.UETask();
                    task.ReadData(br);
                    sTasks[task.taskId] = task;
                }
                for (int i = br.ReadInt32(); i > 0; i--)
                {
                    UETaskDef.UETask.TaskTarget target = new UETaskDef.UETask.TaskTarget();
                    target.ReadData(br);
                    sBountyTargets.Add(target);
                }
            }
        }
    }

    private static UETaskDef.UETask TaskTemplate(uint id)
    {
        LoadTasks();
        UETaskDef.UETask task;
        return sTasks.TryGetValue(id, out task) ? task : null;
    }

    private GSTask TaskData(uint id)
    {
        GSTask data;
        if (!mRole.task_data.TryGetValue(id, out data))
        {
            data = new GSTask();
            mRole.task_data[id] = data;
        }
        return data;
    }

    private void SendCash()
    {
        UEGSS2CHostCash cash = Make<UEGSS2CHostCash>();
        cash.amount = mRole.cash;
        Send(cash);
        UEGSS2CHostBindCash bind = Make<UEGSS2CHostBindCash>();
        bind.amount = (int)mRole.bind_cash;
        Send(bind);
    }

    // Bound diamonds go first, as the client counts them (UEHostTreasure.CheckCash).
    private bool PayCash(long cost)
    {
        if (mRole.cash + mRole.bind_cash < cost)
        {
            return false;
        }
        long bind = Math.Min(cost, mRole.bind_cash);
        mRole.bind_cash -= bind;
        mRole.cash -= cost - bind;
        SendCash();
        return true;
    }

    // A bounty's grade (D to S) and target (one of the bounty targets) go round with each roll.
    private void RollBounty(uint id)
    {
        int roll = Bump("bounty.rolls");
        GSTask data = TaskData(id);
        data.state = 0;
        data.quality = (uint)(UETaskDef.TaskQuality.D + (roll - 1) % 5);
        data.target = sBountyTargets.Count > 0 ? (uint)((roll - 1) % sBountyTargets.Count) : 0u;
    }

    // A bounty pays its award's exp times its grade's factor and its target's level, as its cell
    // (DlgBountyTaskCell) shows it.
    private long BountyExp(long exp, GSTask data)
    {
        float factor = data.quality < BOUNTY_EXP_FACTORS.Length ? BOUNTY_EXP_FACTORS[data.quality] : 0.0f;
        if (data.quality == (uint)UETaskDef.TaskQuality.S)
        {
            factor *= mLink.Templates.BountyExpRatio(Var("vip.level"));
        }
        int level = data.target < sBountyTargets.Count ? sBountyTargets[(int)data.target].level : 0;
        return (long)(exp * factor * (2.5f + level * 1.6f));
    }

    // A bounty has its rolled target; another task all its own.
    private List<uint> SubTargets(uint id)
    {
        UETaskDef.UETask task = TaskTemplate(id);
        List<uint> list = new List<uint>();
        if (task != null && task.IsBounty())
        {
            list.Add(TaskData(id).target);
        }
        for (int i = 0; task != null && !task.IsBounty() && i < task.taskTargets.Count; i++)
        {
            list.Add((uint)i);
        }
        return list;
    }

    // The held tasks, the finished bounties' grades and targets, and the finished tasks as the
    // bitset the client keeps (two bits a task: recorded, and succeeded). A role is given the
    // bounties that it neither holds nor has finished.
    private void SendTaskList()
    {
        LoadTasks();
        uint rename = RenameTask();
        if (mRole.rename_time == 0 && rename > 0 && !mRole.tasks.Contains(rename))
        {
            mRole.tasks.Add(rename);
        }
        foreach (UETaskDef.UETask task in sTasks.Values)
        {
            if (task.IsBounty() && !mRole.tasks.Contains(task.taskId) && !mRole.finished_tasks.Contains(task.taskId))
            {
                mRole.tasks.Add(task.taskId);
                RollBounty(task.taskId);
            }
        }
        UEGSS2CTaskList list = Make<UEGSS2CTaskList>();
        list._taskList = new List<InfoTask>();
        foreach (uint id in mRole.tasks)
        {
            InfoTask info = new InfoTask();
            info.taskTID = id;
            info.taskState = TaskData(id).state;
            info.quality = TaskData(id).quality;
            info.finishedSubTargetList = new List<uint>();
            info.subTargetIDList = SubTargets(id);
            info.summonedUniteList = new List<long>();
            info.slotNumMap = new Dictionary<uint, uint>();
            list._taskList.Add(info);
        }
        list._achievementList = new List<uint>();
        list._bountyFinishState = new List<UEGSS2CTaskList.BountyFinishState>();
        list._finishedTaskList = new UEGSS2CTaskList.FinishedTaskList();
        list._finishedTaskList.arrBitset = new byte[UETaskDef.FinishedTaskList.BITSET_DATA_BYTE_NUMBER];
        foreach (uint id in mRole.finished_tasks)
        {
            UETaskDef.UETask task = TaskTemplate(id);
            if (task != null && task.IsBounty())
            {
                UEGSS2CTaskList.BountyFinishState state = new UEGSS2CTaskList.BountyFinishState();
                state.taskID = id;
                state.quality = TaskData(id).quality;
                state.subTargetIndex = TaskData(id).target;
                list._bountyFinishState.Add(state);
            }
            int bit = 2 * ((int)id - 1);
            if (bit >= 0 && bit + 1 < UETaskDef.FinishedTaskList.TASK_FINISHED_LIST_BIT_ORDER_BUF_SIZE)
            {
                list._finishedTaskList.arrBitset[bit / 8] |= (byte)(3 << (bit % 8));
                list._finishedTaskList.taskCount++;
            }
        }
        list._taskFinishCounterInfo = new UEGSS2CTaskList.TaskFinishCounterInfo();
        Send(list);
    }

    private UEGSS2CTaskVARData TaskVar(uint id, UETaskDef.ServerNotification reason)
    {
        UEGSS2CTaskVARData re = Make<UEGSS2CTaskVARData>();
        re.taskBase = new UEGSS2CTaskVARData.TaskBase();
        re.taskBase.id = id;
        re.taskBase.reason = reason;
        return re;
    }

    private void SendTaskError(uint id, UETaskDef.TaskErrorCode code)
    {
        UEGSS2CTaskVARData re = TaskVar(id, UETaskDef.ServerNotification.TASK_SVR_NOTIFY_ERROR_CODE);
        re.notifyTaskError = new UEGSS2CTaskVARData.NotifyTaskError();
        re.notifyTaskError.errCode = (int)code;
        Send(re);
    }

    private void SendNewTask(uint id)
    {
        UEGSS2CTaskVARData re = TaskVar(id, UETaskDef.ServerNotification.TASK_SVR_NOTIFY_NEW);
        re.notifyNewTask = new UEGSS2CTaskVARData.NotifyNewTask();
        re.notifyNewTask.curTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        re.notifyNewTask.quality = TaskData(id).quality;
        re.notifyNewTask.subTags = new UEGSS2CTaskVARData.NotifyNewTask.SubTags();
        re.notifyNewTask.subTags.tagsIndex = SubTargets(id).ToArray();
        re.notifyNewTask.subTags.size = re.notifyNewTask.subTags.tagsIndex.Length;
        Send(re);
    }

    private void SendTaskState(uint id)
    {
        UEGSS2CTaskVARData re = TaskVar(id, UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISHED);
        re.notifyTaskFinished = new UEGSS2CTaskVARData.NotifyTaskFinished();
        re.notifyTaskFinished.state = TaskData(id).state;
        Send(re);
    }

    private void TaskNotify(UEGSC2STaskNotify op)
    {
        bool held = mRole.tasks.Contains(op.task_id);
        switch ((UETaskDef.ClientNotification)op.type)
        {
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_MANUALLY_DELV:
                if (!held)
                {
                    TakeTask(op.task_id);
                    return;
                }
                goto case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_GET_AWARD;
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_GET_AWARD:
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_CHECK_FINISH:
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_AUTO_DELV:
                if (held)
                {
                    CheckTaskGoals(op.task_id);
                    HandInTask(op.task_id);
                }
                return;
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_CHECK_GIVEUP:
                if (held)
                {
                    mRole.tasks.Remove(op.task_id);
                    mRole.task_data.Remove(op.task_id);
                    Send(TaskVar(op.task_id, UETaskDef.ServerNotification.TASK_SVR_NOTIFY_GIVE_UP));
                }
                return;
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_REFRESH_BOUNTY_TASK:
                RefreshBounties();
                return;
            case UETaskDef.ClientNotification.TASK_CLT_NOTIFY_WIPEOUT_BOUNTY_TASK:
                WipeoutBounty(op.task_id);
                return;
        }
    }

    // A task is taken once, unless the role has finished it.
    private void TakeTask(uint id)
    {
        if (TaskTemplate(id) == null || mRole.finished_tasks.Contains(id))
        {
            SendTaskError(id, UETaskDef.TaskErrorCode.TASK_ERR_INDETERMINATE);
            return;
        }
        mRole.tasks.Add(id);
        mRole.task_data[id] = new GSTask();
        SendNewTask(id);
    }

    // A task that has succeeded is handed in: it is finished and its award (the experience and
    // money of its finish operations, a bounty's experience scaled by BountyExp) paid.
    private void HandInTask(uint id)
    {
        UETaskDef.UETask task = TaskTemplate(id);
        GSTask data = TaskData(id);
        if (task == null || (data.state & (int)UETaskDef.ActiveTask.StateFlag.TS_SUCCESS) == 0)
        {
            SendTaskError(id, UETaskDef.TaskErrorCode.TASK_ERR_INDETERMINATE);
            return;
        }
        mRole.tasks.Remove(id);
        mRole.finished_tasks.Add(id);
        if (!task.IsBounty())
        {
            mRole.task_data.Remove(id);
        }
        long exp = 0;
        long money = 0;
        foreach (UETaskDef.UETask.TaskOperation op in task.taskFinishOps)
        {
            exp += op.expParam != null ? op.expParam.awardExp : 0;
            money += op.moneyParam != null ? op.moneyParam.money : 0;
        }
        if (task.IsBounty())
        {
            exp = BountyExp(exp, data);
        }
        mRole.money += money;
        UEGSS2CDeliverMoney deliver = Make<UEGSS2CDeliverMoney>();
        deliver.amount = money;
        deliver.curMoney = mRole.money;
        deliver.reason = (int)UENetDef.MoneyChangeReason.MONEY_CHANGE_REASON_TASK;
        Send(deliver);
        GiveExp(exp, (int)UENetDef.ByteReceiveExpReason.Period_TASK, new UnityEngine.Vector3(mRole.x, mRole.y, mRole.z));
        Send(TaskVar(id, UETaskDef.ServerNotification.TASK_SVR_NOTIFY_COMPLETE));
    }

    // For one refresh item, else the diamonds, each unfinished bounty is rolled again.
    private void RefreshBounties()
    {
        if (TakeItem(mLink.Templates.Special("refresh_bounty_task_tid")))
        {
            SendPack();
        }
        else if (!PayCash(mLink.Templates.Special("refresh_bounty_task_cash")))
        {
            SendTaskError(0, UETaskDef.TaskErrorCode.TASK_ERR_CASH);
            return;
        }
        LoadTasks();
        foreach (UETaskDef.UETask task in sTasks.Values)
        {
            uint id = task.taskId;
            if (!task.IsBounty() || mRole.finished_tasks.Contains(id))
            {
                continue;
            }
            if (mRole.tasks.Contains(id))
            {
                Send(TaskVar(id, UETaskDef.ServerNotification.TASK_SVR_NOTIFY_GIVE_UP));
            }
            else
            {
                mRole.tasks.Add(id);
            }
            RollBounty(id);
            SendNewTask(id);
        }
    }

    // A held bounty is finished at once for its items, else the diamonds, and handed in.
    private void WipeoutBounty(uint id)
    {
        UETaskDef.UETask task = TaskTemplate(id);
        if (task == null || !task.IsBounty() || !mRole.tasks.Contains(id))
        {
            SendTaskError(id, UETaskDef.TaskErrorCode.TASK_ERR_INDETERMINATE);
            return;
        }
        int count = mLink.Templates.Special("wipeout_bounty_swap_item_vip");
        if (count > 0 && TakeItem(mLink.Templates.Special("wipeout_bounty_task_item_id"), count))
        {
            SendPack();
        }
        else if (!PayCash(mLink.Templates.Special("wipeout_bounty_task_cash")))
        {
            SendTaskError(id, UETaskDef.TaskErrorCode.TASK_ERR_CASH);
            return;
        }
        TaskData(id).state |= (int)(UETaskDef.ActiveTask.StateFlag.TS_FINISHED | UETaskDef.ActiveTask.StateFlag.TS_SUCCESS);
        SendTaskState(id);
        HandInTask(id);
    }

    // A task item in the pack gives its task and is used up; one whose task the role may not take
    // is kept, one whose task he holds told so.
    private void UseTaskDiceItem(UEGSC2SUseTaskDiceItem op)
    {
        GSItem item = At(mRole.pack, op.slot);
        uint task = item == null || item.tid != op.tid ? 0u : mLink.Templates.TaskDiceTask(op.tid);
        UEGSS2CUseItemRe re = Make<UEGSS2CUseItemRe>();
        if (mRole.tasks.Contains(task))
        {
            SendTaskError(task, UETaskDef.TaskErrorCode.TASK_ERR_SAME_TASK);
            return;
        }
        if (task == 0 || TaskTemplate(task) == null || mRole.finished_tasks.Contains(task))
        {
            re.result = (int)LANRAREL.GS_ERROR.ERR_FATAL_ERR;
            Send(re);
            return;
        }
        TakeItem(op.tid);
        SendPack();
        TakeTask(task);
        Send(re);
    }

    // A task (no bounty) whose targets are all met has succeeded, and the client is told: a hunt
    // has its kills, and the role stands where the NPC to meet (a target's navigation NPC) does.
    private void CheckTaskGoals(uint id)
    {
        UETaskDef.UETask task = TaskTemplate(id);
        GSTask data = TaskData(id);
        if (task == null || task.IsBounty() || (data.state & (int)UETaskDef.ActiveTask.StateFlag.TS_SUCCESS) != 0)
        {
            return;
        }
        foreach (UETaskDef.UETask.TaskTarget target in task.taskTargets)
        {
            if (target.navConfigTID > 0 ? !NearTarget(target) : (target.targetMonParam != null && data.kills < target.targetMonParam.targetMonNum))
            {
                return;
            }
        }
        data.state |= (int)(UETaskDef.ActiveTask.StateFlag.TS_FINISHED | UETaskDef.ActiveTask.StateFlag.TS_SUCCESS);
        SendTaskState(id);
    }

    // A monster of kind tid that the role killed counts for each held task that hunts it.
    private void CountTaskKill(int tid)
    {
        foreach (uint id in mRole.tasks)
        {
            UETaskDef.UETask task = TaskTemplate(id);
            foreach (UETaskDef.UETask.TaskTarget target in task == null || task.IsBounty() ? new List<UETaskDef.UETask.TaskTarget>() : task.taskTargets)
            {
                if (target.navConfigTID == 0 && target.targetMonParam != null && Array.IndexOf(target.targetMonParam.targetMonTIDs, (uint)tid) >= 0)
                {
                    TaskData(id).kills++;
                    CheckTaskGoals(id);
                    break;
                }
            }
        }
    }

    // The role is within the target's navigation radius of its navigation point.
    private bool NearTarget(UETaskDef.UETask.TaskTarget target)
    {
        float dx = mRole.x - target.navPos.pos.pos.x;
        float dz = mRole.z - target.navPos.pos.pos.z;
        return dx * dx + dz * dz <= target.navRadius * target.navRadius;
    }

    // The task a role holds until its first rename: the one whose target is a rename.
    private static uint RenameTask()
    {
        LoadTasks();
        foreach (UETaskDef.UETask task in sTasks.Values)
        {
            if (task.taskTargets.Exists(t => t.finishMethod == UETaskDef.EFinishMethod.enumTMRename))
            {
                return task.taskId;
            }
        }
        return 0;
    }

    // The first rename finishes the rename task, which is handed in.
    public void FinishRenameTask()
    {
        uint id = RenameTask();
        if (mRole.tasks.Contains(id))
        {
            TaskData(id).state |= (int)(UETaskDef.ActiveTask.StateFlag.TS_FINISHED | UETaskDef.ActiveTask.StateFlag.TS_SUCCESS);
            SendTaskState(id);
            HandInTask(id);
        }
    }
}
