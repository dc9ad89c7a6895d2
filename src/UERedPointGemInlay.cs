//================================
// 功能类：宝石镶嵌
//
// UI上所在的位置：装备界面 宝石页签
//
// 条件：宝石界面算出有宝石可镶嵌，记在GEM_INLAY_RED
//
//================================
// UERedPointGemInlay
//================================
public class UERedPointGemInlay : UERedPointBase {

    /// <summary>
    /// Static and only read in this class, so every instance shows the same state. The point stays
    /// at whatever value other code last wrote.
    /// </summary>
    public static bool GEM_INLAY_RED;

    public UERedPointGemInlay() {

    }

    public override bool CanShow() {
        return GEM_INLAY_RED;
    }

    protected override void SetRedPointBtns() {
        // The gem tab is marked only while the equipment dialog is open.
        DlgEquipMain dlgEquip = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
        if (dlgEquip != null) {
            AddBtn(dlgEquip.GetTabCell(DlgEquipMain.ChildPanelEnum.gem));
        }
    }
}
