/*
 * Keeps the local player's wing records in sync with server replies and answers queries about them
 * for the wing dialogs. Server messages enter through SetWingInfo, SetUpgradeInfo, SetBreakInfo
 * and SetWingTimeLimitActiveInfo. These rebuild per-wing records in mInfo and then push the new
 * state into DlgWing and related dialogs when those dialogs exist. A record moves between
 * upgrading, breakthrough and OK states. Attribute values are config increments times server sub
 * levels, and IsAttrFull compares them with config maxima. Quenching results wait in two pending
 * slots until the server confirms them or the UI clears them, while the query methods combine
 * mInfo with wing configs, player level, items, money and task counts.
 */
using System.Collections.Generic;
using BelraVex;

public class UEHostWing
{
    /// <summary>
    /// Single store that every handler and query here reads and writes. Handlers replace list
    /// entries with new UnLock objects, so a record fetched before a server message may no longer
    /// be the stored one afterwards.
    /// </summary>
    public UEHostWing.WingInfo mInfo = new UEHostWing.WingInfo();
    /// <summary>
    /// Quenching result waiting for the server's confirmation. OnConfirmResult applies it only when
    /// the confirmation matches it field by field, then clears it.
    /// </summary>
    private UEGSS2CWingQuenchRe needToConfigrmresult = null;
    /// <summary>
    /// Quenching result the player has not saved yet. The three methods below set, read and clear
    /// it, and it also decides which display type GetUnSavedWingQuenchingDisPlayType reports.
    /// </summary>
    private UEGSS2CWingQuenchRe unSavedQuenchingResult = null;

    /// <summary>
    /// Holds the two per-wing lists. The constructor creates both lists empty, so the loops below
    /// can read Count straight away.
    /// </summary>
    public class WingInfo
    {
        /// <summary>
        /// Set from the message's wingID in SetWingInfo; no other method here reads it.
        /// </summary>
        public int curID;

        public int curSwitchID;

        /// <summary>
        /// One record per wing the server has reported. SetWingInfo keeps it in UI wing list order
        /// by sorting after each insert. Ids stay unique because every writer here replaces a
        /// matching id instead of adding a second one.
        /// </summary>
        public List<UEHostWing.WingInfo.UnLock> lstUnlock;

        /// <summary>
        /// Time-limited activation entries, upserted by id in SetWingTimeLimitActiveInfo. A
        /// timeStamp of zero counts as not active in GetTimeActiveNum and BeAcitveTimeLimit.
        /// </summary>
        public List<UEHostWing.WingInfo.TimeInfo> lstTimeInfo;

        public WingInfo()
        {
            this.lstUnlock = new List<UEHostWing.WingInfo.UnLock>();
            this.lstTimeInfo = new List<UEHostWing.WingInfo.TimeInfo>();
        }

