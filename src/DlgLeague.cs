/// <summary>
/// The host's league: its name and its announcement, as the server last sent them.
/// </summary>
public class DlgLeague : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _announceLabel;

    public void OnAccuseDataRe(LANRAREL.LeagueImpeachApply_Re p)
    {
    }

    public void SetAnnounce(string announce)
    {
        if (_announceLabel != null)
        {
            _announceLabel.text = announce;
        }
    }

    public void SetData()
    {
    }

    public void SetName(string name)
    {
        if (_nameLabel != null)
        {
            _nameLabel.text = name;
        }
    }
}
