//================================
// 功能类：行会申请
//
// UI上所在的位置：主界面菜单 行会按钮，行会界面 行会页签
//
// 条件：UERedPointMan.ShowNewRedPoint(LeagueApply)，有人申请入会
//
//================================
// UERedPointNewLeagueApply
//================================
public class UERedPointNewLeagueApply : UERedPointNewBase {

    public UERedPointNewLeagueApply() {

    }

    /// <summary>
    /// Marks up to three buttons, each only while its dialog is open. Visibility comes only from
    /// the flag set through ShowRedPoint, so these buttons show the point together or not at all.
    /// </summary>
    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu.ButtonLeague);
        }

        DlgLeagueMain dlgLeagueMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueMain>();
        if (dlgLeagueMain != null) {
            AddBtn(dlgLeagueMain.GetLeagueTab());
        }
    }
}
