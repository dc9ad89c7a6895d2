/// <summary>
/// The red point of the equipment compose. It marks the equipment button; on what condition no code
/// here says, so it never shows.
/// </summary>
public class UERedPointEquipCompose : UERedPointBase
{
    protected override void SetRedPointBtns()
    {
        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null)
        {
            AddBtn(dlgMainMenu._equipButton);
        }
    }
}
