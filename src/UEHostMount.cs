/*
 * Holds the unlocked mounts as a list of UnLockMount entries, filled from server messages:
 * OnMsgMountInfo replaces the whole list, while each other message finds or adds the mount through
 * GetOrAddUnlockMount and sets one field. Queries about stages and star props read
 * MOUNT_STAGE_CONFIG entries from DataMan keyed by mount id times 100 plus stage, probing upward
 * from stage 1. CameraZoomForMount and CameraRecover share mSavedCamDistance, so a zoom holds
 * until a recover undoes it and a second zoom in between does nothing. Seat messages for two-seat
 * riding write the leader and seat onto the player objects, not into this class.
 */
using System.Collections.Generic;

/// <summary>
/// The host's mounts: those unlocked (stage, star props, equipment, and the end of a time-limited
/// one), the one called out, riding requests, two-seat riding, and the camera pulled back while
/// riding. A mount's stage configs are found at the mount's id times STAGE_CONFIG_BASE plus the
/// stage.
/// </summary>
public class UEHostMount
{
    /// <summary>
    /// Mount 12 at stage 3 is config 1203; GetMountMaxStage stops at 99 so a stage never reaches
    /// the next mount's ids.
    /// </summary>
    public const uint STAGE_CONFIG_BASE = 100;
    /// <summary>
    /// A star prop at 10 or more counts as full.
    /// </summary>
    public const int MAX_STAR = 10;
    public const int EQUIP_SLOT_NUM = 4;
    public const int FULL_ADDON_PERCENT = 100;
    public const float MOUNT_CAMERA_DISTANCE_ADD = 2.0f;
    /// <summary>
    /// A worn item of quality 1 to 5 counts as upgradable in isAnyMountEquipCanUpgrade.
    /// </summary>
    public const uint MAX_EQUIP_QUALITY = 6;

    public class MountInfo
    {
        public class UnLockMount
        {
            public int MountID;
            public int MountLevel;
            /// <summary>
            /// Starts empty, and IsMountStarFull treats a mount with no star props as full.
            /// </summary>
            public int[] MountStarLevels = new int[0];
            /// <summary>
            /// Template ids of the worn items by slot; 0 or below is an empty slot.
            /// </summary>
            public int[] MountEquipId = new int[EQUIP_SLOT_NUM];
            /// <summary>
            /// 0 marks a permanent mount; any other value is the time it runs out, compared with
            /// UETimeUtil.GetTime().
            /// </summary>
            public uint EndTime;
        }

        public List<UnLockMount> lstUnlockMount = new List<UnLockMount>();
    }

    private MountInfo mInfo = new MountInfo();
    /// <summary>
    /// -1 while the camera is not pulled back; otherwise the distance CameraRecover restores, which
    /// also stops a second zoom from saving the already zoomed distance.
    /// </summary>
    private float mSavedCamDistance = -1;

    /// <summary>
    /// GetCurMountInfo looks this id up and gives null when it is not among the unlocked mounts.
    /// </summary>
    public uint ActiveMount { get; set; }
    public UEGSS2CMountEquipAllInfo EquipAllInfo { get; private set; }
    public UEGSS2CMountEquipEmpowerResult LastEmpower { get; private set; }

    public MountInfo GetInfo()
    {
        return mInfo;
    }

    public List<MountInfo.UnLockMount> GetUnlockMountLst()
    {
        return mInfo.lstUnlockMount;
    }

