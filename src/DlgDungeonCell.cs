public class DlgDungeonCell : DlgGridCell
{
    public void RefreshTeamRegisterInfo()
    {
    }

    public void ResultOfWipeout(UEGSS2CInstanceWipeoutRe gsCmdMsg)
    {
    }
}
