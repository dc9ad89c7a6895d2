public class DlgMarriageInfoEngagedSendInvite : DlgPanel
{
    public void RefreshFirstState()
    {
    }
}
