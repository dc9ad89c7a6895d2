/// <summary>
/// For a host with no league: join asks for the list of leagues (its answer opens the join window),
/// create opens the create window.
/// </summary>
public class DlgLeagueJoinOrCreate : DlgPanel
{
    public DlgButton _joinButton;
    public DlgButton _createButton;

    public override void OnInit()
    {
        base.OnInit();
        _joinButton.SetOnClickCallback(delegate() { UEC2SDlv.GetLeaguesList(0); });
        _createButton.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgLeagueCreate>(false); });
    }
}
