public class DlgMountSealUpgrade : DlgPanel
{
    public enum SlotUpgradeResult
    {
        FAILED,
        SUCCESS,
    }

    public void OnSlotUpgradeMsg(SlotUpgradeResult res, UEGSS2CMountEquipSlotCultivateRe cmd)
    {
    }
}
