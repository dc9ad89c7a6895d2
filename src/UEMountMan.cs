/*
 * Builds the mount screen's data from the host mount object and the mount config tables. This
 * covers unlock progress and unlock checks, the list of mount cells, star and stage-break
 * attributes, text for equipped gear properties, and the order of mount gear in the normal pack.
 * Init must return true first: it sets mMount and the unlock description dictionary, and most
 * other methods read both without checking for null. DataRefresh then takes the current mount info
 * and rebuilds cellData. Unlock logic first picks one requirement kind with GetUnLockType, and
 * then GetUnlockNumDes and CanUnlock branch on that kind. The equip checks also serve as sort
 * keys, so the sorts call them with showTips false to keep notifications quiet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class UEMountMan
{
    /// <summary>
    /// The unlock requirement kind that GetUnLockType picks for a mount. NONE covers a missing
    /// config and a config with no requirement set, and CanUnlock treats NONE as already satisfied.
    /// </summary>
    public enum UnlockType
    {
        NONE           = -1,
        MOUNT_NUM      = 0,
        TASK           = 1,
        ITEM           = 2,
        SERVANT        = 3,
        MOUNT          = 4,
    }
    /// <summary>
    /// The number of servant requirement rows that CanUnlock reads, so config.unlock_req_servant
    /// needs at least this many entries. GetUnLockType also reads indices 0 to 2 of that array.
    /// </summary>
    public const int SlotMaxNum = 3;
    /// <summary>
    /// Set by Init. Most methods dereference it without a null check, so they depend on Init having
    /// succeeded.
    /// </summary>
    public UEHostMount mMount = null;
    /// <summary>
    /// Replaced on each DataRefresh and read by GetFirstCanDo, which needs DataRefresh to have run
    /// first.
    /// </summary>
    public UEHostMount.MountInfo mInfo = null;
    /// <summary>
    /// Refilled by SetCellStarInfo. It keeps its old contents when that method returns early.
    /// </summary>
    public List<MountStarCell> mStarsCells = new List<MountStarCell>();
    public List<UIDataMount> mMountXmlData = new List<UIDataMount>();
    /// <summary>
    /// Maps mount tid to its three unlock descriptions in the order unlockDes1, unlockDes2,
    /// unlockDes3, so the index matches the requirement row index.
    /// </summary>
    public Dictionary<int, List<string>> mMountDesDict = new Dictionary<int, List<string>>();
    /// <summary>
    /// Refilled by each CanUnlock call on a servant-type mount, with only the rows whose servant id
    /// is non-zero.
    /// </summary>
    public List<ServantUnlockData> ServantData = new List<ServantUnlockData>();
    /// <summary>
    /// Replaced by DataRefresh, with unlocked mounts first and locked mounts after.
    /// </summary>
    public List<MountCell> cellData = new List<MountCell>();
    public List<string> ShowPropsList = new List<string>();
    /// <summary>
    /// Filled and sorted by SetMountEquipInPackList.
    /// </summary>
    public List<MOUNTEQUIP_INFO> mMountEquipInPackList = new List<MOUNTEQUIP_INFO>();
    public List<BreakAttribute> BreakAttributeCells = new List<BreakAttribute>();
    /// <summary>
    /// The mount and slot that SortPackList compares against. A Comparison delegate takes no extra
    /// arguments, so these are set just before each sort.
    /// </summary>
    private int MountIdForSort;
    private int SlotIndexForSort;
    public struct ServantUnlockData
    {
        public uint id;
        public uint level;
        public uint star;
    }
    const float INTSHOWLIMIT = 1;
    /// <summary>
    /// The smallest slot bonus displayed for master or resist properties. A positive bonus below
    /// this value is displayed as this value instead.
    /// </summary>
    const float FLOATSHOWLIMIT = 0.01f;
    /// <summary>
    /// The threshold for plain float properties, compared before the bonus is scaled to a
    /// percentage.
    /// </summary>
    const float FLOATSHOWLIMIT2 = 0.0001f;
    /// <summary>
    /// Returns false if the host mount or the mount data list is missing. In that case the
    /// description dictionary is left as it was.
    /// </summary>
    public bool Init()
    {
        mMount = UEGlobal.GetHostMount();
        if (mMount == null)
            return false;

        mMountXmlData = UIDataUtil.GetLstMount();
        if (mMountXmlData == null)
            return false;

        // The dictionary is cleared before it is rebuilt, so a repeated Init drops mounts that are
        // no longer in the data list.
        mMountDesDict.Clear();
        for (int i = 0; i < mMountXmlData.Count; ++i)
        {
            List<string> setList = new List<string>();
            setList.Add(mMountXmlData[i].unlockDes1);
            setList.Add(mMountXmlData[i].unlockDes2);
            setList.Add(mMountXmlData[i].unlockDes3);
            // If two data rows share a tid, the later row overwrites the earlier one.
            mMountDesDict[(int)mMountXmlData[i].tid] = setList;
        }
        return true;
    }
    
    /// <summary>
    /// Linear scan that returns the first row with a matching tid. Returns null if nothing matches
    /// or the list is null.
    /// </summary>
    public UIDataMount GetMountUIData(int mountId)
    {
        if (mMountXmlData != null)
        {
            for (int i = 0; i < mMountXmlData.Count; i++)
            {
                if (mMountXmlData[i] != null && mMountXmlData[i].tid == mountId)
                {
                    return mMountXmlData[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Requires Init to have succeeded. It replaces cellData with a new list, so references held to
    /// the old list stop being updated.
    /// </summary>
    public void DataRefresh()
    {
        mInfo = mMount.GetInfo();
        cellData = GetMountCellData();
        SetCellData(true);
    }

    /// <summary>
    /// Sorts cellData in place, using the SortForSeal ordering.
    /// </summary>
    public void SortCellDataForSeal()
    {
        cellData.Sort(SortForSeal);
    }

    /// <summary>
    /// Orders cells in three tiers: mounts that pass the slot gate of CanEquipInMountAboutSlot,
    /// then unlocked mounts, then by ascending mount id. Tips are turned off so sorting raises no
    /// notifications.
    /// </summary>
    public int SortForSeal(MountCell i, MountCell j)
    {
        if (mMount == null)
        {
            return 0;
        }
        bool iEabled = CanEquipInMountAboutSlot(i.mountID, false);
        bool jEabled = CanEquipInMountAboutSlot(j.mountID, false);

        if (iEabled && !jEabled)
        {
            return -1;
        }
        else if (!iEabled && jEabled)
        {
            return 1;
        }
        else
        {
            bool iIsUnlock = mMount.GetUnlockMountInfo(i.mountID) != null;
            bool jIsUnlock = mMount.GetUnlockMountInfo(j.mountID) != null;
            if (iIsUnlock && !jIsUnlock)
            {
                return -1;
            }
            else if (!iIsUnlock && jIsUnlock)
            {
                return 1;
            }
            else
            {
                // Never returns 0. For example, with two unlocked, non-equippable cells 5 and 3,
                // comparing 5 to 3 gives 5 >= 3, so it returns 1 and 3 sorts first.
                return i.mountID >= j.mountID ? 1 : -1;
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a mount that Init did not load, and
    /// ArgumentOutOfRangeException for an index outside 0 to 2.
    /// </summary>
    public string GetDes(int mountId, int index)
    {
        return mMountDesDict[mountId][index];
    }

    /// <summary>
    /// Returns "current/target" progress text for requirement row index of the mount's unlock kind.
    /// Returns an empty string if the config or a global manager is missing. The SERVANT kind falls
    /// through to the stored description text.
    /// </summary>
    public string GetUnlockNumDes(int mountId, int index)
    {
        MOUNT_CONFIG config = UEDataUtil.GetMountConfig((uint)mountId);
        if (config == null)
         {
            return string.Empty;
        }

        UEHostPackSet HostPackSet = UEGlobal.GetHostPackSet();
        if (HostPackSet == null)
        {
            return string.Empty;
        }

        UEHostMount HostMount = UEGlobal.GetHostMount();
        if (HostMount == null)
        {
            return string.Empty;
        }

        UEMountMan MountMan = UEGlobal.GetMountMan();
        if (MountMan == null)
        {
            return string.Empty;
        }
        // GetUnLockType reads the same config again and applies its fixed precedence, so only one
        // requirement kind is ever shown.
        UnlockType unlockType = GetUnLockType(mountId);

        switch (unlockType)
        {
            case UnlockType.NONE:
                return string.Empty;
            case UnlockType.MOUNT_NUM:
                {
                    // With 3 mounts owned and a target of 5, the text is "3/5".
                    int curNum = HostMount.GetCanMountNum();
                    uint targetNum = config.unlock_req_mount_num;
                    if (targetNum > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0}/{1}", curNum, targetNum);
                        return sb.ToString();
                    }
                }
                break;
            case UnlockType.TASK:
                {
                    var HostTask = UEGlobal.GetHostTaskMan();
                    if (HostTask == null)
                    {
                        return string.Empty;
                    }
                    uint id1 = 0;
                    uint completeNum1 = 0;
                    // Index 0 and index 1 choose the first or second task row. Any other index
                    // leaves both values at 0, so the target shows as 0.
                    if (index == 0)
                    {
                        id1 = config.unlock_req_mount_task_id1;
                        completeNum1 = config.unlock_req_mount_task_finish_times1;
                    }
                    else if (index == 1)
                    {
                        id1 = config.unlock_req_mount_task_id2;
                        completeNum1 = config.unlock_req_mount_task_finish_times2;
                    }

                    return string.Format("{0}/{1}",HostTask.GetTaskCompleteCount(id1), completeNum1);
                }
            case UnlockType.ITEM:
                {
                    // The index must be within config.unlock_req_item. The item count comes from
                    // the host pack set.
                    int itemNum = HostPackSet != null ? HostPackSet.GetItemNum(config.unlock_req_item[index].unlock_req_item_tid) : 0;
                    uint targetNum = config.unlock_req_item[index].unlock_req_item_num;
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}/{1}", itemNum, targetNum);
                    return sb.ToString();
                }
            case UnlockType.SERVANT:
                {
                    break;
                }
            case UnlockType.MOUNT:
                {
                    UEHostMount Mount = UEGlobal.GetHostMount();
                    if (Mount == null)
                    {
                        // Returns null here rather than an empty string, so callers of this method
                        // must handle both.
                        return null;
                    }
                    // A required mount row counts as 1 of 1 when CheckMount passes, so the text is
                    // either "1/1" or "0/1".
                    int curNum = CheckMount(config.unlock_mounts[index].id, (MountUnlockSystemStatus)config.unlock_mounts[index].status) ? 1 : 0;
                    return string.Format("{0}/{1}", curNum, 1);
                }
        }
        // Reached for SERVANT, and for MOUNT_NUM if its target is 0. Shows the stored description
        // for that row.
        return mMountDesDict[mountId][index];
    }

    /// <summary>
    /// True only if the mount is unlocked and meets the given status. Unlock needs nothing more.
    /// Active needs the level to be at least the active stage. MaxStage needs the level to equal
    /// the max stage and all stars to be full. Any other status returns false.
    /// </summary>
    private bool CheckMount(int mountId, MountUnlockSystemStatus status)
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
            return false;
        UEHostMount.MountInfo.UnLockMount info = hostMount.GetUnlockMountInfo(mountId);
        if (info != null)
        {
            //只解锁
            if (status == MountUnlockSystemStatus.Unlock)
                return true;

            //激活
            if (status == MountUnlockSystemStatus.Active)
            {
                if (info.MountLevel >= hostMount.GetMountActiveStage(mountId))
                    return true;
            }
            //满星
            else if (status == MountUnlockSystemStatus.MaxStage)
            {

                if (hostMount.GetMountMaxStage(mountId) == info.MountLevel)
                {
                    return hostMount.IsMountStarFull(info)?true : false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Formats the localized condition sentence for a system status. Only the Active text uses
    /// activeStage, and an unrecognised status returns null.
    /// </summary>
    private string GetStringByType(string systemName, int systemStatus, string name, int activeStage = 0)
    {
        switch ((MountUnlockSystemStatus)systemStatus)
        {
            case MountUnlockSystemStatus.Unlock:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_UNLOCK"), systemName, name);
            case MountUnlockSystemStatus.Active:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_ACTIVE"), systemName, name, activeStage);
            case MountUnlockSystemStatus.MaxStage:
                return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_MAX_STAGE"), systemName, name);
            default:
                return null;
        }
    }

    /// <summary>
    /// The first requirement set in the config wins, in this order: mount count, tasks, items,
    /// servants, required mounts. For example, a config that sets both a mount count and a task
    /// reports MOUNT_NUM, and the task is then ignored by GetUnlockNumDes and CanUnlock.
    /// </summary>
    public UnlockType GetUnLockType(int mountID)
    {
        MOUNT_CONFIG config = UEDataUtil.GetMountConfig((uint)mountID);
        if (config == null)
        {
            return UnlockType.NONE;
        }
        if (config.unlock_req_mount_num > 0)
            return UnlockType.MOUNT_NUM;

        if (config.unlock_req_mount_task_id1 > 0 || config.unlock_req_mount_task_id2 > 0)
            return UnlockType.TASK;

        // Assumes unlock_req_item has at least two entries and unlock_req_servant has at least
        // three.
        if (config.unlock_req_item[0].unlock_req_item_tid > 0 || config.unlock_req_item[1].unlock_req_item_tid > 0)
            return UnlockType.ITEM;

        if (config.unlock_req_servant[0].unlock_req_servant_tid > 0 || config.unlock_req_servant[1].unlock_req_servant_tid > 0 || config.unlock_req_servant[2].unlock_req_servant_tid > 0)
            return UnlockType.SERVANT;

        if (HaveUnlockMounts(mountID))
            return UnlockType.MOUNT;
        return UnlockType.NONE;
    }

    /// <summary>
    /// True if any unlock_mounts row has a positive id. Returns false when the config is missing.
    /// </summary>
    private bool HaveUnlockMounts(int mountID)
    {
        MOUNT_CONFIG config = UEDataUtil.GetMountConfig((uint)mountID);
        if (config == null)
        {
            return false;
        }
        for (int i = 0; i < config.unlock_mounts.Length; ++i)
        {
            if (config.unlock_mounts[i].id > 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false if mMount is missing or the mount is already unlocked. Otherwise it checks
    /// every requirement row of the chosen kind. usingUnlockCells reports how many requirement rows
    /// apply, which is 0 on early returns and for NONE.
    /// </summary>
    public bool CanUnlock(int mountID, out int usingUnlockCells)
    {
        usingUnlockCells = 0;
        if (mMount == null)
        {
            return false;
        }
        // Not checked for null here. A null config makes GetUnLockType return NONE, and that
        // branch returns before config is read.
        MOUNT_CONFIG config = UEDataUtil.GetMountConfig((uint)mountID);

        UEHostMount.MountInfo.UnLockMount unlockTarget = mMount.GetUnlockMountInfo(mountID);
        if (unlockTarget != null)
        {
            return false;
        }

        UnlockType unlockType = GetUnLockType(mountID);

        switch(unlockType)
        {
			case UnlockType.NONE:
                // A mount with no requirement, or with no config, counts as unlockable.
                return true;  
            case UnlockType.MOUNT_NUM:
                {
                    int curNum = mMount.GetCanMountNum();
                    uint targetNum = config.unlock_req_mount_num;
                    usingUnlockCells = 1;
                    // The int and uint operands are compared as long. For example, 4 owned against
                    // a target of 5 gives false.
                    return curNum >= targetNum;
                }
            case UnlockType.TASK:
                {
                    uint id1 = config.unlock_req_mount_task_id1;
                    uint completeNum1 = config.unlock_req_mount_task_finish_times1;
                    uint id2 = config.unlock_req_mount_task_id2;
                    uint completeNum2 = config.unlock_req_mount_task_finish_times2;
                    var HostTask = UEGlobal.GetHostTaskMan();
                    if (HostTask == null)
                    {
                        return false;
                    }
                    bool bMatchCondition1 = false;
                    // A task id that has no template makes the whole check fail, not just that
                    // row.
                    if (id1 > 0)
                    {
                        UETaskDef.UETask task1 = UEGlobal.GetTaskMan().GetTaskTempByID(id1);
                        if (task1 == null)
                        {
                            return false;
                        }
                        if (HostTask.GetTaskCompleteCount(id1) >= completeNum1)
                        {
                            bMatchCondition1 = true;
                        }
                        usingUnlockCells = 1;
                    }
                    bool bMatchCondition2 = false;
                    if (id2 > 0)
                    {
                        UETaskDef.UETask task2 = UEGlobal.GetTaskMan().GetTaskTempByID(id2);
                        if (task2 == null)
                        {
                            return false;
                        }
                        if (HostTask.GetTaskCompleteCount(id2) >= completeNum2)
                        {
                            bMatchCondition2 = true;
                        }
                        // Set to 2 whenever the second task row is present, even if the first is
                        // absent.
                        usingUnlockCells = 2;
                    }
                    else
                    {
                        // An unused second task row counts as met, so only the first row decides
                        // the result.
                        bMatchCondition2 = true;
                    }
                    return bMatchCondition1 && bMatchCondition2;
                }
            case UnlockType.ITEM:
                {
                    UEHostPackSet packSet = UEGlobal.GetHostPackSet();
                    if (packSet == null)
                    {
                        return false;
                    }
                    // A second item target of 0 counts as met. For example, with the first item
                    // needing 3 and 2 owned, the result is false.
                    int firstGoodsNum = packSet != null ? packSet.GetItemNum(config.unlock_req_item[0].unlock_req_item_tid) : 0;
                    uint firstGoodsTargetNum = config.unlock_req_item[0].unlock_req_item_num;

                    int secondGoodsNum = packSet != null ? packSet.GetItemNum(config.unlock_req_item[1].unlock_req_item_tid) : 0;
                    uint secondGoodsTargetNum = config.unlock_req_item[1].unlock_req_item_num;

                    bool bMatchCondition1 = false;
                    if (firstGoodsTargetNum > 0)
                    {

                        if (firstGoodsNum >= firstGoodsTargetNum)
                        {
                            bMatchCondition1 = true;
                        }
                        usingUnlockCells = 1;
                    }
                    bool bMatchCondition2 = false;
                    if (secondGoodsTargetNum > 0)
                    {
                        if (secondGoodsNum >= secondGoodsTargetNum)
                        {
                            bMatchCondition2 = true;
                        }
                        usingUnlockCells = 2;
                    }
                    else
                    {
                        bMatchCondition2 = true;
                    }
                    return bMatchCondition1 && bMatchCondition2;
                }
            case UnlockType.SERVANT:
                {
                    // Cleared and rebuilt on every call. Each row needs the servant's level and
                    // star count to both reach the configured values.
                    ServantData.Clear();
                    for(int i = 0; i < UEMountMan.SlotMaxNum; i++)
                    {
                        ServantUnlockData servantData = new ServantUnlockData();
                        servantData.id = config.unlock_req_servant[i].unlock_req_servant_tid;
                        servantData.level = config.unlock_req_servant[i].unlock_req_servant_level;
                        servantData.star = config.unlock_req_servant[i].unlock_req_servant_star;
                        if(servantData.id > 0)
                        {
                            ServantData.Add(servantData);
                        }
                    }

                    usingUnlockCells = ServantData.Count;
                    bool bMatchCondition = true;
                    // A servant that the player does not own fails the condition, as does one
                    // below the required level or stars.
                    for(int i = 0;i < ServantData.Count;i++ )
                    {
                        // If the host servant manager is missing, the servant is treated as not
                        // owned and the condition fails.
                        UEHostServant.ServantItem servant = UEGlobal.GetHostServant() == null ? null : UEGlobal.GetHostServant().GetServantItem(ServantData[i].id);
                        if (servant != null)
                        {
                            if (servant.Level >= ServantData[i].level &&
                                servant.StarNum >= ServantData[i].star)
                            {
                                continue;
                            }
                            bMatchCondition = false;
                        }
                        else
                        {
                            bMatchCondition = false;
                        }
                    }
                    return bMatchCondition;
                }
            case UnlockType.MOUNT:
                {
                    // Counts the configured required-mount rows before checking them, so
                    // usingUnlockCells is set even when a check below returns false.
                    for (int i = 0; i < config.unlock_mounts.Length; ++i)
                    {
                         if (config.unlock_mounts[i].id > 0)
                            usingUnlockCells += 1;
                    }
                    for (int i = 0; i < config.unlock_mounts.Length; ++i)
                    {
                        UEHostMount hostMount = UEGlobal.GetHostMount();
                        if (hostMount == null)
                            return false;
                        // Rows with an id of 0 or less are skipped. Status codes 0, 1 and 2 are
                        // checked in the same way as CheckMount's three cases.
                        if (config.unlock_mounts[i].id <= 0) continue;
                        UEHostMount.MountInfo.UnLockMount info = hostMount.GetUnlockMountInfo(config.unlock_mounts[i].id);
                        if (info != null)
                        {
                            //只解锁
                            if (config.unlock_mounts[i].status == 0)
                                continue;

                            //激活
                            if (config.unlock_mounts[i].status == 1)
                            {
                                if (info.MountLevel >= hostMount.GetMountActiveStage(config.unlock_mounts[i].id))
                                    continue;
                                return false;
                            }
                            //满星
                            else if (config.unlock_mounts[i].status == 2)
                            {
                                if (hostMount.GetMountMaxStage(config.unlock_mounts[i].id) == info.MountLevel && hostMount.IsMountStarFull(info))
                                    continue;
                                return false;
                            }
                        }
                        else
                            return false;
                    }
                    // Every configured row passed, or no rows were configured.
                    return true;
                }
        }
        // Reached only for unlock kinds that no case handles.
        return false;
    }

    /// <summary>
    /// Returns the position of the first cell with this mount id, or -1 if none.
    /// </summary>
    private int GetCellIndexByMountId(int MountId)
    {
        for (int i = 0; i < cellData.Count; ++i)
        {
            if (cellData[i].mountID == MountId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Overwrites each cell's name with the data-list name for its tid. If tids repeat, the last
    /// match wins. Cells with no match keep the name from GetCellName.
    /// </summary>
    private void SetCellDataName()
    {
        for (int i = 0; i < cellData.Count; ++i)
        {
            for (int j = 0; j < mMountXmlData.Count; ++j)
            {
                if (cellData[i].mountID == mMountXmlData[j].tid)
                {
                    cellData[i].name = mMountXmlData[j].name;
                }
            }
        }
    }

    /// <summary>
    /// The same naming pass, applied to a caller's list. A null list is ignored.
    /// </summary>
    private void SetCellDataName(List<MountCell> cellInfos)
    {
        if (cellInfos != null)
        {
            for (int i = 0; i < cellInfos.Count; ++i)
            {
                for (int j = 0; j < mMountXmlData.Count; ++j)
                {
                    if (cellInfos[i].mountID == mMountXmlData[j].tid)
                    {
                        cellInfos[i].name = mMountXmlData[j].name;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks a cell active only if it is the host's ActiveMount and it either can be called or has
    /// an activation timestamp. isTimeActive is set for any cell whose timestamp is non-zero.
    /// </summary>
    public void SetCellData(bool setName = false)
    {
        for (int i = 0; i < cellData.Count; ++i)
        {
            UEHostMount.MountInfo.UnLockMount info = mMount.GetCurMountInfo();
            uint endTime = mMount.GetActiveTimeStamp((uint)cellData[i].mountID);
            if (cellData[i].mountID == mMount.ActiveMount && (mMount.CanCurMountBeCalled(cellData[i].mountID) || endTime > 0))
                cellData[i].isActive = true;
            else
                cellData[i].isActive = false;
            cellData[i].isTimeActive = endTime != 0;
        }
        if (setName)
        {
            SetCellDataName();
        }
    }

    /// <summary>
    /// The same flag pass for a caller's list. Passing null with setName true is allowed because
    /// the naming overload checks for null.
    /// </summary>
    public void SetCellData(List<MountCell> cellInfos, bool setName = false)
    {
        if (cellInfos != null)
        {
            for (int i = 0; i < cellInfos.Count; ++i)
            {
                UEHostMount.MountInfo.UnLockMount info = mMount.GetCurMountInfo();
                uint endTime = mMount.GetActiveTimeStamp((uint)cellInfos[i].mountID);
                if (cellInfos[i].mountID == mMount.ActiveMount && (mMount.CanCurMountBeCalled(cellInfos[i].mountID) || endTime > 0))
                    cellInfos[i].isActive = true;
                else
                    cellInfos[i].isActive = false;
                cellInfos[i].isTimeActive = endTime != 0;
            }
        }
        if (setName)
        {
            SetCellDataName(cellInfos);
        }
    }

    /// <summary>
    /// Builds one cell per unlocked mount in unlock-list order, then one cell per remaining id from
    /// AllMountIDs. Locked cells have level 0 and are never max stage.
    /// </summary>
    public List<MountCell> GetMountCellData()
    {
        List<MountCell> rtList = new List<MountCell>();
        List<int> AllMountIDs = mMount.GetAllMountIDs();
        List<UEHostMount.MountInfo.UnLockMount> islockMountIDs = mMount.GetUnlockMountLst();
        for (int i = 0; i < islockMountIDs.Count; ++i)
        {
            MountCell cellinfo = new MountCell();
            cellinfo.level = islockMountIDs[i].MountLevel;
            cellinfo.islock = false;
            cellinfo.mountID = islockMountIDs[i].MountID;
            // For example, a mount at its max stage with every star full is marked max stage. The
            // same mount with one star short is not.
            if (mMount.GetMountMaxStage(islockMountIDs[i].MountID) == islockMountIDs[i].MountLevel && mMount.IsMountStarFull(islockMountIDs[i]))
                cellinfo.isMaxStage = true;
            else
                cellinfo.isMaxStage = false;
            cellinfo.name = mMount.GetCellName(cellinfo.mountID);
            cellinfo.mount_slot = mMount.GetMountEquipSlotQuilty(cellinfo.mountID);

            rtList.Add(cellinfo);
        }
        for (int i = 0; i < AllMountIDs.Count; ++i)
        {
            bool islock = true;
            for (int j = 0; j < islockMountIDs.Count; ++j)
            {
                // The scan does not stop at a match. A single match is enough to mark the mount
                // unlocked.
                if (islockMountIDs[j].MountID == AllMountIDs[i])
                {
                    islock = false;
                }
            }
            if (islock)
            {
                MountCell cellinfo = new MountCell();
                cellinfo.level = 0;
                cellinfo.islock = true;
                cellinfo.mountID = AllMountIDs[i];
                cellinfo.isMaxStage = false;
                cellinfo.name = mMount.GetCellName(cellinfo.mountID);
                cellinfo.mount_slot = mMount.GetMountEquipSlotQuilty(cellinfo.mountID);

                rtList.Add(cellinfo);
            }
        }
        return rtList;
    }

    /// <summary>
    /// Scans the unlocked list from the end and returns the index of the last mount that can still
    /// progress, meaning its stars are not full or it is below its max stage. If none can progress,
    /// it returns the count, so three finished mounts give 3.
    /// </summary>
    private int GetFirstCanDo()
    {
        int ret = 0;
        bool bCanGet = false;
        for (int i = mInfo.lstUnlockMount.Count - 1; i >= 0; --i)
        {
            UEHostMount.MountInfo.UnLockMount info = mInfo.lstUnlockMount[i];
            if (!mMount.IsMountStarFull(info) || (mMount.IsMountStarFull(info) && mMount.GetMountMaxStage(info.MountID) != info.MountLevel))
            {
                ret = i;
                bCanGet = true;
                break;
            }
        }
        if (!bCanGet)
            ret += mInfo.lstUnlockMount.Count;
        return ret;
    }

    /// <summary>
    /// Rebuilds mStarsCells for an unlocked mount. Open attributes of the current stage are added
    /// as active rows, stage-gated attributes are added as inactive rows, and all rows are then
    /// sorted by open level. The list is cleared only after the mount info and stage config are
    /// found.
    /// </summary>
    public void SetCellStarInfo(int id)
    {
        if (mMount == null)
        {
            return;
        }
        UEHostMount.MountInfo.UnLockMount info = mMount.GetUnlockMountInfo(id);
        if (info == null)
        {
            return;
        }
        MOUNT_STAGE_CONFIG config = mMount.GetMountStageConfigByLevel(info.MountID, info.MountLevel);
        if (config == null)
        {
            return;
        }

        mStarsCells.Clear();

        for (int i = 0; i < config.attrs.Length; i++)
        {
            if (config.attrs[i].is_open_attr > 0)
            {
                MountStarCell star = new MountStarCell();
                star.index = i;
                // MountStarLevels is indexed by attribute position, so it must be at least as long
                // as config.attrs.
                star.star = info.MountStarLevels[i];

                star.value = config.attrs[i].attr_base;
                // The bonus grows linearly with stars. For example, 3 stars at 10 per star gives
                // an addvalue of 30 on top of attr_base.
                star.addvalue = star.star * config.attrs[i].incr_attr_each_up;

                star.isActive = true;
                star.openLevel = mMount.GetOpenLevel(info.MountID, i);
                mStarsCells.Add(star);
            }
        }

        List<Mount_UnActiveInfo> nextLst = mMount.GetUnActiveList(id);
        if (nextLst == null)
        {
            return;
        }
        for (int i = 0; i < nextLst.Count; i++)
        {
            // Each inactive row reads the config of the stage where it opens. Its attribute index
            // must be valid in that stage's attrs.
            MOUNT_STAGE_CONFIG unActiveconfig = mMount.GetMountStageConfigByLevel(id, nextLst[i].activeStage);
            if (unActiveconfig != null)
            {
                MountStarCell star = new MountStarCell();
                star.index = nextLst[i].index;
                star.star = nextLst[i].activeStage;

                star.value = unActiveconfig.attrs[nextLst[i].index].attr_base;
                star.addvalue = 0;

                star.isActive = false;
                // For inactive rows the open level is the activation stage itself.
                star.openLevel = star.star;
                mStarsCells.Add(star);
            }
        }
        mStarsCells.Sort(SortByIndex);
    }

    /// <summary>
    /// Replaces BreakAttributeCells with a new list rather than refilling the old one.
    /// </summary>
    public void SetBreakAttributeCellInfo(int id)
    {
        BreakAttributeCells = GetBreakAttributes(id);
    }

    /// <summary>
    /// Returns one entry per stage addon package that has at least one property. OpenStage is the
    /// package position plus one, and Stage is the mount's current level. For example, packages a,
    /// b, c with b empty give entries with OpenStage 1 and 3. The list is empty if mMount is
    /// missing or the mount is locked.
    /// </summary>
    public List<BreakAttribute> GetBreakAttributes(int id)
    {
        List<BreakAttribute> breakAttributeList = new List<BreakAttribute>();

        if (mMount == null)
        {
            return breakAttributeList;
        }

        UEHostMount.MountInfo.UnLockMount info = mMount.GetUnlockMountInfo(id);
        if (info == null)
        {
            return breakAttributeList;
        }
        MOUNT_CONFIG mountCfg = UEDataUtil.GetMountConfig((uint)id);
        if (mountCfg != null)
        {
            for (int i = 0; i < mountCfg.stage_addon_package_ids.Length; i++)
            {
                // The returned list is read without a null check.
                List<AddonProp> addons = UEPropUtil.GetAddonPropsByAddonPackID(mountCfg.stage_addon_package_ids[i]);

                if (addons.Count > 0)
                {
                    BreakAttribute attr = new BreakAttribute();
                    attr.Addons = addons;
                    attr.Stage = info.MountLevel;
                    attr.OpenStage = i + 1;
                    breakAttributeList.Add(attr);
                }
            }
        }
        return breakAttributeList;
    }

    /// <summary>
    /// Sums GetFightPower over every entry that GetBreakAttributes returns.
    /// </summary>
    public int GetBreakAttributesFightPower(int id)
    {
        List<BreakAttribute> breakAttributeList = GetBreakAttributes(id);
        int fightPower = 0;
        if (breakAttributeList != null)
        {
            for (int i = 0; i < breakAttributeList.Count; i++)
            {
                fightPower += breakAttributeList[i].GetFightPower();
            }
        }
        return fightPower;
    }

    /// <summary>
    /// Orders by ascending openLevel despite its name. Equal levels return 1, never 0.
    /// </summary>
    int SortByIndex(MountStarCell i, MountStarCell j)
    {
        if (i.openLevel < j.openLevel)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Clears the current list before replacing the field, so anything still holding the old list
    /// sees it emptied.
    /// </summary>
    public void SetMountEquipProp(int mountId)
    {
        ShowPropsList.Clear();
        ShowPropsList = GetMountEquipProp(mountId);
    }

    /// <summary>
    /// Collects the addon id of each equipped gear item with its slot percent and formats them
    /// through GetAddonPropsDesc. Returns an empty list if the mount is locked or has no gear
    /// array.
    /// </summary>
    public List<string> GetMountEquipProp(int mountId)
    {
        List<string> propsList = new List<string>();
        UEHostMount.MountInfo.UnLockMount Info = mMount.GetUnlockMountInfo(mountId);
        if (Info != null && Info.MountEquipId != null)
        {
            List<uint> uAddonIds = new List<uint>();
            // Slot percents are taken by slot index for each gear id that produced an item, so an
            // empty slot does not move the later percents.
            List<int> AddonPercents = UEGlobal.GetHostMount().GetActiveMountSlotAddonPercent(mountId);
            List<int> equipPercents = new List<int>();
            for (int i = 0; i < Info.MountEquipId.Length; i++)
            {
                // Builds an item from the stored template id. A slot whose id does not produce
                // mount gear is skipped, so the lists hold only real gear.
                UEIvtrMountEquip equip = UEIvtrItem.CreateItem((uint)Info.MountEquipId[i], 0, 1) as UEIvtrMountEquip;
                if (equip != null)
                {
                    uAddonIds.Add((uint)equip.add_on_id);
                    equipPercents.Add(AddonPercents != null && AddonPercents.Count > i ? AddonPercents[i] : 0);
                }
            }

            propsList = GetAddonPropsDesc(uAddonIds,equipPercents);
        }
        return propsList;
    }

    /// <summary>
    /// Merges all properties from the given addon packages by type and sums their base values and
    /// their per-slot bonuses. It then writes one description per type, with a bonus suffix when
    /// the bonus is positive. The first property of each type is kept, and later values of that
    /// type are added into it.
    /// </summary>
    public List<string> GetAddonPropsDesc(List<uint> addonPackIDs, List<int> slotAddonsPercent)
    {
        List<string> desc = new List<string>();
        List<AddonProp> addonPropLst = new List<AddonProp>();
        List<float> slotAddonsAdd = new List<float>();
        for (int i = 0; i < addonPackIDs.Count; ++i)
        {
            // A missing percent entry or a null percent list means no slot bonus for that package.
            int percent = 0;
            if (slotAddonsPercent == null || slotAddonsPercent.Count <= i)
            {
                percent = 0;
            }
            else
            {
                percent = slotAddonsPercent[i];
            }
            List<AddonProp> props = UEGlobal.GetAddonPropsByAddonPackID(addonPackIDs[i]);
            for (int j = 0; j < props.Count; ++j)
            {
                bool bExist = false;
                // addonPropLst never holds two entries of the same type, so at most one k matches.
                for (int k = 0; k < addonPropLst.Count; ++k)
                {
                    if (props[j].type == addonPropLst[k].type)
                    {
                        bExist = true;
                        //通过AddonPropKey来判断是否为月牙或者带pact的
                        if (UEGlobal.IsMasterOrResist((int)props[j].type))
                        {
                            addonPropLst[k].intValue += props[j].intValue;
                            // For master or resist properties, the bonus is the integer value
                            // times the percent, rounded up, then converted. For example, 150 at
                            // 10 percent becomes 15 before conversion.
                            slotAddonsAdd[k] += (float)UEGlobal.GetMasterOrResistFloat((int)Mathf.Ceil(props[j].intValue * percent / 100.0f));
                        }
                        else if (props[j].isInt)
                        {
                            addonPropLst[k].intValue += props[j].intValue;
                            // For integer properties the bonus is kept as a float. For example,
                            // 250 at 12 percent adds 30.
                            slotAddonsAdd[k] += props[j].intValue * (float)percent / 100.0f;
                        }
                        else
                        {
                            addonPropLst[k].floatValue += props[j].floatValue;
                            // For float properties, for example, 0.05 at 20 percent adds 0.01.
                            slotAddonsAdd[k] += props[j].floatValue * percent / 100.0f;
                        }
                    }
                }
                // slotAddonsAdd is appended together with addonPropLst so that both lists keep the
                // same index for each type.
                if (!bExist)
                {
                    addonPropLst.Add(props[j]);
                    if (UEGlobal.IsMasterOrResist((int)props[j].type))
                    {
                        slotAddonsAdd.Add((float)UEGlobal.GetMasterOrResistFloat((int)Mathf.Ceil(props[j].intValue * percent / 100.0f)));
                    }
                    else if (props[j].isInt)
                    {
                        slotAddonsAdd.Add(props[j].intValue * (float)percent / 100.0f);
                    }
                    else
                    {
                        slotAddonsAdd.Add(props[j].floatValue * percent / 100.0f);
                    }
                }
            }
        }
        for (int i = 0; i < addonPropLst.Count; ++i)
        {
            if (addonPropLst[i] == null)
            {
                continue;
            }
            if (UEGlobal.IsMasterOrResist((int)addonPropLst[i].type))
            {
                if (slotAddonsAdd[i] >= FLOATSHOWLIMIT)
                {
                    // Master or resist bonuses are shown with up to two decimals. A positive bonus
                    // below 0.01 is shown as 0.01.
                    desc.Add(addonPropLst[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), slotAddonsAdd[i].ToString("0.##")));
                }
                else if (slotAddonsAdd[i] > 0 && slotAddonsAdd[i] < FLOATSHOWLIMIT)
                {
                    desc.Add(addonPropLst[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), FLOATSHOWLIMIT.ToString("0.##")));
                }
                else
                {
                    desc.Add(addonPropLst[i].GetDesc());
                }
            }
            else if (addonPropLst[i].isInt)
            {
                if (slotAddonsAdd[i] > 0)
                {
                    // Integer bonuses are rounded up for display, so 30.2 is shown as 31.
                    desc.Add(addonPropLst[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_INT"), (int)Mathf.Ceil(slotAddonsAdd[i])));
                }
                else
                {
                    desc.Add(addonPropLst[i].GetDesc());
                }
            }
            else
            {
                if (slotAddonsAdd[i] >= FLOATSHOWLIMIT2)
                {
                    // Float bonuses are shown as a percentage. For example, 0.0125 is shown as
                    // 1.25.
                    desc.Add(addonPropLst[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), (slotAddonsAdd[i] * 100.0f).ToString("0.##")));
                }
                else if (slotAddonsAdd[i] > 0 && slotAddonsAdd[i] < FLOATSHOWLIMIT2)
                {
                    desc.Add(addonPropLst[i].GetDesc() + string.Format(UEGlobal.GetString("MOUNT_SLOT_ADD_FLOAT"), FLOATSHOWLIMIT.ToString("0.##")));
                }
                else
                {
                    desc.Add(addonPropLst[i].GetDesc());
                }
            }
        }
        return desc;
    }

    /// <summary>
    /// True when the level reaches the config's activate_effect_stage. False when the mount has no
    /// config.
    /// </summary>
    public bool CanMountShine(int id,int level)
    {
        bool bRet = false;
        MOUNT_CONFIG config = UEDataUtil.GetMountConfig((uint)id);
        if (config != null)
        {
            bRet = level < config.activate_effect_stage ? false : true;
        }
        return bRet;
    }

    /// <summary>
    /// Gathers non-piece mount gear from the normal pack, keeping each item's pack position, then
    /// sorts it for the given mount and slot. The pack is read without a null check, and each
    /// position is stored as a short.
    /// </summary>
    public void SetMountEquipInPackList(int mountId, int slotID)
    {
        mMountEquipInPackList.Clear();
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        for (int i = 0; i < pack.GetSize(); ++i)
        {
            UEIvtrItem item = pack.GetItem(i);
            if (item == null) continue;

            if (item is UEIvtrMountEquip)
            {
                UEIvtrMountEquip mountEquip = item as UEIvtrMountEquip;
                if (mountEquip != null && !mountEquip.is_piece)
                {
                    MOUNTEQUIP_INFO equipInfo = new MOUNTEQUIP_INFO();
                    equipInfo.MountEquip = mountEquip;
                    equipInfo.Index = (short)i;
                    mMountEquipInPackList.Add(equipInfo);
                }
            }
        }
        // These must be set before Sort, because SortPackList reads them for every comparison.
        MountIdForSort = mountId;
        SlotIndexForSort = slotID;
        mMountEquipInPackList.Sort(SortPackList);
    }

    /// <summary>
    /// Puts gear that can go in the chosen slot first, then gear with higher fight power from its
    /// addon package. Returns 0 only if mMount or an item is missing.
    /// </summary>
    private int SortPackList(MOUNTEQUIP_INFO i, MOUNTEQUIP_INFO j)
    {
        if (mMount == null || i.MountEquip == null || j.MountEquip == null)
        {
            return 0;
        }
        // Tips are off so that sorting raises no notifications.
        bool iEabled = CanEquipInMount(MountIdForSort, (int)i.MountEquip.Tid, SlotIndexForSort, false);
        bool jEabled = CanEquipInMount(MountIdForSort, (int)j.MountEquip.Tid, SlotIndexForSort, false);
        if(iEabled && !jEabled)
        {
            return -1;
        }
        else if(!iEabled && jEabled)
        {
            return 1;
        }
        else
        {
            List<uint> leftProps = new List<uint>();
            leftProps.Add((uint)i.MountEquip.add_on_id);
            int leftPower = UEGlobal.GetFightPowerByAddonPackIDs(leftProps);

            List<uint> rightProps = new List<uint>();
            rightProps.Add((uint)j.MountEquip.add_on_id);
            int rightPower = UEGlobal.GetFightPowerByAddonPackIDs(rightProps);

            // For example, with powers 120 and 90, left <= right is false, so it returns -1 and
            // the 120 item comes first. Equal powers return 1.
            return leftPower <= rightPower ? 1 : -1;
        }
    }

    /// <summary>
    /// Two gates apply: the player level must reach mount_equip_unlock_level, and the mount must be
    /// unlocked and pass IsFullMount. showTips decides whether a failure is notified, and
    /// isMountEquip chooses between the two message variants. A missing special-id config fails
    /// without a tip.
    /// </summary>
    public bool CanEquipInMountAboutSlot(int moutId,bool showTips = true,bool isMountEquip = true)
    {
        SPECIAL_ID_CONFIG SpecialIDConfig = UEDataUtil.GetSpecialIDConfig();
        if (SpecialIDConfig == null)
        {
            return false;
        }
        if(SpecialIDConfig.mount_equip_unlock_level > UEGlobal.GetHostPlayerLevel())
        {
            if (showTips)
            {
                if (isMountEquip)
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_LEVEL"), SpecialIDConfig.mount_equip_unlock_level), DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_LEVEL2"), SpecialIDConfig.mount_equip_unlock_level), DlgTipMan.MessageType.ERROR);
                }
            }
            return false;
        }
        // A locked mount and a mount that is not full share one message.
        if(mMount.GetUnlockMountInfo(moutId) == null || !mMount.IsFullMount(mMount.GetUnlockMountInfo(moutId)))
        {
            if (showTips)
            {
                if (isMountEquip)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_NOT_FULL"), DlgTipMan.MessageType.ERROR);
                }
                else
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_UNLOCK_NOT_FULL2"), DlgTipMan.MessageType.ERROR);
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Rejects a null item and a piece item. Other items pass.
    /// </summary>
    private bool CanEquipByPiece(int moutId, UEIvtrMountEquip armItem,int slotPsoition, bool showTips = true)
    {
        if (armItem == null)
        {
            return false;
        }
        if (armItem.is_piece)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The item's slot_max_quality must not exceed the quality of that slot on the mount. For
    /// example, an item at 4 in a slot of 3 is rejected with a tip. A missing quality list or an
    /// out-of-range slot fails without a tip.
    /// </summary>
    private bool CanEquipByQuility(int moutId, UEIvtrMountEquip armItem, int slotPsoition, bool showTips = true)
    {
        if (armItem == null)
        {
            return false;
        }
        List<uint> qulities = mMount.GetMountEquipSlotQuilty(moutId);
        if (qulities != null && qulities.Count > slotPsoition)
        {

            if (armItem.slot_max_quality > qulities[slotPsoition])
            {
                if (showTips)
                    UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_EQUIP_QUALITY"), DlgTipMan.MessageType.ERROR);
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rejects the item if any gear currently on the mount has the same affix, including gear in
    /// the target slot itself. Fails without a tip when the mount is locked or has no gear array.
    /// </summary>
    private bool CanEquipByAffix(int moutId, UEIvtrMountEquip armItem, int slotPsoition, bool showTips = true)
    {
        if (armItem == null)
        {
            return false;
        }
        UEHostMount.MountInfo.UnLockMount Info = mMount.GetUnlockMountInfo(moutId);
        if (Info != null && Info.MountEquipId != null)
        {
            bool bSameAffix = false;
            for (int i = 0; i < Info.MountEquipId.Length; i++)
            {
                UEIvtrMountEquip equip = UEIvtrItem.CreateItem((uint)Info.MountEquipId[i], 0, 1) as UEIvtrMountEquip;
                if (equip != null)
                {
                    if (equip.affix == armItem.affix)
                    {
                        if (showTips)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_EQUIP_AFFIX"), DlgTipMan.MessageType.ERROR);
                        }
                        bSameAffix = true;
                        return false;
                    }
                }
            }
            return !bSameAffix;
        }

        return false;
    }

    /// <summary>
    /// The player level must reach the item's limit_level.
    /// </summary>
    private bool CanEquipByLevel(UEIvtrMountEquip armItem,bool showTips = true)
    {
        if (armItem == null)
        {
            return false;
        }
        if(UEGlobal.GetHostPlayerLevel() < armItem.limit_level)
        {
            if (showTips)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("MOUNT_EQUIP_CANNOT_EQUIP_LEVEL"), armItem.limit_level), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the slot gate first, then the piece, quality, affix and level checks. The &amp;&amp;
    /// operators short-circuit, so only the first failing check can show a tip. The item is built
    /// from its template id, and an id that does not produce mount gear fails.
    /// </summary>
    public bool CanEquipInMount(int moutId, int mountEquipID, int slotPsoition, bool showTips = true)
    {
        if (CanEquipInMountAboutSlot(moutId, showTips))
        {
            UEIvtrMountEquip armItem = UEIvtrItem.CreateItem((uint)mountEquipID, 0, 1) as UEIvtrMountEquip;
            if (armItem != null && CanEquipByPiece(moutId, armItem, slotPsoition, showTips) && CanEquipByQuility(moutId, armItem, slotPsoition, showTips) &&
                CanEquipByAffix(moutId, armItem, slotPsoition, showTips) && CanEquipByLevel(armItem, showTips))
            {
                return true;
            }
        }
        return false;
    }
}
