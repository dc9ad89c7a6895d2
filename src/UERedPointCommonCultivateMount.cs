/// <summary>
/// A cultivation of the mounts (storage MOUNT) can take its next step. It marks the minion
/// buttons and the mount tab, as the mount points do.
/// </summary>
public class UERedPointCommonCultivateMount : UERedPointCommonCultivate
{
    protected override UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.MOUNT; }
    }

    protected override int LevelLimit(UIDataRedPointLevel level)
    {
        return level.mount_limit;
    }

    protected override void SetRedPointBtns()
    {
        base.SetRedPointBtns();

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
