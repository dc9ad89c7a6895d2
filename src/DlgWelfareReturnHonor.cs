/// <summary>
/// The return welfare's honor: the honor the host holds.
/// </summary>
public class DlgWelfareReturnHonor : DlgPanel
{
    public UILabel _honorLabel;

    public override void OnShow()
    {
        base.OnShow();
        RefreshHonorInfo();
    }

    public void RefreshHonorInfo()
    {
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        if (_honorLabel != null && welfareMan != null)
        {
            _honorLabel.text = welfareMan.ReturnHonorInfo.ToString();
        }
    }
}
