/*
 * Shows when a daily task row of the chosen type has an award the host can take, after a level
 * gate. TaskType is virtual, so a subclass can reuse the whole scan for another task kind by
 * overriding only that property. The scan stops at the first claimable award.
 */
using System.Collections.Generic;

//================================
// 功能类：每日任务
//
// 条件：有每日任务已完成、奖励可领取；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointDailyTask
//================================
public class UERedPointDailyTask : UERedPointBase {

    public UERedPointDailyTask() {

    }

    protected virtual UETaskUIMan.TASK_DATELY_TYPE TaskType {
        get { return UETaskUIMan.TASK_DATELY_TYPE.Daily; }
    }

    public override bool CanShow() {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        // The level gate applies only when the table has a row and the host player exists;
        // otherwise the check falls through to the task scan.
        if ((uiDataList != null) && (uiDataList.Count > 0) && UEGlobal.GetHostPlayer() != null) {
            if (UEGlobal.IsLimited(uiDataList[0].task_limit)) {
                return false;
            }
        }

        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null || UEGlobal.GetUIDataMan() == null) {
            return false;
        }

        Dictionary<int, UIDataBase> dataDic = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.DailyTask);
        if (dataDic == null) {
            return false;
        }

        // Rows of other classes or other task types are skipped.
        foreach (UIDataBase value in dataDic.Values) {
            UIDataDailyTask data = value as UIDataDailyTask;
            if (data != null && data.task_type == (int)TaskType &&
                hostTask.CanGetTaskAward((uint)data.taskID)) {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns() {
    }
}
