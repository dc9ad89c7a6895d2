/*
 * Decides whether the league welfare red point shows and which buttons carry it. CanShow first
 * checks a level-limit entry from the first red-point config row, then asks the league skill
 * manager whether an award can be collected. SetRedPointBtns adds one button from each of five
 * dialogs, from the main screen down to the league skill dialog. UERedPointMan polls both methods
 * on its timed Tick, and the Yellow type returned here takes part in its per-button priority
 * merge.
 */
using System.Collections.Generic;
using UnityEngine;

//
// UERedPointLeagueWelfare
//
//================================
// UERedPointLeagueWelfare
//================================
public class UERedPointLeagueWelfare : UERedPointBase {

    public UERedPointLeagueWelfare() {
        
    }

    public override bool CanShow() {
        // 开启等级

        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        // The limit check runs only when the config list has a row and the host player exists.
        // With an empty list or no player it is skipped, and the result depends on the skill
        // manager alone.
        if ((uiDataList != null) && (uiDataList.Count > 0) && UEGlobal.GetHostPlayer() != null) {
            if (UEGlobal.IsLimited(uiDataList[0].league_skill_limit)) {
                return false;
            }
        }

        // When no league skill manager exists this returns false.
        return (UEGlobal.GetSkillLeagueMan() != null && UEGlobal.GetSkillLeagueMan().CanGetLeagueAward());
    }

    /// <summary>
    /// Each dialog is looked up on its own, so a dialog that is not present just drops its button
    /// and the others are still added.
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

        DlgLeagueInfoMain dlgLeagueInfoMain = UEGlobal.GetUIMan().GetDialog<DlgLeagueInfoMain>();
        if (dlgLeagueInfoMain != null) {
            AddBtn(dlgLeagueInfoMain.GetSkillTab());
        }

        DlgLeagueSkill dlgSkillLeague = UEGlobal.GetUIMan().GetDialog<DlgLeagueSkill>();
        if (dlgSkillLeague != null) {
            AddBtn(dlgSkillLeague.GetLeagueWelfareBtn);
        }
    }

    public override DlgButton.RedPointType GetRedPointType() {
        return DlgButton.RedPointType.Yellow;
    }
}
