/// <summary>
/// A DlgPanel whose SetResult takes the war result and leaves the panel unchanged.
/// </summary>
public class DlgLeagueWarResult : DlgPanel
{
    public void SetResult(UEGSS2CLeagueFreeWarResult result)
    {
    }
}