        /// <summary>
        /// Linear search that returns a record only when its state is OK. A wing still upgrading or
        /// at breakthrough yields null, unlike the outer GetUnlockInfo, which matches any state.
        /// Quenching updates go through here, so they only ever touch finished wings.
        /// </summary>
        public UEHostWing.WingInfo.UnLock GetWingInfo(int wingID)
        {
            if (this.lstUnlock != null)
            {
                for (int i = 0; i < this.lstUnlock.Count; i++)
                {
                    UEHostWing.WingInfo.UnLock unLock = this.lstUnlock[i];
                    if (unLock != null && unLock.id == wingID && unLock.state == WING_STATE.WING_STATE_OK)
                    {
                        return unLock;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Client-side record of one wing. attrValue has ten slots, one for each of the ten
        /// attribute items of the wing's upgrade config.
        /// </summary>
        public class UnLock
        {
            public int id;

            public WING_STATE state;

            public int[] attrValue;

            public int bless;

            public int item_index;

            public int stage;

            /// <summary>
            /// Number of filled quenching points. UpdateWingQuenchingPointInfo treats it as the
            /// used length of quenchingInfos and raises it by one on each append.
            /// </summary>
            public int quench_point_conut;

            public List<UEGSS2CWingInfo.QuenchInfo> quenchingInfos;

            public UnLock()
            {
                this.quenchingInfos = new List<UEGSS2CWingInfo.QuenchInfo>();
            }
        }

        public class TimeInfo
        {
            public uint id;

            public uint timeStamp;
        }
    }

    /// <summary>
    /// Overwrites any earlier pending result, so only the latest one can ever be confirmed.
    /// </summary>
    public void SetNeedToConfirmResult(UEGSS2CWingQuenchRe cmd)
    {
        this.needToConfigrmresult = cmd;
    }

    /// <summary>
    /// Applies the pending result only when type, value, wing tid and point index all equal the
    /// stored ones. A mismatched or late confirmation changes nothing and leaves the pending result
    /// in place.
    /// </summary>
    public void OnConfirmResult(UEGSS2CWingQuenchResultConfirmRe cmd)
    {
        if (cmd != null && this.needToConfigrmresult != null && cmd.type == this.needToConfigrmresult.type && cmd.value == this.needToConfigrmresult.value && cmd.wing_tid == this.needToConfigrmresult.wing_tid && cmd.pointIndex == this.needToConfigrmresult.pointIndex)
        {
            this.UpdateWingQuenchingPointInfo(cmd.wing_tid, cmd.pointIndex, cmd.type, cmd.value);
            // Cleared after applying, so a repeated confirmation for the same point does nothing.
            this.needToConfigrmresult = null;
        }
    }

    public void SetUnSavedQuenchingResult(UEGSS2CWingQuenchRe cmd)
    {
        this.unSavedQuenchingResult = cmd;
    }

    /// <summary>
    /// Hands the unsaved result back through the ref argument. When there is none it writes null,
    /// so the caller's previous value is overwritten in both cases.
    /// </summary>
    public bool IsQuenchingResultUnSaved(ref UEGSS2CWingQuenchRe info)
    {
        if (this.unSavedQuenchingResult == null)
        {
            info = null;
            return false;
        }
        info = this.unSavedQuenchingResult;
        return true;
    }

    public void ClearQuenchingUnSavedresult()
    {
        this.unSavedQuenchingResult = null;
    }

    /// <summary>
    /// Handles the full wing-info message. When go_ahead is positive it upserts one record per
    /// entry, promotes full-attribute records to breakthrough, and then takes one of three UI
    /// branches chosen by num, purpose and wingID. When go_ahead is zero or less, only curID
    /// changes.
    /// </summary>
    public void SetWingInfo(UEGSS2CWingInfo cmd)
    {
        this.mInfo.curID = cmd.wingID;
        // Count of OK wings before this update. It is compared below with the count after the
        // update, so that the first wing to reach OK triggers an automatic switch request.
        int num = this.GetCanWingNum();
        if (cmd.go_ahead > 0)
        {
            for (int i = 0; i < cmd.num; i++)
            {
                UEHostWing.WingInfo.UnLock unLock = new UEHostWing.WingInfo.UnLock();
                unLock.id = cmd.Info[i].tid;
                unLock.stage = cmd.Info[i].stage;
                // Only stage 2 counts as fully unlocked. Any lower stage is stored as upgrading;
                // the loop below moves it to breakthrough once its attributes are full.
                unLock.state = ((cmd.Info[i].stage == 2) ? WING_STATE.WING_STATE_OK : WING_STATE.WING_STATE_UPGRADE);
                unLock.attrValue = new int[10];
                WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)unLock.id);
                // A missing wing or upgrade config ends the whole method. Entries after this one,
                // the promotion pass and every UI update below are then skipped.
                if (wingConfig == null)
                {
                    return;
                }
                WING_UPGRADE_CONFIG wingUpgradeConfig = UEDataUtil.GetWingUpgradeConfig(wingConfig.upgrade_tid);
                if (wingUpgradeConfig == null)
                {
                    return;
                }
                // Each slot is the per-step increment times the server's sub level. For example,
                // an increment of 5 at sub level 3 stores 15, which IsAttrFull later compares with
                // that slot's maximum.
                for (int j = 0; j < 10; j++)
                {
                    unLock.attrValue[j] = wingUpgradeConfig.attr_item[j].incr_attr_each_up * (int)cmd.Info[i].sub_level[j];
                }
                unLock.bless = (int)cmd.Info[i].bless;
                unLock.item_index = (int)cmd.Info[i].item_index;
                unLock.quench_point_conut = cmd.Info[i].quench_point_conut;
                // Quench points are copied only when the server reports a positive count;
                // otherwise quenchingInfos stays empty.
                if (unLock.quench_point_conut > 0)
                {
                    unLock.quenchingInfos.AddRange((IEnumerable<UEGSS2CWingInfo.QuenchInfo>)cmd.Info[i].quenchingInfos);
                }
                // Replaces the existing record for this id, or appends one if none exists, so each
                // id appears only once.
                bool flag = false;
                for (int k = 0; k < this.mInfo.lstUnlock.Count; k++)
                {
                    if (this.mInfo.lstUnlock[k].id == unLock.id)
                    {
                        this.mInfo.lstUnlock[k] = unLock;
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    this.mInfo.lstUnlock.Add(unLock);
                }
                // Re-sorted after every entry to keep records in UI wing list order, which the
                // index lookup further down depends on.
                this.mInfo.lstUnlock.Sort(new System.Comparison<UEHostWing.WingInfo.UnLock>(this.SortByIndex));
                DlgWing dialog = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                // Refreshes the breakthrough view for the selected wing when the dialog is on that
                // page. GetUnlockInfo returns null if the selected wing has no record.
                if (dialog != null && dialog.mNowPage == 3 && dialog.mCurSelWingID > 0)
                {
                    UEHostWing.WingInfo.UnLock unlockInfo = this.GetUnlockInfo(dialog.mCurSelWingID);
                    dialog.BreakSet(unlockInfo);
                }
            }
            for (int l = 0; l < this.mInfo.lstUnlock.Count; l++)
            {
                // Second pass over all records, not just the new ones. IsAttrFull is evaluated
                // first and, when it returns true, itself sets breakthrough on the first record
                // below stage 2 with that id. A wing below stage 2 with every open attribute at
                // its maximum therefore ends up in breakthrough.
                if (this.IsAttrFull(this.mInfo.lstUnlock[l].id) && this.mInfo.lstUnlock[l].state == WING_STATE.WING_STATE_UPGRADE && this.mInfo.lstUnlock[l].stage < 2)
                {
                    this.mInfo.lstUnlock[l].state = WING_STATE.WING_STATE_BREAK;
                }
            }
            // A single-entry message with purpose 1 rebuilds that wing's dialog cell as upgrading
            // and inactive, with its name taken from the UI wing list.
            if (cmd.num == 1 && cmd.purpose == 1)
            {
                WingCell wingCell = new WingCell();
                wingCell.wingID = cmd.Info[0].tid;
                wingCell.state = WING_STATE.WING_STATE_UPGRADE;
                wingCell.isActive = false;
                List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
                for (int m = 0; m < lstWing.Count; m++)
                {
                    if (wingCell.wingID == (long)((ulong)lstWing[m].tid))
                    {
                        wingCell.name = lstWing[m].name;
                        break;
                    }
                }
                DlgWing dialog2 = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                if (dialog2 != null)
                {
                    bool flag2 = false;
                    for (int n = 0; n < dialog2.cellData.Count; n++)
                    {
                        if (dialog2.cellData[n].wingID == (long)cmd.Info[0].tid)
                        {
                            dialog2.cellData[n] = wingCell;
                            flag2 = true;
                            break;
                        }
                    }
                    int canWingNum = this.GetCanWingNum();
                    // If no wing was OK before and exactly one is now, a switch request is sent
                    // for the reported wing. For example, counts of 0 then 1 send RequestWing(1,
                    // tid). A missing host user returns before any dialog refresh.
                    if (num == 0 && canWingNum == 1)
                    {
                        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                        if (hostPlayer != null)
                        {
                            UEHostUser hostUser = UEGlobal.GetHostUser();
                            if (hostUser == null)
                            {
                                return;
                            }
                            hostUser.HostWing.RequestWing(1, cmd.Info[0].tid);
                        }
                    }
                    // Position of the reported wing in the sorted list. It stays 0 when the wing
                    // is not found, so the first record is passed to UpgradeSet.
                    int index = 0;
                    for (int num2 = 0; num2 < this.mInfo.lstUnlock.Count; num2++)
                    {
                        if (this.mInfo.lstUnlock[num2].id == (int)cmd.Info[0].tid)
                        {
                            index = num2;
                            break;
                        }
                    }
                    dialog2.RefreshGold();
                    dialog2.ShowMsgTip(5);
                    // The upgrade view is refreshed only if the dialog already had a cell for this
                    // wing.
                    if (flag2)
                    {
                        dialog2.UpgradeSet(this.mInfo.lstUnlock[index]);
                        dialog2.UpdateLeftScroll();
                    }
                }
                // Sends a usage event carrying the wing's stage, but only when a record exists for
                // it.
                if (this.GetUnlockInfo(cmd.Info[0].tid) != null)
                {
                    UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.WING, GROWTHY_USERITEM_STATETYPE.OWN, cmd.Info[0].tid.ToString(), this.GetUnlockInfo(cmd.Info[0].tid).stage.ToString());
                }
            }
            else if (cmd.num == 0 && cmd.wingID > 0)
            {
                // A message with no entries and a positive wingID only updates the switch button
                // for that wing.
                DlgWing dialog3 = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                if (dialog3 != null)
                {
                    dialog3.UpdateSwitchBtn(cmd.wingID);
                }
            }
            else
            {
                // Any other message reinitialises a visible dialog on the cell that GetFirstCanDo
                // picks.
                DlgWing dialog4 = UEGlobal.GetUIMan().GetDialog<DlgWing>();
                if (dialog4 != null && dialog4.IsShow())
                {
                    int firstCanDo = dialog4.GetFirstCanDo();
                    dialog4.UIInit(dialog4.cellData[firstCanDo].wingID);
                }
            }
        }
    }

    /// <summary>
    /// Applies an upgrade reply to a wing that already has a record. Replies for unknown wings or
    /// wings with missing configs are ignored. The stored record is replaced by a fresh upgrading
    /// record whose attributes are rebuilt from the reply's sub levels.
    /// </summary>
    public void SetUpgradeInfo(UEGSS2CWingTrain_Re cmd)
    {
        UEHostWing.WingInfo.UnLock unlockInfo = this.GetUnlockInfo(cmd.wingID);
        if (unlockInfo == null)
        {
            return;
        }
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)cmd.wingID);
        if (wingConfig == null)
        {
            return;
        }
        WING_UPGRADE_CONFIG wingUpgradeConfig = UEDataUtil.GetWingUpgradeConfig(wingConfig.upgrade_tid);
        if (wingUpgradeConfig == null)
        {
            return;
        }
        UEHostWing.WingInfo.UnLock unLock = new UEHostWing.WingInfo.UnLock();
        unLock.id = cmd.wingID;
        unLock.state = WING_STATE.WING_STATE_UPGRADE;
        unLock.attrValue = new int[10];
        for (int i = 0; i < 10; i++)
        {
            unLock.attrValue[i] = wingUpgradeConfig.attr_item[i].incr_attr_each_up * (int)cmd.sub_level[i];
        }
        unLock.item_index = (int)cmd.item_index;
        int num = -1;
        // num2 ends as the zero-based position, among open attribute slots, of the first slot
        // whose value changed. For example, with slots 0, 1 and 3 open and slot 3 changed, num2 is
        // 2. If the changed slot is closed, num2 points at the last open slot before it. If no
        // slot changed, num2 is the open count minus one.
        int num2 = -1;
        for (int j = 0; j < this.mInfo.lstUnlock.Count; j++)
        {
            if (this.mInfo.lstUnlock[j].id == cmd.wingID)
            {
                for (int k = 0; k < 10; k++)
                {
                    if (wingUpgradeConfig.attr_item[k].is_open_attr > 0)
                    {
                        num2++;
                    }
                    if (this.mInfo.lstUnlock[j].attrValue[k] != unLock.attrValue[k])
                    {
                        num = k;
                        break;
                    }
                }
                // The record is replaced only after the comparison above, because the comparison
                // needs the old values.
                this.mInfo.lstUnlock[j] = unLock;
                break;
            }
        }
        DlgWing dialog = UEGlobal.GetUIMan().GetDialog<DlgWing>();
        if (dialog != null)
        {
            // Full attributes switch the dialog to the breakthrough view for this wing. Otherwise
            // the upgrade animations play only when this wing is the one selected in the dialog.
            if (this.IsAttrFull(unLock.id))
            {
                dialog.FireEffect = false;
                dialog.UITweenPlay(unLock.id, 0);
                dialog.BreakSet(unLock);
            }
            else
            {
                if (cmd.wingID == dialog.mCurSelWingID)
                {
                    dialog.FireCellTween();
                    dialog.UpgradeSet(unLock);
                    // num2 stays -1 when the wing had no record, and in that case no slot
                    // animation is requested.
                    if (num2 != -1)
                    {
                        dialog.UpgradeBack(num2);
                    }
                }
            }
            dialog.RefreshGold();
        }
    }

