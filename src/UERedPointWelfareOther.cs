//================================
// 功能类：其他福利（开服活动、回购）
//
// UI上所在的位置：主界面菜单 福利按钮
//
// 条件：开服活动或回购活动有可领的奖励
//
//================================
// UERedPointWelfareOther
//================================
public class UERedPointWelfareOther : UERedPointBase {

    public UERedPointWelfareOther() {

    }

    /// <summary>
    /// The open-server activity is asked first, and a reward there returns at once. The buy-back
    /// activity is asked only when the first has no reward. A missing activity counts as having no
    /// reward.
    /// </summary>
    public override bool CanShow() {
        UEWelfareMan man = UEGlobal.GetWelfareMan();
        if (man == null) {
            return false;
        }

        UEWelfareActivity openServer = man.GetOpenServerActivity();
        if (openServer != null && openServer.HasCanShowAward()) {
            return true;
        }

        UEWelfareActivityBuyBack buyBack = man.GetBuyBackActivity();
        return buyBack != null && buyBack.HasCanShowAward();
    }

    /// <summary>
    /// This marks the main dialog's _openMainButtons and the menu's welfare button, each only while
    /// its own dialog exists.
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

    /// <summary>
    /// This point asks its buttons for a yellow mark rather than the type the base class gives.
    /// </summary>
    public override DlgButton.RedPointType GetRedPointType() {
        return DlgButton.RedPointType.Yellow;
    }
}
