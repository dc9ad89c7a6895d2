/// <summary>
/// The activity window: a tab an activity (the bounty tasks), each opening its own dialog and
/// closing the others', as the equipment window does.
/// </summary>
public class DlgActivityMain : DlgTabMain
{
    public enum ChildPanelEnum
    {
        bounty,
    }

    protected override int TabCount { get { return 1; } }

    protected override string TabNameKey { get { return "ACTIVITY_TAB"; } }

    protected override DlgPanel OpenTab(int index)
    {
        switch ((ChildPanelEnum)index)
        {
            case ChildPanelEnum.bounty:
                return UEGlobal.GetUIMan().OpenDialog<DlgBountyTask>(false);
        }
        return null;
    }
}
