/*
 * Holds the host's five item containers, three UENormalPack bags plus the Equipment and TempPack
 * inventories, and sends every per-pack request through GetPack, which maps an IVTR_TYPE to one of
 * them or to null. Construct the set, then call Init before use, because Init gives each container
 * its type and starting argument; Release drops the containers, after which GetPack yields null.
 * Lookups such as FindItem, GetItemNum and GetItem walk pack types in enum order and stop at the
 * first hit. Arranging a pack first plans stack merges and plans a sort by Tid only if no merge is
 * needed; either plan is sent to the server as one command and is not applied locally. Pickup
 * messages from the server are merged into the target pack, checked against the server's slot
 * data, and then passed on to notifications and dialogs.
 */
using System;
using System.Collections.Generic;

public class UEHostPackSet
{
    public UENormalPack EquipPack { get; private set; }
    public UENormalPack NormalPack { get; private set; }
    public UENormalPack MinionPack { get; private set; }
    public UEInventory Equipment { get; private set; }
    public UEInventory TempPack { get; private set; }

    /// <summary>
    /// Slot indices currently locked, shared by all packs. LockPackLine fills it and
    /// ClearPackLockLine empties it. Release does not clear it.
    /// </summary>
    public List<int> PackLockState { get; private set; }

    /// <summary>
    /// Slots per pack line. LockPackLine multiplies a line count by this value to get how many
    /// leading slot indices to touch.
    /// </summary>
    public const int PACK_LINE_LEN = 6;

    /// <summary>
    /// Upper bound, taken as an int, for the IVTR_TYPE loops in FindItem and GetItemNum. Enum
    /// values at or above it are never scanned.
    /// </summary>
    private const int PACK_TYPE_COUNT = 5;

    /// <summary>
    /// Only allocates empty containers. Call Init before the packs are used.
    /// </summary>
    public UEHostPackSet()
    {
        EquipPack = new UENormalPack();
        NormalPack = new UENormalPack();
        MinionPack = new UENormalPack();
        Equipment = new UEInventory();
        TempPack = new UEInventory();

        PackLockState = new List<int>();
    }

    /// <summary>
    /// Always returns true. The first argument differs per container: 0 for the three bags, 10 for
    /// Equipment and 4 for TempPack. The second argument binds each container to the IVTR_TYPE that
    /// GetPack later maps back to it.
    /// </summary>
    public bool Init()
    {
        EquipPack.Init(0, IVTR_TYPE.IVTR_EQUIP_PACK);
        NormalPack.Init(0, IVTR_TYPE.IVTR_NORMAL_PACK);
        MinionPack.Init(0, IVTR_TYPE.IVTR_MINION_PACK);

        //must load tid first
        Equipment.Init(10, IVTR_TYPE.IVTR_EQUIPMENT);
        TempPack.Init(4, IVTR_TYPE.IVTR_TEMPPACK);

        return true;
    }

    /// <summary>
    /// After this, GetPack returns null for every type, so the lookups that null-check the pack
    /// just report nothing found. PackLockState is left as it is.
    /// </summary>
    public void Release()
    {
        EquipPack = null;
        NormalPack = null;
        MinionPack = null;
        Equipment = null;
        TempPack = null;
    }

    /// <summary>
    /// Central mapping from pack type to container. The UENormalPack properties are returned as
    /// UEInventory. Any IVTR_TYPE without a case, including IVTR_INVALID, gives null, and every
    /// caller that checks for null treats that as failure.
    /// </summary>
    public UEInventory GetPack(IVTR_TYPE packType)
    {
        UEInventory pack = null;
        switch (packType)
        {
            case IVTR_TYPE.IVTR_EQUIP_PACK:
                {
                    pack = EquipPack;
                    break;
                }
            case IVTR_TYPE.IVTR_NORMAL_PACK:
                {
                    pack = NormalPack;
                    break;
                }
            case IVTR_TYPE.IVTR_MINION_PACK:
                {
                    pack = MinionPack;
                    break;
                }
            case IVTR_TYPE.IVTR_EQUIPMENT:
                {
                    pack = Equipment;
                    break;
                }
            case IVTR_TYPE.IVTR_TEMPPACK:
                {
                    pack = TempPack;
                    break;
                }
            default: pack = null;
                break;
        }
        return pack;
    }

