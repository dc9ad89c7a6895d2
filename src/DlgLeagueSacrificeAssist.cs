/// <summary>
/// A league member's call for help with his sacrifice: his name, the item and count his altar asks
/// for, and the helps the host has left today. The help button helps him.
/// </summary>
public class DlgLeagueSacrificeAssist : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _itemLabel;
    public UILabel _countLabel;
    public UILabel _helpTimeLabel;
    public DlgButton _helpButton;

    /// <summary>
    /// Kept from SetHelpInfo and sent back by the help button, so SetHelpInfo must run before the
    /// button is clicked.
    /// </summary>
    private long mTargetRid;
    /// <summary>
    /// Passed unchanged to HelpSacrifice together with the target.
    /// </summary>
    private int mToken;

    public override void OnInit()
    {
        base.OnInit();
        if (_helpButton != null)
        {
            _helpButton.SetOnClickCallback(OnHelpClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshHelpTime();
    }

    public void RefreshHelpTime()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESacrificeMan sacrificeMan = UEGlobal.GetSacrificeMan();
        if (_helpTimeLabel != null && host != null && sacrificeMan != null)
        {
            // For example, a maximum of 5 with 2 used shows "3/5". With 7 used, left is -7+5 = -2,
            // which is shown as 0, giving "0/5".
            int left = sacrificeMan.GetMaxHelpNum() - host.HelpSacrificeTime;
            _helpTimeLabel.text = string.Format("{0}/{1}", left < 0 ? 0 : left, sacrificeMan.GetMaxHelpNum());
        }
    }

    /// <summary>
    /// Stores the request for OnHelpClick and fills the labels from the sacrifice config. A missing
    /// config leaves the item and count labels empty.
    /// </summary>
    public void SetHelpInfo(long target_rid, int sacrifice_tid, int token, byte altar_id)
    {
        mTargetRid = target_rid;
        mToken = token;

        DATA_TYPE dataType;
        SACRIFICE_CONFIG config = UEGlobal.GetDataMan().GetData((uint)sacrifice_tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SACRIFICE_CONFIG;
        if (_nameLabel != null)
        {
            _nameLabel.text = UEGlobal.GetPlayerName(target_rid, false);
        }
        if (_itemLabel != null)
        {
            _itemLabel.text = config != null && config.info != null ? UEDataUtil.GetItemName((uint)config.info.ItemId) : string.Empty;
        }
        if (_countLabel != null)
        {
            _countLabel.text = config != null && config.info != null ? config.info.ItemCount.ToString() : string.Empty;
        }
        // Also updated here, because help info can arrive while the panel is already showing.
        RefreshHelpTime();
    }

    private void OnHelpClick()
    {
        // Sends the help without checking the helps left, then closes the panel.
        UEC2SDlv.HelpSacrifice(mTargetRid, mToken);
        Close();
    }
}
