/*
 * Shows a time-limited red point when the sacrifice manager reports its remaining-time warning. A
 * fixed limit id is checked first and hides the point when limited, and a missing manager also
 * gives false. The buttons are the main screen button, the main menu league button and cell 3 of
 * the league dialog's tab grid.
 */
using UnityEngine;

//
//
// UERedPointSacrifice
//
// 祭天红点
//
//
//================================
// 功能类：
//
// UI上所在的位置：联誉 主界面左上角 六宫卦图标 点击进入祭天届面 
//
// 条件：本周祭天可领取的战功
//
//================================
// UERedPointSacrifice
//================================
public class UERedPointSacrifice : UERedPointBase {

    public UERedPointSacrifice() {
        
    }

    public override bool CanShow() {
        if ( UEGlobal.IsLimited( 58 ) )
        {
            return false;
        }

        UESacrificeMan man = UEGlobal.GetSacrificeMan();
        if (man == null) {
            return false;
        }

        return man.IsRemainingTimeWarning();
    }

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
            AddBtn(dlgLeagueMain._gridViewTab.GetCell(3));
        }
    }

    /// <summary>
    /// LeagueWelfare returns Yellow for the same main screen and league menu buttons. On those
    /// shared buttons the manager keeps whichever showing type has the higher enum value.
    /// </summary>
    public override DlgButton.RedPointType GetRedPointType() {
        return DlgButton.RedPointType.TimeLimit;
    }
}
