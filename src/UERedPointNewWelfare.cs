//================================
// 功能类：福利
//
// UI上所在的位置：主界面菜单 福利按钮
//
// 条件：UERedPointMan.ShowNewRedPoint(Welfare)
//
//================================
// UERedPointNewWelfare
//================================
public class UERedPointNewWelfare : UERedPointNewBase {

    public UERedPointNewWelfare() {

    }

    /// <summary>
    /// Marks the main menu opener and the welfare button while their dialogs are open. Whether they
    /// show depends only on the flag passed to ShowRedPoint, not on any welfare state checked here.
    /// </summary>
    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu._welfareButton);
        }
    }
}
