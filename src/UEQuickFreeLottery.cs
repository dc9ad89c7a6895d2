/*
 * Prompt for a free lottery draw. It takes no data and its ID is always 0, so at most one is
 * queued. It shows while the player meets quick_action_lvl_free_lottery and a free draw is
 * available.
 */
using UnityEngine;

public class UEQuickFreeLottery : UEQuickActionBase
{
    public UEQuickFreeLottery(UEQuickActionMan quickActionMan) : base(UEQuickActionMan.ActionType.FREE_LOTTERY, quickActionMan)
    {
    }

    public override void DoAction()
    {
        DlgLottery dlg = UEGlobal.GetUIMan().OpenDialog<DlgLottery>(false);
        if (dlg != null)
        {
            dlg.ShowLotteryType(DlgLottery.SHOW_LOTTERY_TYPE.LUCK);
        }
    }

    public override bool CanShow()
    {
        if (UEDataUtil.GetSpecialIDConfig() != null && UEGlobal.GetHostPlayer() != null &&
            UEGlobal.GetHostPlayer().Level < UEDataUtil.GetSpecialIDConfig().quick_action_lvl_free_lottery)
        {
            return false;
        }
        return UEGlobal.GetLottery() != null && UEGlobal.GetLottery().CanFreeLottery();
    }
}
