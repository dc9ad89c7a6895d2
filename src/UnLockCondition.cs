/// <summary>
/// A condition to unlock a horcrux: holding an item, finishing a task or reaching a level.
/// </summary>
public class UnLockCondition
{
    public enum ConditionType
    {
        Item = 0,
        Task,
        Level,
    }

    /// <summary>
    /// Chooses which fields below CanActive reads: ItemId and ItemNum for Item, TaskId for Task,
    /// Level for Level. The fields for the other cases are ignored.
    /// </summary>
    public ConditionType Type;
    public uint ItemId;
    public int ItemNum;
    public uint TaskId;
    public int Level;

    /// <summary>
    /// Checks the condition against the host's state at the moment of the call. If the needed
    /// manager or the player is missing, the result is false.
    /// </summary>
    public bool CanActive()
    {
        switch (Type)
        {
            case ConditionType.Item:
                {
                    UEHostPackSet packSet = UEGlobal.GetHostPackSet();
                    // Passes when the pack holds at least ItemNum; for example, 3 held against
                    // ItemNum 3 passes.
                    return packSet != null && packSet.GetItemNum(ItemId) >= ItemNum;
                }
            case ConditionType.Task:
                {
                    UEHostTask task = UEGlobal.GetHostTaskMan();
                    return task != null && task.IsTaskComplete(TaskId);
                }
            case ConditionType.Level:
                {
                    UEHostPlayer host = UEGlobal.GetHostPlayer();
                    // Reaching the required level exactly is enough.
                    return host != null && host.Level >= Level;
                }
        }
        // Reached only for a Type value outside the three cases, such as one cast from an unknown
        // number.
        return false;
    }
}
