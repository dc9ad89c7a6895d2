/// <summary>
/// A DlgPanel whose RefreshInfo takes the killer top list and leaves the panel unchanged.
/// </summary>
public class DlgLeagueRank : DlgPanel
{
    public void RefreshInfo(UEGSS2CLeagueKillerTopList info)
    {
    }
}
