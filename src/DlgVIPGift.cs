/// <summary>
/// The VIP gifts: the host's VIP level and cash added, and one cell a VIP level with a mark
/// when its gift is received.
/// </summary>
public class DlgVIPGift : DlgPanel
{
    public UILabel _vipLevelLabel;
    public UILabel _cashLabel;
    public DlgScrollView _giftView;

    public override void OnShow()
    {
        base.OnShow();
        UpDateUI();
    }

    public void UpDateUI()
    {
        UEHostVip vip = UEGlobal.GetVipInfo();
        if (vip == null)
        {
            return;
        }
        if (_vipLevelLabel != null)
        {
            _vipLevelLabel.text = vip.VipLevel.ToString();
        }
        if (_cashLabel != null)
        {
            _cashLabel.text = vip.CashAdd.ToString();
        }
        if (_giftView != null)
        {
            _giftView.Init(UIDataUtil.GetLstVip().Count, OnGiftCellCreate);
            _giftView.UpdateView();
        }
    }

    // VipGiftReceived holds one bit a VIP level.
    private void OnGiftCellCreate(DlgGridCell cell, int index)
    {
        UEHostVip vip = UEGlobal.GetVipInfo();
        UILabel level = cell.GetCellComponent<UILabel>(0);
        UISprite received = cell.GetCellComponent<UISprite>(1);
        if (level != null)
        {
            level.text = index.ToString();
        }
        if (received != null)
        {
            received.gameObject.SetActive(vip != null && (vip.VipGiftReceived & (1 << index)) != 0);
        }
    }
}
