//================================
// 功能类：充值福利
//
// UI上所在的位置：主界面菜单 福利按钮
//
// 条件：UERedPointMan.ShowNewRedPoint(WelfareRecharge)
//
//================================
// UERedPointNewWelfareRecharge
//================================
public class UERedPointNewWelfareRecharge : UERedPointNewBase {

    public UERedPointNewWelfareRecharge() {

    }

    /// <summary>
    /// Marks the same two buttons as the welfare point but keeps its own flag. Turning one point
    /// off through ShowRedPoint leaves the other point's flag as it was.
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
