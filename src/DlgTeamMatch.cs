public class DlgTeamMatch : DlgPanel
{
    public void RefreshBtnState()
    {
    }

    public void RefreshDungeonInfo()
    {
    }

    public void RefreshMemberState()
    {
    }
}
