/*
 * Shows a yellow red point along the welfare path, from the main screen and the main menu welfare
 * button to the welfare dialog's sign-in tab. CanShow is true when signing in today is possible or
 * the accumulated sign-in activity has an award not yet collected.
 */
using System.Collections.Generic;
using UnityEngine;

//
// UERedPointSignIn
//
// 签到补签有奖励可领取
//
//
//==================
// 功能类：签到补签有奖励可领取
//
// UI上所在的位置：主界面福利，福利界面上签到按钮，签到界面
//
// 条件：有可补签天数 或者 有可领取的累计签到奖励
//
//================================
// UERedPointSignIn
//================================
public class UERedPointSignIn : UERedPointBase {

    public UERedPointSignIn() {
        
    }

    public override bool CanShow() {

        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        // The limit gate applies only when a config row and a host player exist; otherwise it is
        // skipped.
        if ((uiDataList != null) && (uiDataList.Count > 0) && UEGlobal.GetHostPlayer() != null) {
            if (UEGlobal.IsLimited(uiDataList[0].welfare_sign_in)) {
                return false;
            }
        }

        if (UEGlobal.GetWelfareMan() != null) {
            UEWelfareActivity activity = UEGlobal.GetWelfareMan().GetAccSignInActivity();
            if (activity != null) {
                // CanSignInToday is checked only when the accumulated activity exists. Without
                // that activity the result is false even if signing in today is possible.
                return UEGlobal.GetWelfareMan().CanSignInToday() || activity.HasUngetedAward();
            }
        }

        return false;
    }

    protected override void SetRedPointBtns() {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null) {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null) {
            AddBtn(dlgMainMenu._welfareButton);
        }

        DlgWelfare dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfare>();
        if (dlgWelfare != null) {
            AddBtn(dlgWelfare.GetSignInTab());
        }
    }

    public override DlgButton.RedPointType GetRedPointType() {
        return DlgButton.RedPointType.Yellow;
    }
}
