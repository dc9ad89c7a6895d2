using System.Collections.Generic;

/// <summary>
/// A cultivation of the mounts (storage MOUNT) can take its next step. It marks the minion
/// buttons and the mount tab, as the mount points do.
/// </summary>
public class UERedPointCommonCultivateMount : UERedPointBase
{
    protected virtual UECommonCultivateDef.CultivateStorageType Storage
    {
        get { return UECommonCultivateDef.CultivateStorageType.MOUNT; }
    }

    public override bool CanShow()
    {
        List<UIDataRedPointLevel> uiDataList = UIDataUtil.GetLstRedPointLevel();
        if (uiDataList != null && uiDataList.Count > 0 && UEGlobal.IsLimited(uiDataList[0].mount_limit))
        {
            return false;
        }
        return UECommonCultivateUtil.HaveCultivateCanShowRed(Storage);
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
