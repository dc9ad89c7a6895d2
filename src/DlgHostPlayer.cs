/// <summary>
/// The host's frame on the main UI: his VIP level.
/// </summary>
public class DlgHostPlayer : DlgChild
{
    public UILabel _vipLabel;

    public override void OnShow()
    {
        base.OnShow();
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