    /// <summary>
    /// Asks the item in the given slot to fetch its detail data from the server. An unknown pack
    /// type or an empty slot is silently ignored.
    /// </summary>
    public void RetrieveDetailFromServ(IVTR_TYPE packType, int slot)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null)
        {
            return;
        }

        UEIvtrItem item = pack.GetItem(slot);
        if (item != null)
        {
            item.GetDetailDataFromSev(packType, slot);
        }
    }

    /// <summary>
    /// Walks pack types from IVTR_NORMAL_PACK upward while the int value stays below
    /// PACK_TYPE_COUNT, skips types GetPack does not know, and returns the first pack and slot
    /// holding the Tid. On failure the out values stay IVTR_INVALID and 0.
    /// </summary>
    public bool FindItem(uint tid, out IVTR_TYPE packType, out int slot)
    {
        packType = IVTR_TYPE.IVTR_INVALID;
        slot = 0;

        // A Tid of 0 is never searched, so it always reports not found.
        if (tid == 0)
        {
            return false;
        }

        for (IVTR_TYPE i = IVTR_TYPE.IVTR_NORMAL_PACK; (int)i < PACK_TYPE_COUNT; ++i)
        {
            UEInventory pack = GetPack(i);
            if (pack != null)
            {
                int foundSlot = pack.FindItem(tid);
                if (foundSlot >= 0)
                {
                    packType = i;
                    slot = foundSlot;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Convenience overload that throws away the pack type and slot.
    /// </summary>
    public bool FindItem(uint tid)
    {
        IVTR_TYPE packType;
        int slot;
        return FindItem(tid, out packType, out slot);
    }

    /// <summary>
    /// Returns the total count inside the first pack, in enum order, that holds the Tid. Counts in
    /// later packs are not added. For example, 3 in the normal pack and 2 in a later pack gives 3.
    /// </summary>
    public int GetItemNum(uint tid, bool includeEquipment = true)
    {
        if (tid == 0)
        {
            return 0;
        }

        for (IVTR_TYPE i = IVTR_TYPE.IVTR_NORMAL_PACK; (int)i < PACK_TYPE_COUNT; ++i)
        {
            // With includeEquipment false, the IVTR_EQUIPMENT container is left out of the scan,
            // so a Tid held only there yields 0.
            if (!includeEquipment && i == IVTR_TYPE.IVTR_EQUIPMENT)
            {
                continue;
            }
            UEInventory pack = GetPack(i);
            if (pack != null)
            {
                int foundSlot = pack.FindItem(tid);
                if (foundSlot >= 0)
                {
                    return pack.GetItemTotalNum(tid);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Resolves the Tid with FindItem and returns the item object from the first matching pack and
    /// slot, or null.
    /// </summary>
    public UEIvtrItem GetItem(uint tid)
    {
        IVTR_TYPE packType;
        int slot;
        if (FindItem(tid, out packType, out slot))
        {
            UEInventory pack = GetPack(packType);
            if (pack != null)
            {
                return pack.GetItem(slot);
            }
        }
        return null;
    }

    /************************************************************************/
    /* 2014-11-15 添加FreezeItem函数
    /************************************************************************/
    public bool FreezeItem(IVTR_TYPE packType, int index, bool isFreeze)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null)
        {
            return false;
        }

        UEIvtrItem item = pack.GetItem(index);

        if (item == null)
        {
            return false;
        }
        item.Freeze(isFreeze);
        pack.UpdateNotify();
        return true;
    }
    /// <summary>
    /// Same result as pack.GetItem(index), with null for an unknown pack type.
    /// </summary>
    public UEIvtrItem GetItem(IVTR_TYPE packType, int index)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null)
        {
            return null;
        }

        UEIvtrItem item = pack.GetItem(index);
        if (item == null)
        {
            return null;
        }

        return item;
    }

    /// <summary>
    /// Only EquipPack's CanAddItem decides the result. The other containers are not consulted.
    /// </summary>
    public bool CanTakeItem(int idItem, int amount)
    {
        bool canTake = false;
        if (EquipPack.CanAddItem(idItem, amount))
        {
            canTake = true;
        }
        return canTake;
    }

    /// <summary>
    /// amount is a holding cap, and 0 or below means no cap. The held count sums EquipPack,
    /// Equipment and TempPack and must stay strictly below the cap: with a cap of 3, holding 2 + 0
    /// + 1 = 3 returns false.
    /// </summary>
    public bool CanTakeMaxHoldItem(uint idItem, int amount)
    {
        if (amount <= 0)
        {
            // No limit.
            return true;
        }
        int nHoldNum = EquipPack.GetItemTotalNum(idItem);
        nHoldNum += Equipment.GetItemTotalNum(idItem);
        nHoldNum += TempPack.GetItemTotalNum(idItem);
        return nHoldNum < amount;
    }

    /// <summary>
    /// Order matters: a missing or zero-size pack fails first, then the cooldown, then any frozen
    /// item. After that a merge is tried and a sort runs only when the merge plan is empty, so one
    /// call sends at most one of the two commands.
    /// </summary>
    public bool ArrangeInventory(IVTR_TYPE packType)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null || pack.GetSize() <= 0)
        {
            return false;
        }

        // Check cool time for the operation.
        if (IsArrangeCoolingdown())
        {
            // 背包整理尚在冷却中
            UEGlobal.ShowNotify(UEGlobal.GetString("ARRANGE_PACK_COOLDOWN"), DlgTipMan.MessageType.ERROR);
            return false;
        }

        // Frozen marks an item already inside a pending operation, such as an earlier merge that
        // froze the whole pack. Arranging is refused until those items are unfrozen.
        for (int i = 0; i < pack.GetSize(); ++i)
        {
            UEIvtrItem frozenItem = pack.GetItem(i);
            if (frozenItem != null && frozenItem.Frozen)
            {   // if item is at least one in an operation
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_ARRANGE"), DlgTipMan.MessageType.ERROR);
                return false;
            }
        }

        if (MergeInventory(packType))
        {
            return true;
        }
        return SortInventory(packType);
    }

    /// <summary>
    /// Treats the arrange action as cooling down if cool-time entry 10 or 11 is missing or still
    /// has time left. With no cool-time manager at all, it reports not cooling down.
    /// </summary>
    public bool IsArrangeCoolingdown()
    {
        UEHostCoolTime coolTimeMan = UEGlobal.GetCoolTimeMan();
        if (coolTimeMan == null)
        {
            return false;
        }
        UEHostCoolTime.CoolTime cool = coolTimeMan.GetCoolTime(10);
        if (cool == null || cool.CurTime > 0)
        {
            return true;
        }
        cool = coolTimeMan.GetCoolTime(11);
        if (cool == null || cool.CurTime > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Plans a reorder of slots 0 through the last occupied slot by Tid and sends it as a list of
    /// source and destination pairs. The local pack is not changed here.
    /// </summary>
    public bool SortInventory(IVTR_TYPE packType)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null || pack.GetSize() <= 0)
        {
            return false;
        }

        // Collect items.
        List<IvtrItemWrapper> ori = new List<IvtrItemWrapper>();
        // Both lists share the same wrappers. ori keeps the slot order and toSort is reordered,
        // and each wrapper's slotOri remembers where its item started.
        List<IvtrItemWrapper> toSort = new List<IvtrItemWrapper>();
        for (int i = 0; i < pack.GetLastItemSlot() + 1; ++i)
        {
            UEIvtrItem item = pack.GetItem(i);
            IvtrItemWrapper itemWrap = new IvtrItemWrapper(item, i);
            ori.Add(itemWrap);
            toSort.Add(itemWrap);
        }

        // Sort by id.
        toSort.Sort(IvtrItemWrapper.Compare);

        List<UEC2SCmd.SortIvtrInfo> reqParam = new List<UEC2SCmd.SortIvtrInfo>();
        // Example: slots [tid 5, empty, tid 3] sort to [tid 3 from slot 2, tid 5 from slot 0,
        // empty from slot 1], which gives the pairs 2→0 and 0→1. The empty wrapper then ends the
        // loop.
        for (int i = 0; i < toSort.Count; ++i)
        {
            IvtrItemWrapper itemWrap = toSort[i];
            int aimSlot = i;
            int curSlot = itemWrap.slotOri;
            if (curSlot == aimSlot)
            {
                // No need to sort. This can be saved.
                continue;
            }

            // Empty wrappers sort to the end, so once one is reached, every wrapper after it is
            // empty too and needs no move request.
            if (itemWrap.item == null)
            {
                // Reduce request number.
                break;
            }

            UEC2SCmd.SortIvtrInfo info = new UEC2SCmd.SortIvtrInfo();
            // Slot indices are narrowed to ushort for the request structure.
            info.src_index = (ushort)curSlot;
            info.dst_index = (ushort)aimSlot;
            reqParam.Add(info);
        }

        UEC2SCmd.CmdSortInventory(packType, reqParam);
        return true;
    }

    /// <summary>
    /// Plans stack merges on a simulated count table without touching the items. It returns true
    /// only when at least one move is planned and sent, which also freezes every slot in the pack.
    /// </summary>
    public bool MergeInventory(IVTR_TYPE packType)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null || pack.GetSize() <= 0)
        {
            return false;
        }

        // slotAmountTable[i] starts as the stack count in slot i, or 0 for an empty slot, and is
        // updated as moves are planned. Later source and target choices therefore see the planned
        // amounts, not the live ones.
        List<int> slotAmountTable = new List<int>();  //背包中的物品数量
        List<UEC2SCmd.MoveItemInfo> reqParam = new List<UEC2SCmd.MoveItemInfo>(); //整理参数
        for (int i = 0; i < pack.GetSize(); ++i)
        {
            UEIvtrItem item = pack.GetItem(i);
            if (item != null)
            {
                slotAmountTable.Add(item.Count);    //背包该槽位的物品数量
            }
            else
            {
                slotAmountTable.Add(0);
            }

        }

        int srcSlot = 0;    //被消耗的物品所在的槽位
        int dstSlot = 0;    //取得物品的槽位，下次整理后现有物品数量的槽位
        for (int i = 0; i < pack.GetSize(); ++i)
        {
            UEIvtrItem item = pack.GetItem(i);
            // A frozen item anywhere in the scan stops the whole plan, and nothing is sent.
            if (item != null && item.Frozen)
            {   // if item is at least one in an operation
                UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_ARRANGE"), DlgTipMan.MessageType.ERROR);
                return false;
            }
            if (item != null)
            {
                int beginCount = slotAmountTable[i];
                int pileLimit = item.PileLimit;

                // Only stackable items (PileLimit above 1) that are not yet full act as a
                // destination. beginCount is the destination's planned amount.
                if (pileLimit > 1 && beginCount < pileLimit)
                {
                    dstSlot = i;

                    for (int j = i + 1; j < pack.GetSize(); ++j)
                    {
                        UEIvtrItem tmpItem = pack.GetItem(j);
                        if (tmpItem != null && tmpItem.Frozen)
                        {   // if item is at least one in an operation
                            UEGlobal.ShowNotify(UEGlobal.GetString("CANNOT_ARRANGE"), DlgTipMan.MessageType.ERROR);
                            return false;
                        }
                        // Sources must come after the destination, still have a planned amount,
                        // and be mergeable with the destination's live item.
                        if (tmpItem != null && slotAmountTable[j] > 0 && tmpItem.IsMergeable(item))
                        {
                            int tmpItemSlotCount = slotAmountTable[j]; //被合并物品的槽位数量
                            int realMergeCount = 0; //实际合并数目 
                            // Example with PileLimit 10 and counts [7, 5, 6]: slot 1 gives 3 to
                            // slot 0, which becomes 10 while slot 1 keeps 2. Slot 1 then becomes
                            // the destination and takes all 6 from slot 2, ending at 8. The plan
                            // is (1→0, 3) and (2→1, 6).
                            if ((beginCount + tmpItemSlotCount) <= pileLimit)
                            {
                                realMergeCount = tmpItemSlotCount;   //两个槽位的合计量没有超出该物品的叠加上限，那么删除整个槽位的被消耗物品
                            }
                            else
                            {
                                realMergeCount = pileLimit - beginCount; //否则消耗为 该物品的上限减去结果槽位的值
                            }

                            srcSlot = j;
                            UEC2SCmd.MoveItemInfo info = new UEC2SCmd.MoveItemInfo();
                            // Slot indices are narrowed to byte and the amount to ushort for the
                            // move request.
                            info.src_index = (byte)(srcSlot);
                            info.dst_index = (byte)(dstSlot);
                            info.amount = (ushort)realMergeCount;
                            reqParam.Add(info);
                            // On overflow the destination is full, and the source's remainder
                            // becomes the new destination so that later sources fill it. Otherwise
                            // the source is emptied into the destination.
                            if ((beginCount + tmpItemSlotCount) > pileLimit)
                            {
                                tmpItemSlotCount = (beginCount + tmpItemSlotCount) - pileLimit;
                                slotAmountTable[dstSlot] = pileLimit;
                                slotAmountTable[srcSlot] = tmpItemSlotCount;
                                beginCount = tmpItemSlotCount;
                                dstSlot = j;
                            }
                            else
                            {
                                beginCount += tmpItemSlotCount;
                                slotAmountTable[srcSlot] = 0;
                                slotAmountTable[dstSlot] = beginCount;
                            }
                        }
                    }
                }
            }
        }
        // Every slot is frozen before the request goes out. This makes ArrangeInventory and
        // MergeInventory refuse to run again while the batch is pending. FreezeItem returns false
        // for empty slots, and that result is ignored.
        if (reqParam.Count > 0)
        {
            for (int i = 0; i < pack.GetSize(); i++)
            {   // freeze all item
                FreezeItem(packType, i, true);
            }
            UEC2SCmd.CmdMoveMultiItem(packType, reqParam.Count, reqParam);
            return true;
        }
        return false;
    }

    public bool LockPackLine(IVTR_TYPE packType, int line, bool isLock = true)
    {
        if (line <= 0)
        {
            return false;
        }
        UEInventory pack = GetPack(packType);
        if (pack == null)
        {
            return false;
        }
        int nSize = pack.GetSize();                            // 背包格子总数

        int lockCount = UEHostPackSet.PACK_LINE_LEN * line;

        // Locking appends each index without checking for duplicates. List.Remove drops one
        // occurrence per index, so locking twice needs two unlocks or ClearPackLockLine.
        for (int i = 0; i < lockCount; ++i)
        {
            if (isLock)
            {
                PackLockState.Add(i);
            }
            else
            {
                PackLockState.Remove(i);
            }
        }

        return true;
    }

    public void ClearPackLockLine()
    {
        PackLockState.Clear();
    }

    /// <summary>
    /// Swaps the two slots locally, with no server command, and refreshes both packs. Returns false
    /// only when both types are the same. It does not check whether either type resolves to a pack.
    /// </summary>
    public bool SwapItemBetweenPack(IVTR_TYPE packType1, IVTR_TYPE packType2, int index1, int index2)
    {
        if (packType1 == packType2)
        {
            return false;
        }
        UEInventory pack1 = GetPack(packType1);
        UEInventory pack2 = GetPack(packType2);
        UEIvtrItem tempItem1 = pack1.GetItem(index1);
        UEIvtrItem tempItem2 = pack2.GetItem(index2);
        pack1.SetItem(index1, tempItem2, true);
        pack2.SetItem(index2, tempItem1, true);
        pack1.UpdateNotify(true);
        pack2.UpdateNotify(true);
        pack1.InventoryItemChange();
        pack2.InventoryItemChange();
        return true;
    }

    /// <summary>
    /// Checks the normal, equip and minion packs in that order against the requested free-slot
    /// counts. A pack whose size is 0 is skipped. The first pack that is short returns false, and
    /// its message is shown if notify is set.
    /// </summary>
    public bool CheckPackRoom(int normalreq = 0, int equipreq = 0, int servantreq = 0, bool notify=false)
    {
        if (NormalPack.GetSize() > 0 && NormalPack.GetEmptySlotNum() < normalreq)
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_NORMAL_PACK_SLOT"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        if (EquipPack.GetSize() > 0 && EquipPack.GetEmptySlotNum() < equipreq)
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_EQUIP_PACK_SLOT"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        if (MinionPack.GetSize() > 0 && MinionPack.GetEmptySlotNum() < servantreq)
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_SERVANT_SERVANT_SLOT"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// Server pickup handler. It merges the amount into the pack locally. If the merge fails and
    /// the client's resulting last slot or slot count differs from the server's slot and
    /// slotAmount, it re-requests the whole pack and stops. Otherwise it marks the item, raises
    /// notifications and refreshes dialogs by item class.
    /// </summary>
    public void OnMsgHstPickupItem(uint idItem, uint expireDate, bool bind, int amount, int slot, int slotAmount, IVTR_TYPE packType)
    {
        UEInventory pack = GetPack(packType);
        if (pack == null)
        {
            return;
        }

        int orgAmount = pack.GetItemTotalNum(idItem);
        // Computed before merging, so the new tag is shown only when the pack held none of this
        // Tid beforehand.
        bool isNewItem = orgAmount == 0;
        // The merge reports the slot it used and that slot's resulting count through these refs.
        // They start at -1, so a merge that sets nothing always counts as out of sync.
        int tmpLastSlot = -1;
        int tmpSlotNum = -1;
        if (!pack.MergeItem(idItem, expireDate, bind, amount, ref tmpLastSlot, ref tmpSlotNum))
        {
            if (tmpLastSlot != slot || tmpSlotNum != slotAmount)
            {
                //here need retrieve data
                UEIvtrItem pickupItem = UEIvtrItem.CreateItem(idItem, expireDate, amount);
                // Even when out of sync, the player still sees a pickup notice for items that are
                // not equipment, built from a fresh item because the slot contents cannot be
                // relied on.
                if (pickupItem != null && !pickupItem.IsEquipment())
                {
                    UEGlobal.NotifyGetItem(pickupItem, amount);
                }
                // 这个提示信息是程序调试型信息，不需要游戏设计师来导入配置表。
                BelraVex.UELogMan.LogError("zhao lan server erro: tid=" + idItem + " amount =" + amount + " slot =" + slot + " slotAmount=" + slotAmount, BelraVex.LoggerFile.LF_DEFAULT);
                BelraVex.UELogMan.LogError("zhao lan clinet erro: tid=" + idItem + " amount =" + amount + " tmpLastSlot =" + tmpLastSlot + " tmpSlotNum=" + tmpSlotNum, BelraVex.LoggerFile.LF_DEFAULT);
                // Requests the full data for this pack type, and the handler then returns without
                // updating anything else.
                UEC2SCmd.CmdGetInventoryData((int)packType);

                BelraVex.UELogMan.LogError(packType.ToString() + " package data is not synchronized with server, get package data again", BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }
        }

        // Reads the server-given slot, which a successful merge, or a failed one whose result
        // matched the server, is expected to fill.
        UEIvtrItem item = pack.GetItem(slot);

        if (item == null)
        {
            // 这个提示信息是程序调试型信息，不需要游戏设计师来导入配置表。
            BelraVex.UELogMan.LogError("Cannot find item at " + packType.ToString() + ":" + slot + " after pickup", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        // Set new flag.
        if (!item.IsEquipment() && item.ClassID != IVTR_ITEMCLASS.ICID_EQUIPSOUL)
        {
            item.ShowNewTag = isNewItem;
        }

        // Show notification.
        if (!item.IsEquipment())
        {
            UEGlobal.NotifyGetItem(item, amount);
        }
        
        // Updates shortcuts that show a zero count for this Tid, passing 1 and the slot.
        UEShortcutMan.Get().UpdateZeroItemSC(idItem, 1, slot);

        if (UEGlobal.GetHelpMan() != null)
        {
            UEGlobal.GetHelpMan().OnHelpEvent(DlgHelp.EventID.EID_GETITEM, (int)idItem);
        }

        // Class-specific follow-up. Equipment, equip souls, military medals and servant equipment
        // request full item info for the slot, while other classes only refresh dialogs or do
        // nothing.
        switch (item.ClassID)
        {
            case IVTR_ITEMCLASS.ICID_LOTTERY:
                {
                    break;
                }
            case IVTR_ITEMCLASS.ICID_SERVANTSTONE:
                {
                    // For a servant stone, a quick action is queued for each servant that can now
                    // be activated, but only when activation is allowed. The servant dialog is
                    // refreshed either way.
                    if (UEServantUitl.CheckCanActiveServant())
                    {
                        List<UEHostServant.ServantItem> servants = UEGlobal.GetHostServant() == null ? null : UEGlobal.GetHostServant().GetCanActiveServants();
                        if (servants != null && servants.Count > 0)
                        {
                            for (int i = 0; i < servants.Count; ++i)
                            {
                                if (UEGlobal.GetQuickActionMan() != null)
                                {
                                    UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.ACTIVE_SERVANT, servants[i]);
                                }
                            }
                        }
                    }

                    DlgServantInfo dlgServant = UEGlobal.GetUIMan().GetDialog<DlgServantInfo>();
                    if (null != dlgServant)
                    {
                        dlgServant.UpdateView(false);
                    }
                    break;
                }
            case IVTR_ITEMCLASS.ICID_EQUIP:
                {
                    UEC2SCmd.CmdGetItemInfo(packType, slot);

                    // 更新外观
                    DlgSkinDetail dlgSkin = UEGlobal.GetUIMan().GetDialog<DlgSkinDetail>();
                    if (dlgSkin != null)
                    {
                        dlgSkin.Refresh();
                    }
                    break;
                }
            case IVTR_ITEMCLASS.ICID_MINIONMATERIAL:
                {
                    DlgMount dlgMount = UEGlobal.GetUIMan().GetDialog<DlgMount>();
                    // The mount dialog is refreshed only while it is shown. The exp-stone dialog
                    // is updated whenever it exists.
                    if (dlgMount != null && dlgMount.IsShow() == true)
                    {
                        dlgMount.RefreshItemNum();
                    }
                    DlgServantExpStone dlgExpStone = UEGlobal.GetUIMan().GetDialog<DlgServantExpStone>();
                    if (dlgExpStone != null)
                    {
                        dlgExpStone.UpdateView();
                    }
                    break;
                }
            case IVTR_ITEMCLASS.ICID_EQUIPSOUL:
                {
                    UEC2SCmd.CmdGetItemInfo(packType, slot);
                    break;
                }
            case IVTR_ITEMCLASS.ICID_MILITARY_MEDAL:
                {
                    UEC2SCmd.CmdGetItemInfo(packType, slot);
                    break;
                }
            case IVTR_ITEMCLASS.ICID_SERVANT_EQUIP:
                {
                    UEC2SCmd.CmdGetItemInfo(packType, slot);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Looks up the Tid's data type in the essence ID space. An unknown Tid is logged and gives
    /// IVTR_INVALID, and GetPack maps that to null.
    /// </summary>
    public IVTR_TYPE GetPackType(uint tid)
    {
        DATA_TYPE eType = UEGlobal.GetDataMan().GetDataType(tid, ID_SPACE.ID_SPACE_ESSENCE);
        if (eType == DATA_TYPE.DT_INVALID)
        {
            BelraVex.UELogMan.LogError("UEGlobal.GetDataMn().GetDataType Error, tid == " + tid, BelraVex.LoggerFile.LF_DEFAULT);
            return IVTR_TYPE.IVTR_INVALID;
        }

        return GetPackType(eType);
    }

    /// <summary>
    /// Equipment materials, equipment and enhance items go to the equip pack, servant stones to the
    /// minion pack, and every other data type to the normal pack.
    /// </summary>
    public IVTR_TYPE GetPackType(DATA_TYPE dt)
    {
        IVTR_TYPE ePack = IVTR_TYPE.IVTR_INVALID;
        switch (dt)
        {
            case DATA_TYPE.DT_EQUIP_MATERIAL_ESSENCE:
            case DATA_TYPE.DT_EQUIPMENT_ESSENCE:
            case DATA_TYPE.DT_ENHANCE_ITEM_ESSENCE:
                ePack = IVTR_TYPE.IVTR_EQUIP_PACK;
                break;
            case DATA_TYPE.DT_SERVANT_STONE_ESSENCE:
                ePack = IVTR_TYPE.IVTR_MINION_PACK;
                break;
            default:
                ePack = IVTR_TYPE.IVTR_NORMAL_PACK;
                break;
        }
        return ePack;
    }

    /// <summary>
    /// Pairs a slot's item, which may be null, with the slot it started in, so that SortInventory
    /// can turn a sorted position back into a source and destination move.
    /// </summary>
    public class IvtrItemWrapper
    {
        public UEIvtrItem item;
        public int slotOri;
        public IvtrItemWrapper(UEIvtrItem item, int slotOri)
        {
            this.item = item;
            this.slotOri = slotOri;
        }

        /// <summary>
        /// Sort comparer: two empty slots are equal, an empty slot sorts after any item, and items
        /// are ordered by the difference of their Tids.
        /// </summary>
        public static int Compare(IvtrItemWrapper a, IvtrItemWrapper b)
        {
            if (b.item == null || a.item == null)
            {
                if (b.item == null && a.item == null)
                {
                    return 0;
                }
                if (a.item == null)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            return (int)(a.item.Tid - b.item.Tid);
        }
    }
}
