/// <summary>
/// The horcruxes opened with the host's level, shown as UERedPointMan.ShowNewRedPoint is told. It
/// marks the main menu button.
/// </summary>
public class UERedPointNewHorcrux : UERedPointNewBase
{
    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }
    }
}
