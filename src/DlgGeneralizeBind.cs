using LANRAREL.Rpcdata;

/// <summary>
/// The player who recruited the host, filled by DlgGeneralizeCell with whether he is online; the
/// cell is hidden while the host has none. Shown, it asks the server for the spread info, whose
/// reply redraws it.
/// </summary>
public class DlgGeneralizeBind : DlgPanel
{
    public DlgGeneralizeCell _leaderCell;

    public override void OnShow()
    {
        base.OnShow();
        UpdateUI();
        UEC2SDlv.GetSpreadInfo();
    }

    public void UpdateUI()
    {
        if (_leaderCell == null)
        {
            return;
        }
        UeHostSpread hostSpread = UEGlobal.GetSpreadInfo();
        SpreadMember leader = hostSpread != null && hostSpread.mInfo != null ? hostSpread.mInfo.leader : null;
        bool hasLeader = leader != null && leader.roleid != 0;
        _leaderCell.gameObject.SetActive(hasLeader);
        if (hasLeader)
        {
            _leaderCell.SetData(leader, hostSpread.IsOnline(leader.roleid));
        }
    }
}
