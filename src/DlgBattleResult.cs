/// <summary>
/// The end of a battle: the experience the host gained.
/// </summary>
public class DlgBattleResult : DlgPanel
{
    public UILabel _expLabel;

    // The transform dungeon's result carries no experience: none is shown.
    public void InitPlayerTransform()
    {
        if (_expLabel != null)
        {
            _expLabel.text = string.Empty;
        }
    }

    public void Init(UEGSS2CBattleResult result)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        for (int i = 0; result != null && host != null && i < result.info.Length; i++)
        {
            if (result.info[i].roleId == host.CID && _expLabel != null)
            {
                _expLabel.text = result.info[i].exp.ToString();
            }
        }
    }
}
