/// <summary>
/// The servants' main page: how many servants stand summoned of the places open.
/// </summary>
public class DlgServantMain : DlgPanel
{
    public UILabel _summonLabel;

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (_summonLabel != null && hostServant != null)
        {
            _summonLabel.text = hostServant.GetCurSummonNum() + "/" + hostServant.SummonLocationNum;
        }
    }
}
