//================================
// 功能类：每周任务
//
// 条件：有每周任务已完成、奖励可领取；标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointWeeklyTask
//================================
public class UERedPointWeeklyTask : UERedPointDailyTask {

    /// <summary>
    /// Switching TaskType to Weekly is the only change. The check inherited from
    /// UERedPointDailyTask then reads weekly tasks instead of daily ones.
    /// </summary>
    protected override UETaskUIMan.TASK_DATELY_TYPE TaskType {
        get { return UETaskUIMan.TASK_DATELY_TYPE.Weekly; }
    }
}
