/*
 * Reports whether the seven-day welfare activity has an award not yet collected, and false when
 * the welfare manager or the activity is missing.
 */
using UnityEngine;


//
//
// UERedPointSevenDays
//
// 七天奖励红点
//
//
//================================
// 功能类：
//
// UI上所在的位置：主界面-福利按钮-他人
//
// 条件：全民福利，可领取的奖励
//
//================================
// UERedPointSevenDays
//================================
public class UERedPointSevenDays : UERedPointBase {

    public UERedPointSevenDays() {
        
    }

    public override bool CanShow() {
        if (UEGlobal.GetWelfareMan() != null) {
            UEWelfareActivity activity = UEGlobal.GetWelfareMan().GetSevenDayActivity();
            if (activity != null) {
                return activity.HasUngetedAward();
            }
        }
        return false;
    }

    /// <summary>
    /// No button is added. If UERedPointMan.Tick gets an empty list from this point, it skips the
    /// point without calling CanShow.
    /// </summary>
    protected override void SetRedPointBtns() {
        // 七天红点冗余了，目前使用的是点击主界面福利按钮的红点处理功能
        // see: UERedPointMan -> UERedPointWelfareOther
    }

    public override DlgButton.RedPointType GetRedPointType() {
        return DlgButton.RedPointType.Yellow;
    }
}
