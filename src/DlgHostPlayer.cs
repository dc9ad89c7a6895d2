/// <summary>
/// The host's frame on the main UI: his name, level and VIP level.
/// </summary>
public class DlgHostPlayer : DlgChild
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _vipLabel;

    public override void OnShow()
    {
        base.OnShow();
        if (_nameLabel != null)
        {
            _nameLabel.text = UEGlobal.GetHostPlayerName();
        }
        if (_levelLabel != null)
        {
            _levelLabel.text = UEGlobal.GetHostPlayerLevel().ToString();
        }
        UpdateVip();
    }

    public void UpdateVip()
    {
        if (_vipLabel != null)
        {
            _vipLabel.text = UEGlobal.GetHostVipLevel().ToString();
        }
    }
}
