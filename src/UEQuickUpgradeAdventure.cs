/// <summary>
/// Prompt after an adventure task is done: the adventure level may go up. The payload is the
/// task's id (a boxed uint).
/// </summary>
public class UEQuickUpgradeAdventure : UEQuickActionBase
{
    public uint taskId;

    public UEQuickUpgradeAdventure(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.UPGRADE_ADVENTURE, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        taskId = (uint)data;
    }

    public override uint GetID()
    {
        return taskId;
    }

    public override void DoAction()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgAdventureLevel>(false);
    }
}
