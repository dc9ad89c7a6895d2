/// <summary>
/// The host's frame on the main UI: his name, level, VIP level, HP and MP; a tap on it opens his props.
/// </summary>
public class DlgHostPlayer : DlgChild
{
    /// <summary>
    /// OnShow fills the name, the VIP level, the level and both bars. Tick then refreshes only the
    /// level and the bars, so the name and VIP level change only when the frame is shown again or
    /// when UpdateVip is called.
    /// </summary>
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _vipLabel;
    public UISlider _hpBar;
    public UILabel _hpLabel;
    public UISlider _mpBar;
    public UILabel _mpLabel;

    public override void OnShow()
    {
        base.OnShow();
        if (_nameLabel != null)
        {
            _nameLabel.text = UEGlobal.GetHostPlayerName();
        }
        UpdateLevel();
        UpdateVip();
        UpdateHpMp();
    }

    protected override void Tick()
    {
        base.Tick();
        UpdateLevel();
        UpdateHpMp();
    }

    void UpdateLevel()
    {
        if (_levelLabel != null)
        {
            _levelLabel.text = UEGlobal.GetHostPlayerLevel().ToString();
        }
    }

    public void UpdateHpMp()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            // Without a host player, both bars and their labels keep their last values.
            return;
        }
        SetBar(_hpBar, _hpLabel, host.CurHP, host.MaxHP);
        SetBar(_mpBar, _mpLabel, host.CurMP, host.MaxMP);
    }

    void SetBar(UISlider bar, UILabel label, int cur, int max)
    {
        if (bar != null)
        {
            // For example, cur 150 and max 600 gives 0.25. A max of zero gives an empty bar
            // instead of a division by zero.
            bar.value = max > 0 ? (float)cur / max : 0f;
        }
        if (label != null)
        {
            label.text = cur + "/" + max;
        }
    }

    void OnClick()
    {
        DlgObserveMain.OpenProps(DlgPlayerProp.PropDisplayMode.Host);
    }

    public void UpdateVip()
    {
        if (_vipLabel != null)
        {
            _vipLabel.text = UEGlobal.GetHostVipLevel().ToString();
        }
    }
}
