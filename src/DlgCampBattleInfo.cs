/// <summary>
/// The camp battle: the host's camp, the way to join one while he has none (else to his camp's
/// battle), and to the camp's contributions.
/// </summary>
public class DlgCampBattleInfo : DlgPanel
{
    public UILabel _campLabel;
    public DlgButton _campButton;
    public DlgButton _infoButton;

    public override void OnInit()
    {
        base.OnInit();
        if (_campButton != null)
        {
            _campButton.SetOnClickCallback(OnCampClick);
        }
        if (_infoButton != null)
        {
            _infoButton.SetOnClickCallback(delegate { UEGlobal.GetUIMan().OpenDialog<DlgCampInfo>(false); });
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        RefreshCamp();
    }

    public void RefreshCamp()
    {
        if (_campLabel != null)
        {
            _campLabel.text = UECampBattleMan.GetCampName(UECampBattleMan.GetHostPlayerCamp());
        }
    }

    private void OnCampClick()
    {
        if (UECampBattleMan.GetHostPlayerCamp() == UECampBattleMan.CAMP_ENUM.NONE_CAMP)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgJoinTheCamp>(false);
        }
        else
        {
            UEGlobal.GetUIMan().OpenDialog<DlgTheCamp>(false);
        }
    }
}
