//================================
// 功能类：随从激活
//
// UI上所在的位置：主界面菜单 随从按钮，随从界面 随从页签
//
// 条件：背包里有可激活随从的灵石
//
//================================
// UERedPointActiveServant
//================================
public class UERedPointActiveServant : UERedPointBase {

    public UERedPointActiveServant() {

    }

    public override bool CanShow() {
        // Shows whenever UEServantUitl.CheckCanActiveServant says so, with no level gate checked
        // here.
        return UEServantUitl.CheckCanActiveServant();
    }

    /// <summary>
    /// Each dialog is marked only while it is open. AddBtn drops null buttons and duplicates, so a
    /// null servant tab from an open minion dialog is simply skipped.
    /// </summary>
    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu._minionButton);
        }

        DlgMinionMain dlgMinion = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (dlgMinion != null) {
            AddBtn(dlgMinion.GetServantTab());
        }
    }
}