    /// <summary>
    /// Handles a breakthrough reply. On failure the wing stays in breakthrough with its new bless
    /// value and attributes. On success it becomes OK, the player may be switched to it, and the
    /// wing and quenching dialogs are refreshed.
    /// </summary>
    public void SetBreakInfo(UEGSS2CWingUpgrade_Re cmd)
    {
        if (!cmd.bSucceed)
        {
            WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)cmd.wingID);
            if (wingConfig == null)
            {
                return;
            }
            WING_UPGRADE_CONFIG wingUpgradeConfig = UEDataUtil.GetWingUpgradeConfig(wingConfig.upgrade_tid);
            if (wingUpgradeConfig == null)
            {
                return;
            }
            UEHostWing.WingInfo.UnLock unLock = new UEHostWing.WingInfo.UnLock();
            unLock.id = cmd.wingID;
            unLock.state = WING_STATE.WING_STATE_BREAK;
            unLock.attrValue = new int[10];
            for (int i = 0; i < 10; i++)
            {
                unLock.attrValue[i] = (int)cmd.sub_level[i] * wingUpgradeConfig.attr_item[i].incr_attr_each_up;
            }
            unLock.bless = (int)cmd.bless;
            // Only an existing record is replaced. A reply for a wing with no record leaves mInfo
            // unchanged but still drives the dialog.
            for (int j = 0; j < this.mInfo.lstUnlock.Count; j++)
            {
                if (this.mInfo.lstUnlock[j].id == cmd.wingID)
                {
                    this.mInfo.lstUnlock[j] = unLock;
                    break;
                }
            }
            DlgWing dialog = UEGlobal.GetUIMan().GetDialog<DlgWing>();
            if (dialog != null)
            {
                dialog.FireBreakEffect();
                dialog.EffectFly((int)cmd.bless);
                dialog.BreakSet(unLock);
                dialog.ShowMsgTip(1);
                dialog.RefreshGold();
            }
        }
        else
        {
            UEHostWing.WingInfo.UnLock unLock2 = new UEHostWing.WingInfo.UnLock();
            unLock2.id = cmd.wingID;
            unLock2.state = WING_STATE.WING_STATE_OK;
            unLock2.attrValue = new int[10];
            for (int k = 0; k < 10; k++)
            {
                // On success, sub_level values are stored as received rather than multiplied by
                // the per-step increment.
                unLock2.attrValue[k] = (int)cmd.sub_level[k];
            }
            unLock2.bless = (int)cmd.bless;
            // OK count before the replacement. Going from 0 to 1 while no time-limited wing is
            // active sends a switch request, and flag tells OKSet that the request was sent.
            int canWingNum = this.GetCanWingNum();
            for (int l = 0; l < this.mInfo.lstUnlock.Count; l++)
            {
                if (this.mInfo.lstUnlock[l].id == cmd.wingID)
                {
                    this.mInfo.lstUnlock[l] = unLock2;
                    break;
                }
            }
            int canWingNum2 = this.GetCanWingNum();
            int timeActiveNum = this.GetTimeActiveNum();
            bool flag = false;
            if (canWingNum == 0 && canWingNum2 == 1 && timeActiveNum == 0)
            {
                UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                if (hostPlayer != null)
                {
                    UEHostUser hostUser = UEGlobal.GetHostUser();
                    if (hostUser == null)
                    {
                        // A missing host user returns before the cell, OKSet and quenching tab
                        // refreshes below.
                        return;
                    }
                    hostUser.HostWing.RequestWing(1, cmd.wingID);
                    flag = true;
                }
            }
            WingCell wingCell = new WingCell();
            wingCell.wingID = cmd.wingID;
            wingCell.isActive = false;
            List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
            for (int m = 0; m < lstWing.Count; m++)
            {
                if (wingCell.wingID == (long)((ulong)lstWing[m].tid))
                {
                    wingCell.name = lstWing[m].name;
                    break;
                }
            }
            DlgWing dialog2 = UEGlobal.GetUIMan().GetDialog<DlgWing>();
            if (dialog2 != null)
            {
                for (int n = 0; n < dialog2.cellData.Count; n++)
                {
                    if (dialog2.cellData[n].wingID == cmd.wingID)
                    {
                        dialog2.cellData[n] = wingCell;
                        break;
                    }
                }
                dialog2.OKSet(unLock2, flag);
                dialog2.StopLoopEffect();
            }
            DlgWingMain dialog3 = UEGlobal.GetUIMan().GetDialog<DlgWingMain>();
            if (dialog3 != null)
            {
                dialog3.ReFreshQuenchingTab();
            }
        }
    }

    /// <summary>
    /// Counts records in OK state. SetWingInfo and SetBreakInfo compare this count before and after
    /// an update.
    /// </summary>
    public int GetCanWingNum()
    {
        int num = 0;
        for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
        {
            if (this.mInfo.lstUnlock[i].state == WING_STATE.WING_STATE_OK)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns true when the wing has a record and every open slot in its upgrade config exactly
    /// equals attr_max_num; closed slots are ignored. For example, maxima 100 and 50 with values
    /// 100 and 50 give true, while 100 and 45 give false. On true it also sets the first matching
    /// record below stage 2 to breakthrough, so asking this question changes state.
    /// </summary>
    public bool IsAttrFull(int id)
    {
        bool flag = false;
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)id);
        if (wingConfig == null)
        {
            return false;
        }
        WING_UPGRADE_CONFIG wingUpgradeConfig = UEDataUtil.GetWingUpgradeConfig(wingConfig.upgrade_tid);
        if (wingUpgradeConfig == null)
        {
            return false;
        }
        bool flag2 = false;
        bool flag3 = true;
        for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
        {
            if (this.mInfo.lstUnlock[i].id == id)
            {
                flag2 = true;
                for (int j = 0; j < 10; j++)
                {
                    if (wingUpgradeConfig.attr_item[j].is_open_attr > 0 && wingUpgradeConfig.attr_item[j].attr_max_num != this.mInfo.lstUnlock[i].attrValue[j])
                    {
                        flag3 = false;
                        break;
                    }
                }
            }
        }
        flag = (flag2 && flag3);
        if (flag)
        {
            for (int k = 0; k < this.mInfo.lstUnlock.Count; k++)
            {
                if (this.mInfo.lstUnlock[k].id == id && this.mInfo.lstUnlock[k].stage < 2)
                {
                    this.mInfo.lstUnlock[k].state = WING_STATE.WING_STATE_BREAK;
                    break;
                }
            }
        }
        return flag;
    }

    /// <summary>
    /// Returns InValid when nothing is unsaved; otherwise it returns the display type of the
    /// unsaved wing.
    /// </summary>
    public WING_UI_TYPE GetUnSavedWingQuenchingDisPlayType()
    {
        if (this.unSavedQuenchingResult != null)
        {
            return this.GetWingUIType(this.unSavedQuenchingResult.wing_tid);
        }
        return WING_UI_TYPE.InValid;
    }

    /// <summary>
    /// Looks up the display type in the UI wing list. Negative ids, a missing list or no match all
    /// give InValid.
    /// </summary>
    public WING_UI_TYPE GetWingUIType(int wingId)
    {
        if (wingId >= 0)
        {
            List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
            if (lstWing != null)
            {
                int i = 0;
                int count = lstWing.Count;
                while (i < count)
                {
                    if (lstWing[i] != null && (long)((ulong)lstWing[i].tid) == (long)wingId)
                    {
                        return (WING_UI_TYPE)lstWing[i].disPlayType;
                    }
                    i++;
                }
            }
        }
        return WING_UI_TYPE.InValid;
    }

    /// <summary>
    /// With All, returns every UI wing id; any other type keeps only the wings whose disPlayType
    /// equals it. Null list entries are skipped.
    /// </summary>
    public List<int> GetAllWingID(WING_UI_TYPE type = WING_UI_TYPE.All)
    {
        List<int> list = new List<int>();
        List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
        if (lstWing != null)
        {
            for (int i = 0; i < lstWing.Count; i++)
            {
                if (lstWing[i] != null)
                {
                    bool flag = false;
                    if (type == WING_UI_TYPE.All)
                    {
                        flag = true;
                    }
                    else
                    {
                        if ((int)type == lstWing[i].disPlayType)
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                    {
                        list.Add((int)lstWing[i].tid);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Works like GetAllWingID but also requires a wing config and a player level at least the
    /// wing's unlock level. With no host player the list comes back empty.
    /// </summary>
    public List<int> GetLevelOkID(WING_UI_TYPE type = WING_UI_TYPE.All)
    {
        List<int> list = new List<int>();
        List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (lstWing != null)
        {
            for (int i = 0; i < lstWing.Count; i++)
            {
                if (lstWing[i] != null)
                {
                    bool flag = false;
                    if (type == WING_UI_TYPE.All)
                    {
                        flag = true;
                    }
                    else
                    {
                        if ((int)type == lstWing[i].disPlayType)
                        {
                            flag = true;
                        }
                    }
                    if (flag)
                    {
                        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig(lstWing[i].tid);
                        if (wingConfig != null && hostPlayer != null)
                        {
                            if (hostPlayer.Level >= (long)((ulong)wingConfig.unlock_level))
                            {
                                list.Add((int)lstWing[i].tid);
                            }
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Builds the dialog cells. Every record comes first, in lstUnlock order with its own state.
    /// After those, each level-eligible wing that has no record is added as locked, so no wing
    /// appears twice.
    /// </summary>
    public List<WingCell> GetWingCellData()
    {
        List<WingCell> list = new List<WingCell>();
        List<int> levelOkID = this.GetLevelOkID(WING_UI_TYPE.All);
        for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
        {
            WingCell wingCell = new WingCell();
            wingCell.state = this.mInfo.lstUnlock[i].state;
            wingCell.wingID = this.mInfo.lstUnlock[i].id;
            list.Add(wingCell);
        }
        for (int j = 0; j < levelOkID.Count; j++)
        {
            bool flag = true;
            for (int k = 0; k < this.mInfo.lstUnlock.Count; k++)
            {
                if (this.mInfo.lstUnlock[k].id == levelOkID[j])
                {
                    flag = false;
                }
            }
            if (flag)
            {
                WingCell wingCell2 = new WingCell();
                wingCell2.state = WING_STATE.WING_STATE_LOCKED;
                wingCell2.wingID = levelOkID[j];
                list.Add(wingCell2);
            }
        }
        return list;
    }

    /// <summary>
    /// Builds the cells for the quenching tab. OK wings with a quenching config come first. Then
    /// come level-eligible wings that have a quenching config but are not OK, shown as locked, so a
    /// wing still upgrading appears locked here.
    /// </summary>
    public List<WingCell> GetAllCanQuenchingCellData()
    {
        List<WingCell> list = new List<WingCell>();
        List<int> levelOkID = this.GetLevelOkID(WING_UI_TYPE.All);
        if (this.mInfo != null && this.mInfo.lstUnlock != null)
        {
            for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
            {
                if (this.mInfo.lstUnlock[i] != null && this.mInfo.lstUnlock[i].state == WING_STATE.WING_STATE_OK)
                {
                    WING_QUENCHING_CONFIG wingQuenchingConfig = UEDataUtil.GetWingQuenchingConfig((uint)this.mInfo.lstUnlock[i].id);
                    if (wingQuenchingConfig != null)
                    {
                        WingCell wingCell = new WingCell();
                        wingCell.state = WING_STATE.WING_STATE_OK;
                        wingCell.wingID = this.mInfo.lstUnlock[i].id;
                        list.Add(wingCell);
                    }
                }
            }
        }
        for (int j = 0; j < levelOkID.Count; j++)
        {
            bool flag = true;
            for (int k = 0; k < this.mInfo.lstUnlock.Count; k++)
            {
                if (this.mInfo.lstUnlock[k].id == levelOkID[j] && this.mInfo.lstUnlock[k].state == WING_STATE.WING_STATE_OK)
                {
                    flag = false;
                }
            }
            if (flag)
            {
                WING_QUENCHING_CONFIG wingQuenchingConfig2 = UEDataUtil.GetWingQuenchingConfig((uint)levelOkID[j]);
                if (wingQuenchingConfig2 != null)
                {
                    WingCell wingCell2 = new WingCell();
                    wingCell2.state = WING_STATE.WING_STATE_LOCKED;
                    wingCell2.wingID = levelOkID[j];
                    list.Add(wingCell2);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Runs its checks in order: an OK record, level eligibility, a quenching config, money
    /// covering the fee, enough consume items, and at least one element wing item. The first
    /// failing check returns false. A missing treasure or pack set counts as zero, so a fee of 500
    /// with 400 money fails.
    /// </summary>
    public bool isWingCanQuenching(int wingID)
    {
        UEHostWing.WingInfo.UnLock wingInfo = this.GetWingInfo(wingID);
        if (wingInfo == null)
        {
            return false;
        }
        List<int> levelOkID = this.GetLevelOkID(WING_UI_TYPE.All);
        if (levelOkID == null)
        {
            return false;
        }
        bool flag = false;
        for (int i = 0; i < levelOkID.Count; i++)
        {
            if (levelOkID[i] == wingID)
            {
                flag = true;
                break;
            }
        }
        if (!flag)
        {
            return false;
        }
        WING_QUENCHING_CONFIG wingQuenchingConfig = UEDataUtil.GetWingQuenchingConfig((uint)wingID);
        if (wingQuenchingConfig == null)
        {
            return false;
        }
        int fee = wingQuenchingConfig.fee;
        long num = (UEGlobal.GetHostTreasure() != null) ? UEGlobal.GetHostTreasure().Money : 0L;
        if ((long)fee > num)
        {
            return false;
        }
        int consumeItemNum = wingQuenchingConfig.consumeItemNum;
        int num2 = (UEGlobal.GetHostPackSet() != null) ? UEGlobal.GetHostPackSet().GetItemNum((uint)wingQuenchingConfig.consumeItemTid, true) : 0;
        if (consumeItemNum > num2)
        {
            return false;
        }
        if (!this.DoesHostHaveAnyElementWing())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Counts OK wings that have a quenching config, filtered by display type unless the type is
    /// All. Under a specific type, a wing with no UI data is not counted.
    /// </summary>
    public int GetCanQuenchingNum(WING_UI_TYPE type = WING_UI_TYPE.All)
    {
        if (this.mInfo == null || this.mInfo.lstUnlock == null)
        {
            return 0;
        }
        int num = 0;
        for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
        {
            UEHostWing.WingInfo.UnLock unLock = this.mInfo.lstUnlock[i];
            if (unLock != null)
            {
                if (type != WING_UI_TYPE.All)
                {
                    UIDataWing wingUIData = this.GetWingUIData(unLock.id);
                    if (wingUIData != null && wingUIData.disPlayType == (int)type)
                    {
                        if (unLock.state == WING_STATE.WING_STATE_OK && UEDataUtil.GetWingQuenchingConfig((uint)unLock.id) != null)
                        {
                            num++;
                        }
                    }
                }
                else
                {
                    if (unLock.state == WING_STATE.WING_STATE_OK && UEDataUtil.GetWingQuenchingConfig((uint)unLock.id) != null)
                    {
                        num++;
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Returns the UI list entry whose tid equals the id, or null when there is no list or no
    /// match.
    /// </summary>
    public UIDataWing GetWingUIData(int wingId)
    {
        List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
        if (lstWing != null)
        {
            int i = 0;
            int count = lstWing.Count;
            while (i < count)
            {
                if (lstWing[i] != null && (long)((ulong)lstWing[i].tid) == (long)wingId)
                {
                    return lstWing[i];
                }
                i++;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns true as soon as the pack set holds at least one of any item listed in
    /// element_wing_tid. It returns false when the config, the list or the pack set is missing.
    /// </summary>
    public bool DoesHostHaveAnyElementWing()
    {
        SPECIAL_ID_CONFIG specialIDConfig = UEDataUtil.GetSpecialIDConfig();
        if (specialIDConfig != null)
        {
            int[] element_wing_tid = specialIDConfig.element_wing_tid;
            if (element_wing_tid != null)
            {
                for (int i = 0; i < element_wing_tid.Length; i++)
                {
                    int num = (UEGlobal.GetHostPackSet() != null) ? UEGlobal.GetHostPackSet().GetItemNum((uint)element_wing_tid[i], true) : 0;
                    if (num > 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Writes one quenching point of an OK wing. Type must be 0 to 4 and value non-negative. An
    /// index below quench_point_conut overwrites that point. An index equal to it appends a point
    /// if the config allows more; for example, count 2, index 2 and a config maximum of 4 appends,
    /// and the count becomes 3. A larger index is logged as an error.
    /// </summary>
    public void UpdateWingQuenchingPointInfo(int wingTid, int pointIndex, int type, int value)
    {
        if (this.mInfo == null || pointIndex < 0)
        {
            return;
        }
        if (type < 0 || type >= 5)
        {
            return;
        }
        if (value < 0)
        {
            return;
        }
        WING_QUENCHING_CONFIG wingQuenchingConfig = UEDataUtil.GetWingQuenchingConfig((uint)wingTid);
        if (wingQuenchingConfig == null)
        {
            return;
        }
        UEHostWing.WingInfo.UnLock wingInfo = this.mInfo.GetWingInfo(wingTid);
        if (wingInfo == null)
        {
            return;
        }
        if (wingInfo.quenchingInfos != null)
        {
            // Overwriting needs quenchingInfos to hold at least quench_point_conut entries.
            if (pointIndex < wingInfo.quench_point_conut)
            {
                wingInfo.quenchingInfos[pointIndex].type = type;
                wingInfo.quenchingInfos[pointIndex].value = value;
            }
            else
            {
                if (pointIndex == wingInfo.quench_point_conut)
                {
                    // The config's quench_point_count caps how many points a wing can hold, so an
                    // append at the cap is dropped silently.
                    if (pointIndex >= wingQuenchingConfig.quench_point_count)
                    {
                        return;
                    }
                    UEGSS2CWingInfo.QuenchInfo quenchInfo = new UEGSS2CWingInfo.QuenchInfo();
                    quenchInfo.type = type;
                    quenchInfo.value = value;
                    wingInfo.quenchingInfos.Add(quenchInfo);
                    wingInfo.quench_point_conut++;
                }
                else
                {
                    BelraVex.UELogMan.LogError(string.Concat(new object[]
                    {
                        "Wrong QuenchingPoint Index: ",
                        pointIndex,
                        " for Wing: ",
                        wingTid
                    }), BelraVex.LoggerFile.LF_DEFAULT);
                }
            }
        }
    }

    /// <summary>
    /// Returns only OK records, through the same state filter as WingInfo.GetWingInfo.
    /// </summary>
    public UEHostWing.WingInfo.UnLock GetWingInfo(int Tid)
    {
        if (this.mInfo == null)
        {
            return null;
        }
        return this.mInfo.GetWingInfo(Tid);
    }

    /// <summary>
    /// Returns zero when the id has no time-limit entry, which is the same value as an inactive
    /// stamp.
    /// </summary>
    public uint GetActiveTimeStamp(uint wingID)
    {
        uint result = 0u;
        for (int i = 0; i < this.mInfo.lstTimeInfo.Count; i++)
        {
            if (wingID == this.mInfo.lstTimeInfo[i].id)
            {
                result = this.mInfo.lstTimeInfo[i].timeStamp;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true only when a wing config exists and the wing's record is in OK state.
    /// </summary>
    public bool CanCurWingBeCalled(int wingID)
    {
        bool result = false;
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)wingID);
        if (wingConfig == null)
        {
            return result;
        }
        UEHostWing.WingInfo.UnLock unlockInfo = this.GetUnlockInfo(wingID);
        if (unlockInfo != null && unlockInfo.state == WING_STATE.WING_STATE_OK)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Matches any state, unlike GetWingInfo. It returns the stored record itself, so changes made
    /// through it change mInfo.
    /// </summary>
    public UEHostWing.WingInfo.UnLock GetUnlockInfo(int id)
    {
        for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
        {
            if (this.mInfo.lstUnlock[i].id == id)
            {
                return this.mInfo.lstUnlock[i];
            }
        }
        return null;
    }

    public WING_UPGRADE_CONFIG GetUpgradeConfigByID(int id)
    {
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)id);
        if (wingConfig == null)
        {
            return null;
        }
        WING_UPGRADE_CONFIG wingUpgradeConfig = UEDataUtil.GetWingUpgradeConfig(wingConfig.upgrade_tid);
        return wingUpgradeConfig;
    }

    /// <summary>
    /// Returns true unless the id has an entry with a non-zero timestamp; an id with no entry and
    /// an id with a zero stamp both give true.
    /// </summary>
    public bool BeAcitveTimeLimit(int id)
    {
        bool result = true;
        for (int i = 0; i < this.mInfo.lstTimeInfo.Count; i++)
        {
            if (id == (long)((ulong)this.mInfo.lstTimeInfo[i].id) && this.mInfo.lstTimeInfo[i].timeStamp > 0u)
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Treats the id as an upgrade config id directly, not as a wing id resolved through the wing
    /// config as GetUpgradeConfigByID does, and counts that config's open slots.
    /// </summary>
    public int GetWingAttrOpenNum(int id)
    {
        WING_UPGRADE_CONFIG wingUpgradeConfig = UEDataUtil.GetWingUpgradeConfig((uint)id);
        if (wingUpgradeConfig == null)
        {
            return 0;
        }
        int num = 0;
        for (int i = 0; i < wingUpgradeConfig.attr_item.Length; i++)
        {
            if (wingUpgradeConfig.attr_item[i].is_open_attr > 0)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns true when the given wing has an OK record. CanWingUnlock uses it for the
    /// prerequisite wing.
    /// </summary>
    public bool IsFrontOK(uint id)
    {
        bool result = false;
        for (int i = 0; i < this.mInfo.lstUnlock.Count; i++)
        {
            if (this.mInfo.lstUnlock[i].id == (long)((ulong)id) && this.mInfo.lstUnlock[i].state == WING_STATE.WING_STATE_OK)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Counts time-limit entries whose timestamp is non-zero. SetBreakInfo uses this count to
    /// decide whether to auto-switch.
    /// </summary>
    public int GetTimeActiveNum()
    {
        int num = 0;
        for (int i = 0; i < this.mInfo.lstTimeInfo.Count; i++)
        {
            if (this.mInfo.lstTimeInfo[i].timeStamp > 0u)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Upserts each reported entry by id. A single-entry message also refreshes the dialog. When
    /// that entry's timestamp is zero and the player's current wing is not OK, the player's wing
    /// becomes the first OK record in list order.
    /// </summary>
    public void SetWingTimeLimitActiveInfo(UEGSS2CWing_Time_Limit_Active cmd)
    {
        for (int i = 0; i < cmd.num; i++)
        {
            UEHostWing.WingInfo.TimeInfo timeInfo = new UEHostWing.WingInfo.TimeInfo();
            timeInfo.id = cmd.info[i].ID;
            timeInfo.timeStamp = (uint)cmd.info[i].timeStamp;
            bool flag = false;
            for (int j = 0; j < this.mInfo.lstTimeInfo.Count; j++)
            {
                if (this.mInfo.lstTimeInfo[j].id == timeInfo.id)
                {
                    this.mInfo.lstTimeInfo[j] = timeInfo;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                this.mInfo.lstTimeInfo.Add(timeInfo);
            }
        }
        if (cmd.num == 1)
        {
            if (cmd.info[0].timeStamp == 0L)
            {
                for (int k = 0; k < this.mInfo.lstUnlock.Count; k++)
                {
                    // The current wing's check is re-evaluated on each pass. The loop stops after
                    // the first reassignment, and it never reassigns to the wing already equipped.
                    if (!this.CanCurWingBeCalled((int)UEGlobal.GetHostPlayer().WingID) && this.CanCurWingBeCalled(this.mInfo.lstUnlock[k].id) && (long)((ulong)UEGlobal.GetHostPlayer().WingID) != (long)this.mInfo.lstUnlock[k].id)
                    {
                        UEGlobal.GetHostPlayer().WingID = (uint)this.mInfo.lstUnlock[k].id;
                        break;
                    }
                }
            }
            DlgWing dialog = UEGlobal.GetUIMan().GetDialog<DlgWing>();
            if (dialog != null)
            {
                dialog.UpdateLeftScroll();
                dialog.SetLimitActiveShow((int)cmd.info[0].ID);
            }
        }
    }

    /// <summary>
    /// Only oper 1 sends the switch command. The usage event with the wing's stage is sent for any
    /// oper when a record exists, and nothing happens at all without a host player.
    /// </summary>
    public void RequestWing(byte oper, int wingID)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return;
        }
        if (oper == 1)
        {
            UEC2SCmd.CmdWingSwitch(wingID, 1);
        }
        if (this.GetUnlockInfo(wingID) != null)
        {
            UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.WING, GROWTHY_USERITEM_STATETYPE.EQUIP, wingID.ToString(), this.GetUnlockInfo(wingID).stage.ToString());
        }
    }

    /// <summary>
    /// Returns true when the id has any time-limit entry, whatever its timestamp.
    /// </summary>
    public bool BeInTimeLimitActiveList(int id)
    {
        bool result = false;
        for (int i = 0; i < this.mInfo.lstTimeInfo.Count; i++)
        {
            if (id == (long)((ulong)this.mInfo.lstTimeInfo[i].id))
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Orders records by their position in the UI wing list. An id not in the list keeps index -1
    /// and so sorts before listed ones. For example, positions 4 and 2 return 1, which places the
    /// first record after the second.
    /// </summary>
    private int SortByIndex(UEHostWing.WingInfo.UnLock info1, UEHostWing.WingInfo.UnLock info2)
    {
        int index1 = -1;
        int index2 = -1;
        List<UIDataWing> lstWing = UIDataUtil.GetLstWing();
        for (int i = 0; i < lstWing.Count; i++)
        {
            if (info1.id == (long)((ulong)lstWing[i].tid))
            {
                index1 = i;
            }
            if (info2.id == (long)((ulong)lstWing[i].tid))
            {
                index2 = i;
            }
        }
        if (index1 >= index2)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// A wing is eligible only if it has no record and no time-limit entry. The first task must
    /// have a non-zero tid, an existing template and a completion count at least its required
    /// count. The second task counts only when its tid is non-zero. With no wing config both tids
    /// stay zero and the result is false; a first task needed twice and done twice, with no second
    /// task, gives true.
    /// </summary>
    public bool CanWingBeTimeActive(uint wingID)
    {
        UEHostWing.WingInfo.UnLock unlockInfo = this.GetUnlockInfo((int)wingID);
        if (unlockInfo != null)
        {
            return false;
        }
        bool inTimeLimitList = this.BeInTimeLimitActiveList((int)wingID);
        if (inTimeLimitList)
        {
            return false;
        }
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig(wingID);
        uint firstTaskTid = 0u;
        uint firstTaskCount = 0u;
        uint secondTaskTid = 0u;
        uint secondTaskCount = 0u;
        if (wingConfig != null)
        {
            firstTaskTid = wingConfig.time_limit_active[0].time_limit_active_task_tid;
            firstTaskCount = wingConfig.time_limit_active[0].time_limit_active_task_cnt;
            secondTaskTid = wingConfig.time_limit_active[1].time_limit_active_task_tid;
            secondTaskCount = wingConfig.time_limit_active[1].time_limit_active_task_cnt;
        }
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if (hostTaskMan == null)
        {
            return false;
        }
        bool firstTaskDone = false;
        if (firstTaskTid > 0u)
        {
            UETaskDef.UETask taskTempByID = UEGlobal.GetTaskMan().GetTaskTempByID(firstTaskTid);
            if (taskTempByID == null)
            {
                return false;
            }
            if ((long)hostTaskMan.GetTaskCompleteCount(firstTaskTid) >= (long)((ulong)firstTaskCount))
            {
                firstTaskDone = true;
            }
        }
        bool secondTaskDone = false;
        if (secondTaskTid > 0u)
        {
            UETaskDef.UETask taskTempByID2 = UEGlobal.GetTaskMan().GetTaskTempByID(secondTaskTid);
            if (taskTempByID2 == null)
            {
                return false;
            }
            if ((long)hostTaskMan.GetTaskCompleteCount(secondTaskTid) >= (long)((ulong)secondTaskCount))
            {
                secondTaskDone = true;
            }
        }
        else
        {
            secondTaskDone = true;
        }
        return firstTaskDone && secondTaskDone;
    }

    /// <summary>
    /// Requires no existing record, a wing config, a host task manager, and an OK prerequisite wing
    /// when unlock_front_id is non-zero. It also requires enough player level and, when an unlock
    /// task is set, enough completions of it. A missing host player skips the level check.
    /// </summary>
    public bool CanWingUnlock(uint wingID)
    {
        UEHostWing.WingInfo.UnLock unlockInfo = this.GetUnlockInfo((int)wingID);
        if (unlockInfo != null)
        {
            return false;
        }
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig(wingID);
        if (wingConfig == null)
        {
            return false;
        }
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        if (hostTaskMan == null)
        {
            return false;
        }
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (wingConfig.unlock_front_id > 0u && !this.IsFrontOK(wingConfig.unlock_front_id))
        {
            return false;
        }
        if (hostPlayer != null && hostPlayer.Level < (long)((ulong)wingConfig.unlock_level))
        {
            return false;
        }
        if (wingConfig.unlock_task_id > 0u && hostTaskMan != null && (long)hostTaskMan.GetTaskCompleteCount(wingConfig.unlock_task_id) < (long)((ulong)wingConfig.unlock_task_cnt))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// An upgrading wing needs enough of the item for its current item_index step, so item_index
    /// must be a valid index into up_req_item. A breakthrough wing needs the activation item and
    /// the money. Records in any other state return false.
    /// </summary>
    public bool CanWingUpgradeOrBreak(uint id)
    {
        UEHostWing.WingInfo.UnLock unlockInfo = this.GetUnlockInfo((int)id);
        if (unlockInfo == null)
        {
            return false;
        }
        WING_UPGRADE_CONFIG upgradeConfigByID = this.GetUpgradeConfigByID((int)id);
        if (upgradeConfigByID == null)
        {
            return false;
        }
        if (unlockInfo.state == WING_STATE.WING_STATE_UPGRADE)
        {
            int num = (UEGlobal.GetHostPackSet() != null) ? UEGlobal.GetHostPackSet().GetItemNum((uint)upgradeConfigByID.up_req_item[unlockInfo.item_index].up_req_item_tid, true) : 0;
            if (num < (int)upgradeConfigByID.up_req_item[unlockInfo.item_index].up_req_item_num)
            {
                return false;
            }
            return true;
        }
        else
        {
            if (unlockInfo.state == WING_STATE.WING_STATE_BREAK)
            {
                int num2 = (UEGlobal.GetHostPackSet() != null) ? UEGlobal.GetHostPackSet().GetItemNum(upgradeConfigByID.active_need_item_id, true) : 0;
                int active_need_item_num = upgradeConfigByID.active_need_item_num;
                if (num2 >= active_need_item_num && UEGlobal.GetHostTreasure() != null && UEGlobal.GetHostTreasure().CheckMoney(upgradeConfigByID.active_need_money, false))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Stage 0 gets the plain stage text; any other stage is formatted into the level description
    /// string.
    /// </summary>
    public static string GetWingStageString(uint stage)
    {
        if (stage <= 0u)
        {
            return UEGlobal.GetString("WING_STAGE");
        }
        return string.Format(UEGlobal.GetString("WING_LEVEL_DES"), stage);
    }
}
