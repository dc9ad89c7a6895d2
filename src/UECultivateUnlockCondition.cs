/// <summary>
/// A condition to unlock a cultivation: holding an item, finishing a task, or a system being open.
/// </summary>
public class UECultivateUnlockCondition
{
    public enum UnlockConditionType
    {
        Item = 0,
        Task,
        System,
    }

    /// <summary>
    /// Only the fields for UType are read: ItemId and ItemNum for Item, TaskId for Task, and
    /// SystemId for System.
    /// </summary>
    public UnlockConditionType UType;
    public uint ItemId;
    public int ItemNum;
    public uint TaskId;
    public uint TaskDesc;
    // The system's limit id (UEGlobal.IsLimited) and the text that names it.
    public int SystemId;
    public string SystemDesc;

    /// <summary>
    /// For Item, cur is the count held and max is ItemNum, so holding 3 of 5 gives 3/5. The count
    /// is not capped, so holding 7 gives 7/5. Task and System conditions report 1/1 when met and
    /// 0/1 when not.
    /// </summary>
    public void GetProgress(ref int cur, ref int max)
    {
        switch (UType)
        {
            case UnlockConditionType.Item:
                {
                    UEHostPackSet packSet = UEGlobal.GetHostPackSet();
                    cur = packSet == null ? 0 : packSet.GetItemNum(ItemId);
                    max = ItemNum;
                }
                break;
            default:
                cur = CanActive() ? 1 : 0;
                max = 1;
                break;
        }
    }

    public bool CanActive()
    {
        switch (UType)
        {
            case UnlockConditionType.Item:
                {
                    UEHostPackSet packSet = UEGlobal.GetHostPackSet();
                    // A missing pack set or task manager counts as not met.
                    return packSet != null && packSet.GetItemNum(ItemId) >= ItemNum;
                }
            case UnlockConditionType.Task:
                {
                    UEHostTask task = UEGlobal.GetHostTaskMan();
                    return task != null && task.IsTaskComplete(TaskId);
                }
            case UnlockConditionType.System:
                // The condition is met while the system is not limited.
                return !UEGlobal.IsLimited(SystemId);
        }
        // This is reached only by a UType value outside the named ones.
        return false;
    }

    public string GetUnlockDesc()
    {
        // SystemDesc is returned whatever the type, and null becomes empty.
        return SystemDesc != null ? SystemDesc : string.Empty;
    }
}
