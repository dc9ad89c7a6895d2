/// <summary>
/// The host's information: his PK value and his PK mask (the PVP model).
/// </summary>
public class DlgHostInfo : DlgPanel
{
    public UILabel _pkValueLabel;
    public UILabel _pvpModelLabel;

    public override void OnShow()
    {
        base.OnShow();
        RefreshPkValue();
        RefreshPVPModel();
    }

    public void RefreshPkValue()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (_pkValueLabel != null && host != null)
        {
            _pkValueLabel.text = host.PKValue.ToString();
        }
    }

    public void RefreshPVPModel()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (_pvpModelLabel != null && host != null)
        {
            _pvpModelLabel.text = host.GetCurPKMask().ToString();
        }
    }
}
