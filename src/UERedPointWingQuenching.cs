/// <summary>
/// A wing can be quenched (as the wing window checks for all wings). It marks the main menu
/// button; the wing window marks its own tabs.
/// </summary>
public class UERedPointWingQuenching : UERedPointBase
{
    public override bool CanShow()
    {
        if (UEGlobal.IsLimited(73))
        {
            return false;
        }
        UEHostUser user = UEGlobal.GetHostUser();
        if (UEGlobal.GetHostPlayer() == null || user == null || user.HostWing == null)
        {
            return false;
        }
        return user.HostWing.GetCanQuenchingNum(WING_UI_TYPE.All) > 0 && user.HostWing.isWingCanQuenching(5179);
    }

    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }
    }
}
