using System.Collections.Generic;
using LANRAREL.Common;

/// <summary>
/// One of the host's packs: a row of slots, each empty or holding one item (a stack). It follows
/// what the server says of the pack: whole contents, moves, swaps, sorts, puts and removals.
/// </summary>
public class UEInventory
{
    protected UEIvtrItem[] mItems = new UEIvtrItem[0];

    public IVTR_TYPE PackType { get; private set; }

    /// <summary>
    /// Counts the changes of the pack's contents, so that views can tell when to refresh.
    /// </summary>
    public int ChangeStamp { get; private set; }
    public int ItemChangeStamp { get; private set; }

    public bool Init(int size, IVTR_TYPE type)
    {
        PackType = type;
        mItems = new UEIvtrItem[size < 0 ? 0 : size];
        return true;
    }

    public int GetSize()
    {
        return mItems.Length;
    }

    public int GetEmptySlotNum()
    {
        int n = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] == null)
                n++;
        }
        return n;
    }

    public void Resize(int size)
    {
        if (size < 0)
            size = 0;
        UEIvtrItem[] items = new UEIvtrItem[size];
        for (int i = 0; i < items.Length && i < mItems.Length; i++)
        {
            items[i] = mItems[i];
        }
        mItems = items;
        UpdateNotify();
    }

    private bool IsValidSlot(int slot)
    {
        return slot >= 0 && slot < mItems.Length;
    }

    /// <summary>
    /// The item in slot, or null. With needDetail an item whose details have not come yet asks
    /// the server for them.
    /// </summary>
    public UEIvtrItem GetItem(int slot, bool needDetail = true)
    {
        if (!IsValidSlot(slot))
            return null;
        UEIvtrItem item = mItems[slot];
        if (needDetail && item != null && item.NeedDetail && !item.DetailDataReady)
        {
            item.GetDetailDataFromSev(PackType, slot);
        }
        return item;
    }

    /// <summary>
    /// Sets the slot's item; unfreeze frees the item of any operation it was waiting on.
    /// </summary>
    public void SetItem(int slot, UEIvtrItem item, bool unfreeze)
    {
        if (!IsValidSlot(slot))
            return;
        if (unfreeze && item != null)
        {
            item.Freeze(false);
        }
        mItems[slot] = item;
    }

    public void PutItem(int slot, UEIvtrItem item)
    {
        SetItem(slot, item, true);
        UpdateNotify();
    }

    public UEIvtrItem RemoveItem(int slot)
    {
        if (!IsValidSlot(slot))
            return null;
        UEIvtrItem item = mItems[slot];
        mItems[slot] = null;
        UpdateNotify();
        return item;
    }

    /// <summary>
    /// Takes count from the stack in slot; the slot empties when nothing is left.
    /// </summary>
    public void RemoveItem(int slot, int count)
    {
        UEIvtrItem item = GetItem(slot, false);
        if (item == null)
            return;
        item.Count -= count;
        if (item.Count <= 0)
        {
            mItems[slot] = null;
        }
        UpdateNotify();
    }

    /// <summary>
    /// Moves count from src to dst: onto an empty slot (the whole stack, or a split of it) or
    /// onto a stack of the same item.
    /// </summary>
    public void MoveItem(int src, int dst, int count)
    {
        UEIvtrItem from = GetItem(src, false);
        if (from == null || !IsValidSlot(dst) || src == dst || count <= 0)
            return;
        if (count > from.Count)
            count = from.Count;
        UEIvtrItem to = mItems[dst];
        if (to == null)
        {
            if (count == from.Count)
            {
                mItems[dst] = from;
                mItems[src] = null;
            }
            else
            {
                UEIvtrItem part = from.Clone();
                part.Count = count;
                from.Count -= count;
                mItems[dst] = part;
            }
        }
        else
        {
            to.Count += count;
            from.Count -= count;
            if (from.Count <= 0)
            {
                mItems[src] = null;
            }
        }
        from.Freeze(false);
        if (mItems[dst] != null)
        {
            mItems[dst].Freeze(false);
        }
        UpdateNotify();
    }

    public void SwapItem(int slot1, int slot2, bool unfreeze)
    {
        if (!IsValidSlot(slot1) || !IsValidSlot(slot2))
            return;
        UEIvtrItem item1 = mItems[slot1];
        SetItem(slot1, mItems[slot2], unfreeze);
        SetItem(slot2, item1, unfreeze);
        UpdateNotify();
        InventoryItemChange();
    }

    /// <summary>
    /// Carries out the server's sort: each item goes from its source slot to its destination.
    /// </summary>
    public void SortItem(List<SortIvtrItem> moves)
    {
        UEIvtrItem[] old = (UEIvtrItem[])mItems.Clone();
        for (int i = 0; i < moves.Count; i++)
        {
            if (IsValidSlot(moves[i].src))
                mItems[moves[i].src] = null;
        }
        for (int i = 0; i < moves.Count; i++)
        {
            if (IsValidSlot(moves[i].src) && IsValidSlot(moves[i].dst))
                mItems[moves[i].dst] = old[moves[i].src];
        }
        UnfreezeAllItems();
        UpdateNotify();
    }

    public void UnfreezeAllItems()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null)
                mItems[i].Freeze(false);
        }
    }

    /// <summary>
    /// Puts amount of the item into the stacks that can take it, then into empty slots.
    /// lastSlot and lastSlotNum give the last slot filled and what it holds. False when the pack
    /// could not take it all.
    /// </summary>
    public bool MergeItem(uint tid, uint expireDate, bool bind, int amount, ref int lastSlot, ref int lastSlotNum)
    {
        for (int i = 0; i < mItems.Length && amount > 0; i++)
        {
            UEIvtrItem item = mItems[i];
            if (item == null)
                continue;
            int added = item.MergeItem(tid, expireDate, bind, amount);
            if (added > 0)
            {
                amount -= added;
                lastSlot = i;
                lastSlotNum = item.Count;
            }
        }
        while (amount > 0)
        {
            int slot = SearchEmpty();
            if (slot < 0)
                break;
            UEIvtrItem item = UEIvtrItem.CreateItem(tid, expireDate, amount);
            if (item == null)
                break;
            item.SetBind(bind);
            if (item.PileLimit > 0 && item.Count > item.PileLimit)
            {
                item.Count = item.PileLimit;
            }
            amount -= item.Count;
            mItems[slot] = item;
            lastSlot = slot;
            lastSlotNum = item.Count;
        }
        UpdateNotify();
        InventoryItemChange();
        return amount <= 0;
    }

    public int GetItemNumBySlot(int slot)
    {
        UEIvtrItem item = GetItem(slot, false);
        return item == null ? 0 : item.Count;
    }

    public int GetItemTotalNum(uint tid)
    {
        int total = 0;
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
                total += mItems[i].Count;
        }
        return total;
    }

    /// <summary>
    /// The first slot holding tid, or -1.
    /// </summary>
    public int FindItem(uint tid)
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
                return i;
        }
        return -1;
    }

    public List<uint> GetAllItemSlotsByTid(uint tid)
    {
        List<uint> slots = new List<uint>();
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
                slots.Add((uint)i);
        }
        return slots;
    }

    public List<UEIvtrItem> GetAllItemsByTid(uint tid)
    {
        List<UEIvtrItem> items = new List<UEIvtrItem>();
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null && mItems[i].Tid == tid)
                items.Add(mItems[i]);
        }
        return items;
    }

    /// <summary>
    /// The highest slot holding an item, or -1 for an empty pack.
    /// </summary>
    public int GetLastItemSlot()
    {
        for (int i = mItems.Length - 1; i >= 0; i--)
        {
            if (mItems[i] != null)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The first empty slot, or -1 for a full pack.
    /// </summary>
    public int SearchEmpty()
    {
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] == null)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Replaces the contents with the server's list of the pack. content holds, for each item:
    /// int slot, uint tid, uint expire date, int count, uint bind state.
    /// </summary>
    public void ResetItems(int size, byte[] content)
    {
        ResetItems(size, content, false);
    }

    /// <summary>
    /// Like ResetItems, each item followed by its detail bytes.
    /// </summary>
    public void ResetWithDetailData(int size, byte[] content)
    {
        ResetItems(size, content, true);
    }

    private void ResetItems(int size, byte[] content, bool withDetail)
    {
        mItems = new UEIvtrItem[size < 0 ? 0 : size];
        if (content != null && content.Length > 0)
        {
            OctetsStream os = new OctetsStream(new Octets(content));
            while (!os.eos())
            {
                int slot = os.unmarshal_int();
                uint tid = os.unmarshal_uint();
                uint expire = os.unmarshal_uint();
                int count = os.unmarshal_int();
                uint state = os.unmarshal_uint();
                byte[] detail = withDetail ? os.unmarshal_bytes() : null;
                UEIvtrItem item = UEIvtrItem.CreateItem(tid, expire, count, detail);
                if (item == null || !IsValidSlot(slot))
                    continue;
                item.BindState = state;
                mItems[slot] = item;
            }
        }
        UpdateNotify();
        InventoryItemChange();
    }

    public void UpdateNotify(bool force = false)
    {
        ChangeStamp++;
    }

    /// <summary>
    /// Items came or went, as against a change of the items themselves.
    /// </summary>
    public void InventoryItemChange()
    {
        ItemChangeStamp++;
    }

    /// <summary>
    /// Tells in the chat that the player name took count of the item in slot.
    /// </summary>
    public void ShowRemoveItemChatMesseage(string name, int slot, int count)
    {
        UEIvtrItem item = GetItem(slot, false);
        string itemName = item == null ? string.Empty : item.GetNameWithColor();
        string msg = string.Format(UEGlobal.GetString("ITEM_TAKEN_BY_PLAYER"), name, itemName, count);
        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.GP_CHAT_SYSTEM);
    }
}
