/// <summary>
/// The red point of the equip soul inlay. It marks the equipment button and the equip soul tab; on
/// what condition no code here says, so it never shows.
/// </summary>
public class UERedPointEquipSoulInlay : UERedPointBase
{
    protected override void SetRedPointBtns()
    {
        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null)
        {
            AddBtn(dlgMainMenu._equipButton);
        }

        DlgEquipMain dlgEquip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
        if (dlgEquip != null)
        {
            AddBtn(dlgEquip.GetTabCell(DlgEquipMain.ChildPanelEnum.equipSoul));
        }
    }
}
