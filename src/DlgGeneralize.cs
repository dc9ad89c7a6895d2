using LANRAREL.Rpcdata;

/// <summary>
/// The players the host recruited: how many of how many he may, and one cell each filled by
/// DlgGeneralizeCell with whether the player is online.
/// </summary>
public class DlgGeneralize : DlgPanel
{
    public DlgScrollView _followerView;
    public UILabel _countLabel;

    private Spread mSpread;

    public override void OnShow()
    {
        base.OnShow();
        UpdateUI();
    }

    public void UpdateUI()
    {
        UeHostSpread hostSpread = UEGlobal.GetSpreadInfo();
        mSpread = hostSpread != null ? hostSpread.mInfo : null;
        int count = mSpread == null || mSpread.followers == null ? 0 : mSpread.followers.Count;
        if (_countLabel != null)
        {
            _countLabel.text = string.Format("{0}/{1}", count, mSpread == null ? 0 : mSpread.followers_capacity);
        }
        if (_followerView != null)
        {
            _followerView.Init(count, OnFollowerCellCreate);
            _followerView.UpdateView();
        }
    }

    private void OnFollowerCellCreate(DlgGridCell cell, int index)
    {
        DlgGeneralizeCell generalizeCell = cell.GetComponent<DlgGeneralizeCell>();
        UeHostSpread hostSpread = UEGlobal.GetSpreadInfo();
        if (generalizeCell != null && hostSpread != null)
        {
            SpreadMember member = mSpread.followers[index];
            generalizeCell.SetData(member, hostSpread.IsOnline(member.roleid));
        }
    }
}
