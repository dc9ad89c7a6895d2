/// <summary>
/// A pack the host carries items in (as against the equipment worn): it can tell whether it has
/// room for more of an item.
/// </summary>
public class UENormalPack : UEInventory
{
    public int GetEmptySlotNum()
    {
        int num = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] == null)
                num++;
        }
        return num;
    }

    /// <summary>
    /// True when the stacks of the item and the empty slots can take amount more.
    /// </summary>
    public bool CanAddItem(int idItem, int amount)
    {
        UEIvtrItem sample = UEIvtrItem.CreateItem((uint)idItem, 0, 1);
        if (sample == null)
            return false;
        int pileLimit = sample.PileLimit > 0 ? sample.PileLimit : 1;
        int room = GetEmptySlotNum() * pileLimit;
        for (int i = 0; i < mItems.Length && room < amount; i++)
        {
            UEIvtrItem item = mItems[i];
            if (item != null && item.Tid == (uint)idItem && item.Count < pileLimit)
                room += pileLimit - item.Count;
        }
        return room >= amount;
    }
}
