using System.Collections.Generic;

public class DlgCommonCultivate : DlgPanel
{
    public DlgCommonCultivateInfo _cultivateInfo;

    private UECommonCultivateDef.CultivateStorageType mStorageType;
    private int mFirstTab;

    /// <summary>
    /// Which cultivate storage the dialog shows, and the first-level tab of the window that opened it.
    /// </summary>
    public void Init(UECommonCultivateDef.CultivateStorageType storageType, int firstTab)
    {
        mStorageType = storageType;
        mFirstTab = firstTab;

        // The cultivation shown is the first of the package templates of the storage.
        DataMan dataMan = UEGlobal.GetDataMan();
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        List<DATA_BASE> packages = dataMan == null ? new List<DATA_BASE>() : dataMan.GetDataByType(ID_SPACE.ID_SPACE_CONFIG, DATA_TYPE.DT_COMMON_CULTIVATE_PACKAGE_CONFIG);
        for (int i = 0; man != null && _cultivateInfo != null && i < packages.Count; i++)
        {
            COMMON_CULTIVATE_PACKAGE_CONFIG package = packages[i] as COMMON_CULTIVATE_PACKAGE_CONFIG;
            if (package != null && package.storage_type == (int)mStorageType)
            {
                _cultivateInfo.SetInfo(man.GetCultivateInfo(mStorageType, package.id));
                break;
            }
        }
    }

    public void BreakRe(bool upgrade_suc, long lib_id, long pack_id)
    {
        if (_cultivateInfo != null)
        {
            _cultivateInfo.BreakRe(upgrade_suc);
        }
        ShowCultivate(lib_id, pack_id);
    }

    public void UnlockRe(long lib_id, long pack_id)
    {
        ShowCultivate(lib_id, pack_id);
    }

    public void UpgradeRe(long lib_id, long pack_id, int train_index)
    {
        if (_cultivateInfo != null)
        {
            _cultivateInfo.UpgradeRe((uint)lib_id, (uint)pack_id, train_index);
        }
    }

    // Shows again the cultivate the answer is about, when it is of the storage shown.
    private void ShowCultivate(long lib_id, long pack_id)
    {
        UECommonCultivateMan man = UEGlobal.GetCommonCultivateMan();
        if (man == null || _cultivateInfo == null || UECommonCultivateMan.GetStorageType(lib_id) != mStorageType)
        {
            return;
        }
        _cultivateInfo.SetInfo(man.GetCultivateInfo(mStorageType, pack_id));
    }
}
