public class DlgEquipUpgrade : DlgPanel
{
    public void PackItemSwap(IVTR_TYPE location1, int index1, IVTR_TYPE location2, int index2)
    {
    }

    public void UpgradeBack(IVTR_TYPE inventoryIndex, int slot, int level)
    {
    }
}
