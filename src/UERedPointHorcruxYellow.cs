/// <summary>
/// The yellow red point of Horcrux. It marks the main menu button; on what condition no code here
/// says (the horcrux templates hold no costs), so it never shows.
/// </summary>
public class UERedPointHorcruxYellow : UERedPointBase
{
    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
