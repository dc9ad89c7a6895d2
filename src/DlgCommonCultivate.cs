public class DlgCommonCultivate : DlgPanel
{
    private UECommonCultivateDef.CultivateStorageType mStorageType;
    private int mFirstTab;

    /// <summary>
    /// Which cultivate storage the dialog shows, and the first-level tab of the window that opened it.
    /// </summary>
    public void Init(UECommonCultivateDef.CultivateStorageType storageType, int firstTab)
    {
        mStorageType = storageType;
        mFirstTab = firstTab;
    }

    public void BreakRe(bool upgrade_suc, long lib_id, long pack_id)
    {
    }

    public void UnlockRe(long lib_id, long pack_id)
    {
    }

    public void UpgradeRe(long lib_id, long pack_id, int train_index)
    {
    }
}
