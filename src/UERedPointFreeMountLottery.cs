/// <summary>
/// The mount draw has a free draw. It marks the minion buttons and the mount tab, as the mount
/// points do.
/// </summary>
public class UERedPointFreeMountLottery : UERedPointBase
{
    public override bool CanShow()
    {
        UELottery lottery = UEGlobal.GetLottery();
        return lottery != null && lottery.CanFreeLottery(UELottery.FUND_TYPE.MOUNT);
    }

    protected override void SetRedPointBtns()
    {
        DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlgMain != null)
        {
            AddBtn(dlgMain._openMainButtons);
        }

        DlgMainMenu dlgMainMenu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (dlgMainMenu != null)
        {
            AddBtn(dlgMainMenu._minionButton);
        }

        DlgMinionMain dlgMinion = UEGlobal.GetUIMan().GetDialog<DlgMinionMain>();
        if (dlgMinion != null && dlgMinion._gridViewTab != null)
        {
            AddBtn(dlgMinion._gridViewTab.GetCell(DlgMinionMain.MOUNT_TAB));
        }
    }
}