    public MountInfo.UnLockMount GetUnlockMountInfo(long mountId)
    {
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            if (mInfo.lstUnlockMount[i].MountID == mountId)
                return mInfo.lstUnlockMount[i];
        }
        return null;
    }

    public MountInfo.UnLockMount GetCurMountInfo()
    {
        return GetUnlockMountInfo(ActiveMount);
    }

    /// <summary>
    /// A new entry starts at stage 1 with no star props, empty slots and EndTime 0, so a mount
    /// first heard of through any message counts as permanent until told otherwise.
    /// </summary>
    private MountInfo.UnLockMount GetOrAddUnlockMount(int mountId)
    {
        MountInfo.UnLockMount info = GetUnlockMountInfo(mountId);
        if (info == null)
        {
            info = new MountInfo.UnLockMount();
            info.MountID = mountId;
            info.MountLevel = 1;
            mInfo.lstUnlockMount.Add(info);
        }
        return info;
    }

    /// <summary>
    /// Lists every mount in the UI data, unlocked or not; an empty list when that data is missing.
    /// </summary>
    public List<int> GetAllMountIDs()
    {
        List<int> ids = new List<int>();
        List<UIDataMount> lst = UIDataUtil.GetLstMount();
        if (lst != null)
        {
            for (int i = 0; i < lst.Count; i++)
                ids.Add((int)lst[i].tid);
        }
        return ids;
    }

    public string GetCellName(int mountId)
    {
        MOUNT_CONFIG conf = UEDataUtil.GetMountConfig((uint)mountId);
        return conf == null ? string.Empty : conf.name;
    }

    public MOUNT_STAGE_CONFIG GetMountStageConfigByLevel(int mountId, int level)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        if (dataMan == null)
            return null;
        DATA_TYPE type;
        // Config key example: mount 7, level 2 gives 702.
        return dataMan.GetData((uint)mountId * STAGE_CONFIG_BASE + (uint)level, ID_SPACE.ID_SPACE_CONFIG, out type) as MOUNT_STAGE_CONFIG;
    }

    /// <summary>
    /// The highest stage that has a config.
    /// </summary>
    public int GetMountMaxStage(int mountId)
    {
        // Counts up while the next stage has a config: configs for stages 1 to 5 give 5, none
        // gives 0, and a gap after stage 2 gives 2.
        int stage = 0;
        while (stage < STAGE_CONFIG_BASE - 1 && GetMountStageConfigByLevel(mountId, stage + 1) != null)
            stage++;
        return stage;
    }

    public int GetMountActiveStage(int mountId)
    {
        MOUNT_CONFIG conf = UEDataUtil.GetMountConfig((uint)mountId);
        return conf == null ? 0 : conf.activate_effect_stage;
    }

    /// <summary>
    /// The first stage at which star prop index is open.
    /// </summary>
    public int GetOpenLevel(int mountId, int index)
    {
        // Returns 0 when no stage opens the prop, which GetUnActiveList reads as never opening.
        int max = GetMountMaxStage(mountId);
        for (int stage = 1; stage <= max; stage++)
        {
            MOUNT_STAGE_CONFIG conf = GetMountStageConfigByLevel(mountId, stage);
            if (conf != null && conf.attrs != null && index < conf.attrs.Length && conf.attrs[index].is_open_attr != 0)
                return stage;
        }
        return 0;
    }

    /// <summary>
    /// The star props closed at the mount's stage, each with the stage that opens it.
    /// </summary>
    public List<Mount_UnActiveInfo> GetUnActiveList(int mountId)
    {
        MountInfo.UnLockMount info = GetUnlockMountInfo(mountId);
        // A mount not unlocked is judged at stage 1; no config there gives null, not an empty
        // list.
        MOUNT_STAGE_CONFIG conf = GetMountStageConfigByLevel(mountId, info == null ? 1 : info.MountLevel);
        if (conf == null || conf.attrs == null)
            return null;
        List<Mount_UnActiveInfo> lst = new List<Mount_UnActiveInfo>();
        for (int i = 0; i < conf.attrs.Length; i++)
        {
            if (conf.attrs[i].is_open_attr != 0)
                continue;
            // Props that no stage opens are left out of the list.
            int open = GetOpenLevel(mountId, i);
            if (open > 0)
            {
                Mount_UnActiveInfo un = new Mount_UnActiveInfo();
                un.index = i;
                un.activeStage = open;
                lst.Add(un);
            }
        }
        return lst;
    }

    public bool IsMountStarFull(MountInfo.UnLockMount info)
    {
        if (info == null)
            return false;
        for (int i = 0; i < info.MountStarLevels.Length; i++)
        {
            if (info.MountStarLevels[i] < MAX_STAR)
                return false;
        }
        return true;
    }

    public bool IsFullMount(MountInfo.UnLockMount info)
    {
        // Full means at or past the highest configured stage and every star prop at MAX_STAR.
        return info != null && info.MountLevel >= GetMountMaxStage(info.MountID) && IsMountStarFull(info);
    }

    public bool CanMountBeUpgraded(int mountId)
    {
        MountInfo.UnLockMount info = GetUnlockMountInfo(mountId);
        return info != null && !IsFullMount(info);
    }

    public uint GetActiveTimeStamp(uint mountId)
    {
        MountInfo.UnLockMount info = GetUnlockMountInfo(mountId);
        return info == null ? 0 : info.EndTime;
    }

    private bool IsExpired(MountInfo.UnLockMount info)
    {
        // EndTime 0 never expires; EndTime 500 is expired once the time reaches 500.
        return info.EndTime > 0 && info.EndTime <= (uint)UETimeUtil.GetTime();
    }

    /// <summary>
    /// A mount can be called out while it is unlocked and its time has not run out.
    /// </summary>
    public bool CanCurMountBeCalled(int mountId)
    {
        MountInfo.UnLockMount info = GetUnlockMountInfo(mountId);
        return info != null && !IsExpired(info);
    }

    /// <summary>
    /// Counts permanent mounts only; time-limited ones, running or not, are left out.
    /// </summary>
    public int GetCanMountNum()
    {
        int num = 0;
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            if (mInfo.lstUnlockMount[i].EndTime == 0)
                num++;
        }
        return num;
    }

    /// <summary>
    /// Counts time-limited mounts whose time has not run out yet.
    /// </summary>
    public int GetTimeActiveNum()
    {
        int num = 0;
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            if (mInfo.lstUnlockMount[i].EndTime > 0 && !IsExpired(mInfo.lstUnlockMount[i]))
                num++;
        }
        return num;
    }

    public MountDisPlayType GetMountDisPlayType(int mountId)
    {
        return MountDisPlayType.MountDisPlay_Normal;
    }

    /// <summary>
    /// The quality of the equipment in each slot of the mount, 0 for an empty slot.
    /// </summary>
    public List<uint> GetMountEquipSlotQuilty(int mountId)
    {
        List<uint> qualities = new List<uint>();
        MountInfo.UnLockMount info = GetUnlockMountInfo(mountId);
        for (int i = 0; i < EQUIP_SLOT_NUM; i++)
        {
            uint quality = 0;
            if (info != null && info.MountEquipId[i] > 0)
            {
                // An item is built from the template id only to read its quality; if none is built
                // the slot shows 0.
                UEIvtrItem item = UEIvtrItem.CreateItem((uint)info.MountEquipId[i], 0, 1);
                quality = item == null ? 0 : (uint)item.Quality;
            }
            qualities.Add(quality);
        }
        return qualities;
    }

    /// <summary>
    /// What share of its props each slot's equipment gives: all of it.
    /// </summary>
    public List<int> GetActiveMountSlotAddonPercent(int mountId)
    {
        List<int> percents = new List<int>();
        for (int i = 0; i < EQUIP_SLOT_NUM; i++)
            percents.Add(FULL_ADDON_PERCENT);
        return percents;
    }

    /// <summary>
    /// True as soon as any unlocked mount has a slot at 0 or below; false when no mount is
    /// unlocked.
    /// </summary>
    public bool isAnyMountHaveEmptySlot(MountDisPlayType type)
    {
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            int[] equips = mInfo.lstUnlockMount[i].MountEquipId;
            for (int j = 0; j < equips.Length; j++)
            {
                if (equips[j] <= 0)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A mount equipment in the pack of a higher quality than one worn.
    /// </summary>
    public bool isAnyMountEquipCanUpgrade(MountDisPlayType type)
    {
        for (int i = 0; i < mInfo.lstUnlockMount.Count; i++)
        {
            // Goes by worn items only: any slot holding quality 1 to 5 makes this true, and empty
            // slots are skipped.
            List<uint> qualities = GetMountEquipSlotQuilty(mInfo.lstUnlockMount[i].MountID);
            for (int j = 0; j < qualities.Count; j++)
            {
                if (qualities[j] > 0 && qualities[j] < MAX_EQUIP_QUALITY)
                    return true;
            }
        }
        return false;
    }

    public bool isMountMulti(uint mountId)
    {
        MOUNT_CONFIG conf = UEDataUtil.GetMountConfig(mountId);
        // More than one rider allowed makes the mount a two-seat one.
        return conf != null && conf.link_limit > 1;
    }

    /// <summary>
    /// The rider in front rides up; the one behind takes the second seat.
    /// </summary>
    public UEPlayerDef.PLAYER_ACTION GetMountAction(uint mountId, int pos)
    {
        return pos == 0 ? UEPlayerDef.PLAYER_ACTION.ACT_RIDE_UP : UEPlayerDef.PLAYER_ACTION.ACT_RIDE_UP_SECONDE;
    }

    public UEPlayerDef.MOUNT_MODE GetMultiMountPlayerMountMode(uint mountId, int pos)
    {
        return pos == 0 ? UEPlayerDef.MOUNT_MODE.MOUNT_RIDE : UEPlayerDef.MOUNT_MODE.MOUNT_STAND;
    }

    public string GetMultiMountPlayerHangStr(uint mountId, int pos)
    {
        // The hang point for seat pos is read from that bone table by index.
        return BelraVex.UEModelBoneDef.HHMulitiRide[pos];
    }

    /// <summary>
    /// Pulls the game camera back while riding; CameraRecover puts it where it was.
    /// </summary>
    public void CameraZoomForMount(uint mountId)
    {
        UEGameCamCtrl cam = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
        // Nothing happens without a game camera or while a saved distance is still held.
        if (cam == null || mSavedCamDistance >= 0)
            return;
        mSavedCamDistance = cam.GetDestDistance();
        // Yaw and pitch stay as aimed; a distance of 8 becomes 10.
        cam.SetGameCamParam(mSavedCamDistance + MOUNT_CAMERA_DISTANCE_ADD, cam.GetDestYaw(), cam.GetDestPitch());
    }

    public void CameraRecover()
    {
        UEGameCamCtrl cam = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetGameCamCtrl();
        // Without a prior zoom there is nothing to restore.
        if (cam == null || mSavedCamDistance < 0)
            return;
        cam.SetGameCamParam(mSavedCamDistance, cam.GetDestYaw(), cam.GetDestPitch());
        // Back to -1 so the next ride can save the distance again.
        mSavedCamDistance = -1;
    }

    /// <summary>
    /// Asks to ride (1) or get off (0) the mount.
    /// </summary>
    public void RequestMount(int ride, int mountId)
    {
        UEC2SCmd.CmdMountRide(ride, mountId);
    }

    public void OnMsgMountInfo(UEGSS2CMountInfo cmd)
    {
        // Clearing first drops any mount the message leaves out; every listed mount is then added
        // fresh and its fields overwritten.
        mInfo.lstUnlockMount.Clear();
        if (cmd.mounts == null)
            return;
        for (int i = 0; i < cmd.mounts.Length; i++)
        {
            MountInfo.UnLockMount info = GetOrAddUnlockMount(cmd.mounts[i].tid);
            info.MountLevel = cmd.mounts[i].level;
            // A null star list becomes empty, which IsMountStarFull reads as full.
            info.MountStarLevels = cmd.mounts[i].stars != null ? cmd.mounts[i].stars : new int[0];
            info.EndTime = cmd.mounts[i].end_time;
            if (cmd.mounts[i].equips != null)
            {
                // At most four equips are copied; slots past the message's list keep 0.
                for (int j = 0; j < cmd.mounts[i].equips.Length && j < EQUIP_SLOT_NUM; j++)
                    info.MountEquipId[j] = cmd.mounts[i].equips[j];
            }
        }
    }

    public void OnMsgMountUnlock(UEGSS2CMountUnlock cmd)
    {
        // Unlocking a mount already known leaves its entry as it is.
        GetOrAddUnlockMount(cmd.tid);
    }

    public void OnMsgMountUpgrade(UEGSS2CMountUpgrade cmd)
    {
        GetOrAddUnlockMount(cmd.tid).MountLevel = cmd.level;
    }

    public void OnMsgMountBreak(UEGSS2CMountBreak cmd)
    {
        MountInfo.UnLockMount info = GetOrAddUnlockMount(cmd.tid);
        // A null star list keeps the old star levels.
        if (cmd.stars != null)
            info.MountStarLevels = cmd.stars;
    }

    public void OnMsgMountTimeLimitActiveInfo(UEGSS2CMount_Time_Limit_Active cmd)
    {
        GetOrAddUnlockMount(cmd.tid).EndTime = cmd.end_time;
    }

    public void OnMsgMountEquip(UEGSS2CMountEquipResult cmd)
    {
        // A slot outside 0 to 3 is ignored.
        if (cmd.slot >= 0 && cmd.slot < EQUIP_SLOT_NUM)
            GetOrAddUnlockMount(cmd.tid).MountEquipId[cmd.slot] = cmd.equip_tid;
    }

    public void OnMsgMountUnloadEquip(UEGSS2CMountUnloadEquipResult cmd)
    {
        if (cmd.slot >= 0 && cmd.slot < EQUIP_SLOT_NUM)
            GetOrAddUnlockMount(cmd.tid).MountEquipId[cmd.slot] = 0;
    }

    public void OnMsgMountEquipAllInfo(UEGSS2CMountEquipAllInfo cmd)
    {
        // Kept whole as last received, replacing the one before.
        EquipAllInfo = cmd;
    }

    public void OnMsgMountEquipEmpower(UEGSS2CMountEquipEmpowerResult cmd)
    {
        LastEmpower = cmd;
    }

    public void OnMsgMountEquipUpgrade(UEGSS2CMountEquipUpgradeResult cmd)
    {
        if (cmd.slot >= 0 && cmd.slot < EQUIP_SLOT_NUM)
            GetOrAddUnlockMount(cmd.tid).MountEquipId[cmd.slot] = cmd.equip_tid;
    }

    public DlgMountSealUpgrade.SlotUpgradeResult OnMsgMountSlotUpgrade(UEGSS2CMountEquipSlotCultivateRe cmd)
    {
        // Only maps the return code, 0 to SUCCESS and any other to FAILED; no mount data changes.
        return cmd.retcode == 0 ? DlgMountSealUpgrade.SlotUpgradeResult.SUCCESS : DlgMountSealUpgrade.SlotUpgradeResult.FAILED;
    }

    /// <summary>
    /// member takes seat pos on leader's mount.
    /// </summary>
    public void OnMsgMultiMountJoinRecieve(long leader, long member, int pos)
    {
        UEPlayer player = UEGlobal.GetPlayer(member);
        // A member the client does not know is ignored.
        if (player != null)
        {
            player.MultiMountLeader = leader;
            player.MultiMountPos = pos;
        }
    }

    public void OnMsgMultiMountCancle(long leader, long member, int pos)
    {
        UEPlayer player = UEGlobal.GetPlayer(member);
        // Only clears the seat when the member still rides with this leader, so a cancel for
        // another leader leaves it.
        if (player != null && player.MultiMountLeader == leader)
        {
            player.MultiMountLeader = 0;
            player.MultiMountPos = 0;
        }
    }
}
