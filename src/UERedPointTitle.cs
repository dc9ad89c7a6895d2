//================================
// 功能类：称号
//
// UI上所在的位置：主界面菜单 称号按钮
//
// 条件：UERedPointMan.ShowNewRedPoint(Title)
//
//================================
// UERedPointTitle
//================================
public class UERedPointTitle : UERedPointNewBase {

    public UERedPointTitle() {

    }

    /// <summary>
    /// Each dialog adds its button only while it exists, so a dialog not yet created adds nothing.
    /// The other dialog's button is still added, and the two dialogs are checked independently.
    /// </summary>
    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu.ButtonTitle);
        }
    }
}
