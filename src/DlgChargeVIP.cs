/// <summary>
/// The VIP tab of the charge window: the host's VIP level and the way to its gifts.
/// </summary>
public class DlgChargeVIP : DlgPanel
{
    public UILabel _vipLevelLabel;
    public DlgButton _giftButton;

    public override void OnInit()
    {
        base.OnInit();
        _giftButton.SetOnClickCallback(delegate () { UEGlobal.GetUIMan().OpenDialog<DlgVIPGift>(false); });
    }

    protected override void Tick()
    {
        base.Tick();
        UEHostVip vip = UEGlobal.GetVipInfo();
        _vipLevelLabel.text = string.Format(UEGlobal.GetString("VIP_LEVEL"), vip == null ? 0 : vip.VipLevel);
    }
}
