//================================
// 功能类：祭天
//
// UI上所在的位置：联誉 主界面左上角 六宫卦图标 点击进入祭天届面（与UERedPointSacrifice同）
//
// 条件：UERedPointMan.ShowNewRedPoint(Sacrifice)
//
//================================
// UERedPointNewSacrifice
//================================
public class UERedPointNewSacrifice : UERedPointNewBase {

    public UERedPointNewSacrifice() {

    }

    /// <summary>
    /// Marks the same main menu opener and league button as the league apply point. AddBtn removes
    /// duplicates only within this point's own list, so both points can mark one button.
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
            // Marks the cell at index 3 of the league window's tab grid. AddBtn ignores a null
            // cell.
            AddBtn(dlgLeagueMain._gridViewTab.GetCell(3));
        }
    }
}
