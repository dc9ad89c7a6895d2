/*
 * Shows when a recently finished achievement still has an award to take. It asks the host task
 * manager for the recent entries and returns at the first one whose groupID passes
 * CanGetTaskAward. A missing manager, a null list or null entries all count as nothing to take.
 */
using System.Collections.Generic;

//================================
// 功能类：成就
//
// 条件：最近完成的成就中有奖励可领取；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointFinishedAchievement
//================================
public class UERedPointFinishedAchievement : UERedPointBase {

    public UERedPointFinishedAchievement() {

    }

    public override bool CanShow() {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null) {
            return false;
        }

        List<UETaskDef.TaskFinishCounterEntry> entries = hostTask.GetRecentFinishedAchievement();
        for (int i = 0; entries != null && i < entries.Count; i++) {
            if (entries[i] != null && hostTask.CanGetTaskAward(entries[i].groupID)) {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns() {
    }
}
