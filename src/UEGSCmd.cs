/*
 * Base of every command class here. Marshal builds a fresh stream that holds idCmd followed by
 * whatever the subclass's MarshalBody writes. UnMarshal reads the id and hands the rest of the
 * stream to UnMarshalBody, so a subclass only overrides the two body hooks and must read its
 * fields in the order it writes them. CreateS2CCmd turns an incoming message id into the matching
 * command object through the NewS2CCmd switch, ready for UnMarshal to fill. Commands without
 * fields keep the empty default hooks, so their wire form is the id alone.
 */
using LANRAREL.Common;

/// <summary>
/// A game-server command: the payload of LineData (type 100). On the wire it is the command id as a
/// little-endian ushort followed by the command's fields in the order its class declares them.
/// </summary>
public class UEGSCmd
{
    /// <summary>
    /// Marshal writes this id before the body, and UnMarshal overwrites it with the first value it
    /// reads. An instance made with the parameterless constructor holds 0 here until UnMarshal or
    /// CreateS2CCmd sets it.
    /// </summary>
    public ushort idCmd;

    /// <summary>
    /// Leaves idCmd at 0, so an instance made this way needs CreateS2CCmd or UnMarshal to set the
    /// id.
    /// </summary>
    public UEGSCmd()
    {
    }

    /// <summary>
    /// Each command class here passes its CMD_ID constant. NewS2CCmd passes the raw id for the
    /// messages it answers with a plain UEGSCmd.
    /// </summary>
    public UEGSCmd(ushort id)
    {
        idCmd = id;
    }

    /// <summary>
    /// Each call allocates a new stream and writes the whole command into it, so the caller owns
    /// the result and repeated calls never share a stream.
    /// </summary>
    public OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = new OctetsStreamLE();
        // The id goes first so that a reader can choose the command class from it before parsing
        // the body, which is how CreateS2CCmd is keyed.
        os.marshal(idCmd);
        // MarshalBody appends to this same stream right after the id, so an override must write
        // into the stream it is handed and not start a new one.
        MarshalBody(os);
        return os;
    }

    /// <summary>
    /// Reads from the stream's current position. The first value must be the ushort id and the body
    /// must follow it directly; nothing here checks that the id matches this class or that the
    /// whole body was consumed.
    /// </summary>
    public void UnMarshal(OctetsStreamLE os)
    {
        // This replaces whatever id the constructor or CreateS2CCmd set, so the instance ends up
        // with the id found in the stream, even if that id belongs to another command.
        idCmd = os.unmarshal_ushort();
        // Runs only after the id has been read, so a subclass's UnMarshalBody starts exactly at
        // its first field, mirroring where MarshalBody began writing.
        UnMarshalBody(os);
    }

    /// <summary>
    /// Empty by default, so a class that does not override it sends only the id, as
    /// UEGSC2SPlayerPlaying, UEGSC2STimeCheck and UEGSC2SUnselect do.
    /// </summary>
    protected virtual void MarshalBody(OctetsStreamLE os)
    {
    }

    /// <summary>
    /// Empty by default, so for a plain UEGSCmd built by NewS2CCmd any body bytes after the id stay
    /// unread in the stream.
    /// </summary>
    protected virtual void UnMarshalBody(OctetsStreamLE os)
    {
    }

    /// <summary>
    /// The command that a server message with this id carries, with its id set; null for an id
    /// that no handler is registered for.
    /// </summary>
    public static UEGSCmd CreateS2CCmd(ushort id)
    {
        UEGSCmd cmd = NewS2CCmd(id);
        // A null result means NewS2CCmd has no case for this id. It is returned as is, so the
        // caller must test for null before calling UnMarshal.
        if (cmd != null)
        {
            // Setting the id after construction makes idCmd equal the requested value for every
            // non-null result, whatever the chosen class's constructor stored there.
            cmd.idCmd = id;
        }
        return cmd;
    }

    /// <summary>
    /// Builds a fresh instance on every call, so no command object is shared between messages. The
    /// ids fall into named groups taken from several enums and constant classes, plus some bare
    /// numeric literals. The order of cases within and between groups is free, because a switch
    /// matches by value, not by position.
    /// </summary>
    private static UEGSCmd NewS2CCmd(ushort id)
    {
        // The ushort id widens to int without loss, so both int constants and enum members cast to
        // int can serve as case labels; a label below 0 or above 65535 could never match. C#
        // rejects duplicate case values at compile time, so a new id that equals any existing
        // label, in whichever group, will not build.
        switch ((int)id)
        {
            // Ids from the GSCMD_*_DEF types are each cast to int, because an enum member cannot
            // label a case of an int switch without an explicit cast.
            case (int)GSCMD_General_DEF.GS_CMD_NOTIFY_HOST_POS:
                return new UEGSS2CNotifyHostPos();
            case (int)GSCMD_General_DEF.GS_CMD_NOTIFY_HOST_STOP_ATTACK:
                return new UEGSS2CHostStopAttack();
            case (int)GSCMD_Play_DEF.GS_CMD_NOTIFY_HOST_DIED:
                return new UEGSS2CHostDied();
            case (int)GSCMD_Play_DEF.GS_CMD_RECEIVE_EXP:
                return new UEGSS2CReceiveExp();
            case (int)GSCMD_Play_DEF.GS_CMD_UNSELECT:
                return new UEGSS2CUnselect();
            case (int)GSCMD_Play_DEF.GS_CMD_SELECT_TARGET:
                return new UEGSS2CSelectTarget();
            case (int)GSCMD_Play_DEF.GS_CMD_OWN_EXT_PROP:
                return new UEGSS2COwnExtProp();
            case (int)GSCMD_Skill_DEF.GS_CMD_HOST_SKILL_DATA:
                return new UEGSS2CHostSkillData();
            case (int)GSCMD_Skill_DEF.GS_CMD_HOST_LEARN_SKILL:
                return new UEGSS2CHostLearnSkill();
            case (int)GSCMD_Skill_DEF.GS_CMD_STOP_SKILL:
                return new UEGSS2CStopSkill();
            case (int)GSCMD_Skill_DEF.GS_CMD_COOLDOWN_DATA:
                return new UEGSS2CCoolDownData();
            case (int)GSCMD_Skill_DEF.GS_CMD_SET_COOLDOWN:
                return new UEGSS2CSetCoolDown();
            case (int)GSCMD_Skill_DEF.GS_CMD_NOTIFY_SEAL:
                return new UEGSS2CHostNotifySeal();
            case (int)GSCMD_Skill_DEF.GS_CMD_DISPEL_SEAL:
                return new UEGSS2CHostDispelSeal();
            case (int)GSCMD_Skill_DEF.GS_CMD_UPDATE_SELF_SPEED:
                return new UEGSS2CUpdateSelfSpeed();
            case (int)GSCMD_QTE_DEF.GS_CMD_PLAYER_QTE_NOTIFY:
                return new UEGSS2CPlayerQTENotify();
            case (int)GSCMD_SKIN_DEF.GS_SKIN_CMD_PLAYER_SKIN_DATA:
                return new UEGSS2CPlayerSkinData();
            case (int)GSCMD_SKIN_DEF.GS_SKIN_CMD_UNLOCK:
                return new UEGSS2CPlayerUnlockSkin();
            case (int)GSCMD_MOUNT_DEF.GS_MOUNT_CMD_MOUNT_INFO:
                return new UEGSS2CMountInfo();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_UPGRADE:
                return new UEGSS2CMountUpgrade();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_BREAK:
                return new UEGSS2CMountBreak();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE:
                return new UEGSS2CMountRide();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_INVITE:
                return new UEGSS2CPlyaerBindRideInvite();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_INVITE_REPLY:
                return new UEGSS2CPlyaerBindRideInviteReply();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_JOIN:
                return new UEGSS2CPlyaerBindRideJoin();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_APPLY:
                return new UEGSS2CPlyaerBindRideApply();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_APPLY_REPLY:
                return new UEGSS2CPlyaerBindRideApplyReply();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_RIDE_CANCEL:
                return new UEGSS2CPlyaerBindRideLeave();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_TIME_LIMIT_ACTIVE:
                return new UEGSS2CMount_Time_Limit_Active();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_UNLOCK:
                return new UEGSS2CMountUnlock();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_EQUIP:
                return new UEGSS2CMountEquipResult();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_UNLOAD_EQUIP:
                return new UEGSS2CMountUnloadEquipResult();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_MOUNT_EQUIP_INFO:
                return new UEGSS2CMountEquipAllInfo();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_Mount_EQUIP_EMPOWER_RE:
                return new UEGSS2CMountEquipEmpowerResult();
            case (int)GSCMD_MOUNT_DEF.GS_CMD_Mount_EQUIP_UPGRADE_RE:
                return new UEGSS2CMountEquipUpgradeResult();
            case (int)GSCMD_Play_DEF.GS_CMD_PLAYER_REPUTATION:
                return new UEGSS2CPlayerReputation();
            case (int)GSCMD_Play_DEF.GS_CMD_PLAYER_REPUTATION_CHANGE:
                return new UEGSS2CPlayerReputationChange();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_ENTER_SANCTUARY:
                return new UEGSS2CHostEnterSanctuary();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_LEAVE_SANCTUARY:
                return new UEGSS2CHostLeaveSanctuary();
            case (int)GSCMD_Play_DEF.GS_CMD_VITAL_INFO:
                return new UEGSS2CVitalInfo();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_BIND_CASH:
                return new UEGSS2CHostBindCash();
            case (int)GSCMD_Play_DEF.GS_CMD_GET_OWN_BIND_CASH:
                return new UEGSS2CGetOwnbindCash();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_CASH:
                return new UEGSS2CHostCash();
            case (int)GSCMD_Play_DEF.GS_CMD_PLAYER_ACCOUNT_REPUTATION:
                return new UEGSS2CAccountReputation();
            case (int)GSCMD_Play_DEF.GS_CMD_PLAYER_CHANGE_ACCOUNT_REPUTATION:
                return new UEGSS2CAccountReputationChange();
            case (int)GSCMD_Play_DEF.GS_CMD_PLAYER_SET_FORCE_ATTACK_RE:
                return new UEGSS2CPlayerSetForceAttackRe();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_RESURRECT_INFO:
                return new UEGSS2CHostResurrectInfo();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_OFFLINE_ARENA_INFO:
                return new UEGSS2CPvpLadderChallengeData();
            case (int)GSCMD_Play_DEF.GS_CMD_HOST_OFFLINE_ARENA_OPEN:
                return new UEGSS2CPvpladderCombatOpen();
            case (int)GSCMD_Play_DEF.GS_CMD_ENABLE_FREE_PVP_MODE:
                return new UEGSS2CENABLE_FREE_PVP_MODE();
            // These two ids are recognized but get a plain UEGSCmd, whose empty UnMarshalBody
            // reads nothing past the id. A handler can tell from idCmd that the message arrived,
            // but it receives no fields from it.
            case (int)GSCMD_Play_DEF.GS_CMD_INSTANCE_EVA_TIMEOUT:
                return new UEGSCmd(id);
            case (int)GSCMD_Play_DEF.GS_CMD_FAST_SHOPPING_RE:
                return new UEGSCmd(id);
            case (int)GSCMD_Play_DEF.GS_CMD_ITEM_TO_MONEY:
                return new UEGSS2CItemToMoney();
            case (int)GSCMD_WING_DEF.GS_WING_INFO:
                return new UEGSS2CWingInfo();
            case (int)GSCMD_WING_DEF.GS_WING_TRAIN_RE:
                return new UEGSS2CWingTrain_Re();
            case (int)GSCMD_WING_DEF.GS_WING_UPGRADE_RE:
                return new UEGSS2CWingUpgrade_Re();
            case (int)GSCMD_WING_DEF.GS_WING_PLAYER_INFO:
                return new UEGSS2CPlayerWing();
            case (int)GSCMD_WING_DEF.GS_WING_TIME_LIMIT_INFO:
                return new UEGSS2CWing_Time_Limit_Active();
            case (int)GSCMD_WINGQUENCH_DEF.GS_WINGQUENCH_RE:
                return new UEGSS2CWingQuenchRe();
            case (int)GSCMD_WINGQUENCH_DEF.GS_WINGQUENCH_RESULT_CONFIRM_RE:
                return new UEGSS2CWingQuenchResultConfirmRe();
            case (int)GSCMD_COOLTIME_DEF.GS_CMD_LONG_COOLDOWN_DATA:
                return new UEGSS2CLongCoolDown();
            case (int)GSCMD_COOLTIME_DEF.GS_CMD_SET_LONG_COOLDOWN:
                return new UEGSS2CSetLongCoolDown();
            case (int)GSCMD_Play_DEF.GS_CMD_FATIGUE_INFO:
                return new UEGSS2CFatigueInfo();
            case (int)GSCMD_GEM_DEF.GS_CMD_INLAY_GEM_RESULT:
                return new UEGSS2CGemInlayResult();
            case (int)GSCMD_GEM_DEF.GS_CMD_REMOVE_GEM_REUSLT:
                return new UEGSS2CGemRemoveResult();
            case (int)GSCMD_GEM_DEF.GS_CMD_COMPOSE_GEM_RESULT:
                return new UEGSS2CGemComposeResult();
            case (int)GSCMD_GEM_DEF.GS_CMD_REFINE_RESULT:
                return new UEGSS2CRefineResult();
            case (int)GSCMD_Play_DEF.GS_CMD_PLAYER_BE_HEALED:
                return new UEGSS2CPlayerBeHealed();
            case (int)GSCMD_Play_DEF.GS_CMD_NOTIFY_HEALER:
                return new UEGSS2CNotifyHealer();
            case (int)GSCMD_General_DEF.GS_CMD_OBJECT_IS_INVALID:
                return new UEGSS2CObjectIsInvalid();
            // GSCMD_PLAY_DEF is a different identifier from the GSCMD_Play_DEF used above, because
            // C# names are case-sensitive. A new case must name whichever type actually declares
            // the member.
            case (int)GSCMD_PLAY_DEF.GS_CMD_SCENE_VAR_UPDATE:
                return new UEGSS2CSceneVarUpdate();
            case (int)GSCMD_PLAY_DEF.GS_CMD_RECEIVE_FLOWERS:
                return new UEGSS2CReceiveFlowers();
            case (int)GSCMD_PLAY_DEF.GS_CMD_COMPENSATE_EXP_INFO:
                return new UEGSS2CCompensateExpInfo();
            case (int)GSCMD_PLAY_DEF.GS_CMD_SPARE_BLOOD_SKILLS:
                return new UEGSS2CSpareBloodSkills();
            case (int)GSCMD_PLAY_DEF.GS_CMD_GAIN_LEAGUE_SKILL_ITEM_RE:
                return new UEGSS2CGainLeagueSkillItemRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_GET_LEAGUE_SKILL_ITEM_INFO_RE:
                return new UEGSS2CGetLeagueSkillItemInfoRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_OFFLINE_ROBOT_RE:
                return new UEGSS2COfflineRobot();
            case (int)GSCMD_PLAY_DEF.GS_CMD_EXCHANGE_LIMIT_INFO:
                return new UEGSS2CExchangeLimitItemInfo();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MOUNT_EQUIP_SLOTCULTIVATE_RE:
                return new UEGSS2CMountEquipSlotCultivateRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_INFO_RE:
                return new UEGSS2CAwakeInfo_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_LUCKY_RE:
                return new UEGSS2CAwakeLucky_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_STAR_RE:
                return new UEGSS2CAwakeStar_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_AWAKE_ADVANCE_RE:
                return new UEGSS2CAwakeAdvance_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_SWITCHPROF_RE:
                return new UEGSS2CSwitchProf_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_GEM_CONVERT_RE:
                return new UEGSS2CGemConvert_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_HORCRUX_LATTICE_INFO_RE:
                return new UEGSS2CHorcruxLatticeInfo();
            case (int)GSCMD_PLAY_DEF.GS_CMD_HORCRUX_LATTICE_RE:
                return new UEGSS2CHorcruxLattice_Re();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_INFO:
                return new UEGSS2CGetHostMedalInfo();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_UPGRADE_RE:
                return new UEGSS2CMilitaryTitleUpgradeRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_ADVANCE_RE:
                return new UEGSS2CMilitaryTitleAdvanceRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_UNLOCK_MEDAL_RE:
                return new UEGSS2CMilitaryTitleUnlockMedalRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_INLAY_MEDAL_RE:
                return new UEGSS2CMilitaryTitleInlayMedalRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_TITLE_UNLAY_MEDAL_RE:
                return new UEGSS2CMilitaryTitleUnlayMedalRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_MEDAL_DECOMPOSE_RE:
                return new UEGSS2CMilitaryMedalDecomposeRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_MILITARY_MEDAL_UPGRADE_RE:
                return new UEGSS2CMilitaryMedalUpgradeRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_GENERAL_GROWTH_OP_RE:
                return new UEGSS2CGeneralGrowthOpRe();
            case (int)GSCMD_PLAY_DEF.GS_CMD_GENERAL_GROWTH_INFO:
                return new UEGSS2CGeneralGrowthInfo();
            // GS_SID members appear without a cast, so they are constants that convert implicitly
            // to int rather than enum members. An enum member placed here without (int) would not
            // compile.
            case LANRAREL.GS_SID.PLAYER_INFO:
                return new UEGSS2CPlayerInfo();
            case LANRAREL.GS_SID.PLAYER_INFO_LIST:
                return new UEGSS2CPlayerInfoList();
            case LANRAREL.GS_SID.SELF_INFO:
                return new UEGSS2CSelfInfo();
            case LANRAREL.GS_SID.PLAYER_ENTER_SLICE:
                return new UEGSS2CPlayerEnterSlice();
            case LANRAREL.GS_SID.PLAYER_ENTER_WORLD:
                return new UEGSS2CPlayerEnterWorld();
            case LANRAREL.GS_SID.PLAYER_INFO_0:
                return new UEGSS2CPlayerInfo0();
            case LANRAREL.GS_SID.NPC_INFO_0:
                return new UEGSS2CNPCInfo0();
            case LANRAREL.GS_SID.SELF_INFO_0:
                return new UEGSS2CSelfInfo0();
            case LANRAREL.GS_SID.HOST_MONEY:
                return new UEGSS2CGetHostMoney();
            case LANRAREL.GS_SID.HOST_EXP:
                return new UEGSS2CHostExp();
            case LANRAREL.GS_SID.SERVER_STAGE_CHANGE:
                return new UEGSS2CServerStageChange();
            case LANRAREL.GS_SID.PLAYER_REINFORCE_RESULT:
                return new UEGSS2CPlayerReinforceResult();
            case LANRAREL.GS_SID.UPGRADE_EQUIP_RE:
                return new UEGSS2CUpgradeEquipRe();
            case LANRAREL.GS_SID.CASTRING_EQUIP_RE:
                return new UEGSS2CCastingEquipRe();
            case LANRAREL.GS_SID.MERGE_EQUIPMENT_RESULT:
                return new UEGSS2CMegreEquipmentResutl();
            case LANRAREL.GS_SID.EQUIP_TRAIN_RE:
                return new UEGSS2CEquipTrainRe();
            case LANRAREL.GS_SID.EQUIP_ADVANCE_RE:
                return new UEGSS2CEquipAdvanceRe();
            // These cases are keyed by GSCMD_CODE members, cast to int. Their values share one
            // space with every other group in this switch, and the compile-time duplicate check
            // enforces that.
            case (int)GSCMD_CODE.gs2c_player_equipment_hide:
                return new UEGSS2CPlayerEquipmentHide();
            case (int)GSCMD_CODE.gs2c_PickupItem:
                return new UEGSS2CPickupItem();
            case (int)GSCMD_CODE.gs2c_get_inv_data:
                return new UEGSS2CSelfInventoryData();
            case (int)GSCMD_CODE.gs2c_get_inv_detail_data:
                return new UEGSS2CSelfInventoryDetailData();
            case (int)GSCMD_CODE.gs2c_swap_item:
                return new UEGSS2CSwapItem();
            case (int)GSCMD_CODE.gs2c_move_item:
                return new UEGSS2CMoveItem();
            case (int)GSCMD_CODE.gs2c_unlock_inventory_slot:
                return new UEGSS2CUnlockInventorySlot();
            case (int)GSCMD_CODE.gs2c_multi_req_move_item:
                return new UEGSS2CMoveMultiItem();
            case (int)GSCMD_CODE.gs2c_sort_player_inv:
                return new UEGSS2CSortInventory();
            case (int)GSCMD_CODE.gs2c_self_item_info:
                return new UEGSS2CSelfItemInfo();
            case (int)GSCMD_CODE.gs2c_ObtainItem:
                return new UEGSS2CObtainItem();
            case (int)GSCMD_CODE.gs2c_obtain_equip_detail:
                return new UEGSS2CPlayerEquipDetail();
            case (int)GSCMD_CODE.gs2c_obtain_equip_crc:
                return new UEGSS2CEquipData();
            case (int)GSCMD_CODE.gs2c_equip_info_changed:
                return new UEGSS2CEquipInfoChanged();
            case (int)GSCMD_CODE.gs2c_player_change_inv_size:
                return new UEGSS2CPlayerChangeInventorySize();
            case (int)GSCMD_CODE.gs2c_player_drop_item:
                return new UEGSS2CPlayerDropItem();
            case (int)GSCMD_CODE.gs2c_equip_compose_re:
                return new UEGSS2CEquipCompose();
            case (int)GSCMD_CODE.gs2c_equip_decompose_re:
                return new UEGSS2CEquipDecompose();
            case (int)GSCMD_CODE.gs2c_equipsoul_inlay_re:
                return new UEGSS2CEquipSoulInlay_Re();
            case (int)GSCMD_CODE.gs2c_equipsoul_remove_re:
                return new UEGSS2CEquipSoulRemove_Re();
            case (int)GSCMD_CODE.gs2c_equipsoul_reinforce_re:
                return new UEGSS2CEquipSoulReinforce_Re();
            case (int)GSCMD_CODE.gs2e_equipsoul_decompose_re:
                return new UEGSS2CEquipSoulDecompose_Re();
            case (int)GSCMD_CODE.gs2c_use_item_re:
                return new UEGSS2CUseItemRe();
            case (int)LANRAREL.PROTOCOL_MAILDATASEND.MATTER_INFO_LIST:
                return new UEGSS2CMatterInfoList();
            case (int)LANRAREL.PROTOCOL_MAILDATASEND.MATTER_ENTER_WORLD:
                return new UEGSS2CMatterEnterWorld();
            case (int)LANRAREL.PROTOCOL_MAILDATASEND.MATTER_PICKUP:
                return new UEGSS2CMatterPickup();
            case (int)LANRAREL.PROTOCOL_MAILDATASEND.MINE_STATUS_NOTIFY:
                return new UEGSS2CMineStatusNotify();
            // UENetDef.GSCmdType constants, like GS_SID, are used without casts, so they must be
            // constants that convert implicitly to int.
            case UENetDef.GSCmdType.GSCmd_SUBOBJ_INFO_LIST:
                return new UEGSS2CSubObjInfoList();
            case UENetDef.GSCmdType.GSCmd_SUBOBJ_ENTER_WORLD:
                return new UEGSS2CSubObjEnterWorld();
            case UENetDef.GSCmdType.GSCmd_SUBOBJ_ENTER_SLICE:
                return new UEGSS2CSubObjEnterSlice();
            case UENetDef.GSCmdType.GSCmd_SUBOBJ_TAKE_EFFECT:
                return new UEGSS2CSubObjTakeEffect();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.WORLD_STATUS:
                return new UEGSS2CWorldStatus();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.ERROR_MESSAGE:
                return new UEGSS2CErrorMessage();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.GS_TIMESTAMP:
                return new UEGSS2CServerTimeStamp();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.DYN_REGION_INFO:
                return new UEGSS2CDynRegionInfo();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.DYN_REGION_CHG_INFO:
                return new UEGSS2CDynRegionChgInfo();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_INVITE:
                return new UEGSS2CPlayerBindInvite();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_INVITE_RE:
                return new UEGSS2CPlayerBindInviteRe();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_START:
                return new UEGSS2CPlayerBindStart();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.PLAYER_BIND_STOP:
                return new UEGSS2CPlayerBindStop();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.CAMERA_CTRL_START:
                return new UEGSS2CCameraCtrlStart();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.TRANSPORT_RE:
                return new UEGSS2CTransport_RE();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.SCENE_PK_MASK:
                return new UEGSS2CScenePKMask();
            case (int)LANRAREL.PROTOCOL_MISCDATASEND.GAMEDATASEND_PLAYER_COMPETITION_INFO:
                return new UEGSS2CPlayerCompetitionInfo();
            // From here on, bare literals stand beside the named constants in the same value
            // space. For example, CreateS2CCmd(4) yields UEGSS2CNPCInfoList even though
            // UEGSC2SUnselect uses 4 as its CMD_ID, because incoming ids are matched only against
            // this switch and never against the CMD_ID constants of the sending classes.
            case 4:
                return new UEGSS2CNPCInfoList();
            case 6:
                return new UEGSS2CNPCEnterSlice();
            case 11:
                return new UEGSS2CNPCEnterWorld();
            case 15:
                return new UEGSS2CNPCDied();
            case 19:
                return new UEGSS2CAggressiveNotify();
            case 63:
                return new UEGSS2CNpcInfoChange();
            case 64:
                return new UEGSS2CNpcInfoChange2();
            // Case 203 sits between 64 and 65, and case 8 follows 239; where a label sits in the
            // list has no effect on which one matches.
            case 203:
                return new UEGSS2CBossBreakNotify();
            case 65:
                return new UEGSS2CNpcStrongFactorChange();
            case 239:
                return new UEGSS2CPlayerPortraitInfo();
            case 8:
                return new UEGSS2CLeaveSlice();
            case 14:
                return new UEGSS2CObjectLeaveWorld();
            case 10:
                return new UEGSS2CObjectMove();
            case 16:
                return new UEGSS2CObjectDisappear();
            // Ids 17 and 30 also get a plain UEGSCmd, so any body they carry stays unread.
            case 17:
                return new UEGSCmd(id);
            case 29:
                return new UEGSS2COutofSightList();
            case 30:
                return new UEGSCmd(id);
            case 45:
                return new UEGSS2CObjBeAttacked();
            case 60:
                return new UEGSS2CObjetSealChange();
            case 61:
                return new UEGSS2CUpdateBuffVisualState();
            case 50:
                return new UEGSS2CObjectBuffNotify();
            case 51:
                return new UEGSS2CObjectBuffTakeEffect();
            case 202:
                return new UEGSS2CObjectFightBubbleNotify();
            case 46:
                return new UEGSS2CObjectBeHurt();
            case 26:
                return new UEGSS2CObjectSneak();
            case 38:
                return new UEGSS2CObjectChangeShape();
            // GS2C_PROTOCOL members, cast to int, mostly build a dedicated class.
            // GS2C_PLAYER_BROADCAST, GS2C_PLAYER_SWITCH_ROLE_RE and GS2C_PLAYER_CONVERT_GEM_RE
            // below instead fall back to a plain UEGSCmd.
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_DIED:
                return new UEGSS2CPlayerDied();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_REVIVE:
                return new UEGSS2CPlayerRevive();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_LEVELUP:
                return new UEGSS2CLevelUp();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CURE_START:
                return new UEGSS2CPlayerCureStart();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CURE_STOP:
                return new UEGSS2CPlayerCureStop();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_ENTER_SPEC_STATE:
                return new UEGSS2CPlayerEnterSpecState();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_LEAVE_SPEC_STATE:
                return new UEGSS2CPlayerLeaveSpecState();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_GATHER_OP_START:
                return new UEGSS2CPlayerGatherOpStart();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_GATHER_OP_STOP:
                return new UEGSS2CPlayerGatherOpStop();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_GATHER_END:
                return new UEGSS2CPlayerGatherEnd();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_SWITCH_SKIN_RE:
                return new UEGSS2CPlayerSwitchSkinRe();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_PATHMOVE_START:
                return new UEGSS2CPlayerPathmoveStart();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_PATHMOVE_SEGMENT_END:
                return new UEGSS2CPlayerPathmoveSegmentEnd();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_PATHMOVE_CORRECT:
                return new UEGSS2CPlayerPathmoveCorrect();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_RENAME:
                return new UEGSS2CPlayerRename();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_ACHIEVEMENTPOINT:
                return new UEGSS2CPlayerAchievementPoint();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_FIGHTVALUE:
                return new UEGSS2CPlayerFightValue();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_BROADCAST:
                return new UEGSCmd(id);
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_INVADER:
                return new UEGSS2CPlayerInvaderState();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_ACTIVEEFFECT_UNLOCK_RE:
                return new UEGSS2CPlayerUnlockEffectLVLRe();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_ACTIVEEFFECT_SWITCH_RE:
                return new UEGSS2CPlayerSwitchEffectLVLRe();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_PK_LEVEL_NOTIFY:
                return new UEGSS2CPK_LEVEL_NOTIFY();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_PK_VALUE_NOTIFY:
                return new UEGSS2CPK_VALUE_NOTIFY();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_LEAGUE_NOTIFY:
                return new UEGSS2CLeagueInfoNotify();
            case (int)GS2C_PROTOCOL.GS2C_OB_PLAYERPROP:
                return new UEGSS2CPlayerExtProp();
            case (int)GS2C_PROTOCOL.GS2C_OB_PLAYER:
                return new UEGSS2CPlayerInfoForObserve();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_TITLE_LIST:
                return new UEGSS2CTitleList();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_ADD_TITLE:
                return new UEGSS2CPlayerAddTitle();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_DEL_TITLE:
                return new UEGSS2CPlayerDelTitle();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CHANGE_TITLE:
                return new UEGSS2CPlayerChangeTitle();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CRUISE_START:
                return new UEGSS2CPlayerCruiseStart();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CRUISE_POS:
                return new UEGSS2CPlayerCruisePos();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CRUISE_END:
                return new UEGSS2CPlayerCruiseEnd();
            case (int)GS2C_PROTOCOL.GS2C_RANDOM_STORE_DATA:
                return new UEGSS2CRandomStoreData();
            case (int)GS2C_PROTOCOL.GS2C_BROAD_BECOME_COUPLE:
                return new UEGSS2CBROADBECOMECOUPLE();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_INFO_CHANGE:
                return new UEGSS2CPlayerInfoChange();
            case (int)GS2C_PROTOCOL.GS2C_CAMPWAR_JOIN:
                return new UEGSS2CCampWarSelfInfo();
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_SWITCH_ROLE_RE:
                return new UEGSCmd(id);
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_CONVERT_GEM_RE:
                return new UEGSCmd(id);
            case (int)GS2C_PROTOCOL.GS2C_PLAYER_MILITARY_TITLE_CHANGE:
                return new UEGSS2CMilitaryTitleChange();
            case (int)GS2C_PROTOCOL.GS2C_OB_PLAYERTOTAL:
                return new UEGSS2CSendDetailFightValue();
            case (int)GS2C_PROTOCOL.GS2C_OB_SELFBASEPROP:
                return new UEGSS2CSelfBaseProp();
            // Every section returns at once. A new section that ended in break instead would leave
            // the switch and reach return null, so CreateS2CCmd would treat that id as unknown.
            case UENetDef.GSCmdType.GSCmd_OBJECT_PERFORM_SKILL:
                return new UEGSS2CObjPerformSkill();
            case UENetDef.GSCmdType.GSCmd_INTERRUPT_SKILL:
                return new UEGSS2CInterruptSkill();
            case UENetDef.GSCmdType.GSCmd_SKILL_MOVE_NOTIFY:
                return new UEGSS2CSkillMoveNotify();
            case UENetDef.GSCmdType.GSCmd_SKILL_CAST_ERROR:
                return new UEGSS2CSkillCastError();
            case UENetDef.GSCmdType.GSCmd_PLAYER_EXTRA_SKILL:
                return new UEGSS2CPlayerExtraSkill();
            case UENetDef.GSCmdType.GSCmd_BLOOD_PERFUSION_RE:
                return new UEGSS2CBloodPerfusionInfo();
            case UENetDef.GSCmdType.GSCmd_BLOOD_PERFUSION_ALL_RE:
                return new UEGSS2CBloodPerfusionInfoAll();
            case UENetDef.GSCmdType.GSCmd_ACTIVE_TASK_LIST:
                return new UEGSS2CTaskList();
            case UENetDef.GSCmdType.GSCmd_TASK_DELIVER_EXP:
                return new UEGSS2CTaskDeliverExp();
            case UENetDef.GSCmdType.GSCmd_DELIVER_MONEY:
                return new UEGSS2CDeliverMoney();
            case UENetDef.GSCmdType.GSCmd_TASK_DELIVER_REPUTATION:
                return new UEGSS2CTaskDeliverReputation();
            case UENetDef.GSCmdType.GSCmd_TASK_VAR_DATA:
                return new UEGSS2CTaskVARData();
            case UENetDef.GSCmdType.GSCmd_WIPEOUT_WEEK_TASK:
                return new UEGSS2CWIPEOUTTASKINFO();
            case UENetDef.GSCmdType.GSCmd_TEAM_PLAYER_STATUS:
                return new UEGSS2CPlayerInTeam();
            case UENetDef.GSCmdType.GSCmd_TEAM_POS:
                return new UEGSS2CTeammatePos();
            case UENetDef.GSCmdType.GSCmd_TEAM_MEMBER_PICKUP:
                return new UEGSS2CTeamMemberPickup();
            case UENetDef.GSCmdType.GSCmd_LTO_VIP_INFO:
                return new UEGSS2CVIPInfo();
            case UENetDef.GSCmdType.GSCmd_LTO_MIDAS_INFO:
                return new UEGSS2CMidasInfo();
            case UENetDef.GSCmdType.GSCmd_LTO_MIDAS_GET_MONEY:
                return new UEGSS2CMidasGetMoney();
            case UENetDef.GSCmdType.GSCmd_PICKUP_MONEY:
                return new UEGSS2CPickupMoney();
            case UENetDef.GSCmdType.GSCmd_SPEND_MONEY:
                return new UEGSS2CSpendMoney();
            // LANRAREL.PROTOCOL_RULESET members are cast to int like the other enum groups. Each
            // call hands back a new instance whose fields hold only what its constructor set until
            // UnMarshal reads the body.
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_CREATE_RESULT:
                return new UEGSS2CInstanceCreateResult();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_CREATE_ASK:
                return new UEGSS2CInstanceCreateAsk();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_CREATE_NOTIFY:
                return new UEGSS2CInstanceCreateNotify();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_ENTER_RESULT:
                return new UEGSS2CInstanceEnterResult();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_LEAVE_TIME_NOTIFY:
                return new UEGSS2CInstanceLeaveTimeNotify();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_AWARD:
                return new UEGSS2CInstanceAward();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_ENTER_FIRSTTIME:
                return new UEGSS2CInstanceEnterFirstTime();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_PLAYER_INSTANCE_INFO:
                return new UEGSS2CPlayerInstanceInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_GRADE:
                return new UEGSS2CInstanceGrade();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_PLAYER_INSTANCE_GRADES_DATA:
                return new UEGSS2CPlayerInstanceGradesData();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_PLAYER_INSTANCE_TIMES_DATA:
                return new UEGSS2CPlayerInstanceTimesData();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_WIPEOUT_RE:
                return new UEGSS2CInstanceWipeoutRe();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_AWARD_PVP_INSTANCE:
                return new UEGSS2CPvpladderChallengeAward();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_INSTANCE_BATTLE_INFO:
                return new UEGSS2CInstanceBattleInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_INFO:
                return new UEGSS2CArenaInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_BATTLE_START:
                return new UEGSS2CArenaStart();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_BATTLE_RESULT:
                return new UEGSS2CArenaResult();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_START:
                return new UEGSS2CBattleStart();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_RESULT:
                return new UEGSS2CBattleResult();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_BRIEF_INFO:
                return new UEGSS2CBattleBriefInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CHAOS_WAR_START:
                return new UEGSS2CChaosWarStart();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CHAOS_WAR_RESULT:
                return new UEGSS2CChaosWarResult();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CHAOS_WAR_INFO:
                return new UEGSS2CChaosWarInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_ARENA_KILL_INFO:
                return new UEGSS2CArenaKillInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_BATTLE_KILL_INFO:
                return new UEGSS2CBattleKillInfo();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_PREPARE:
                return new UEGSS2CCampWarPrepare();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_PROGRESS:
                return new UEGSS2CCampWarProgress();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_PVP_POINT:
                return new UEGSS2CCampWarPVPPoint();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_CAMP_WAR_INFO_RE:
                return new UEGSS2CCampWarCampInfoRe();
            case (int)LANRAREL.PROTOCOL_RULESET.PROTOCOL_GAIN_CAMP_REWARD_ITEM_RE:
                return new UEGSS2CGainCampRewardItemRe();
            // Members of S2CProtocol and, below, P2SProtocol need the same int cast and share the
            // same value space as every other label.
            case (int)S2CProtocol.S2C_Protocol_BloodArena_Buff:
                return new UEGSS2CBloodArenaBuffChoose();
            case (int)S2CProtocol.S2C_Protocol_BloodArena_Start:
                return new UEGSS2CBloodArenaStart();
            case (int)S2CProtocol.S2C_Protocol_BloodArena_Result:
                return new UEGSS2CBloodArenaResult();
            case (int)S2CProtocol.S2C_Protocol_BloodArena_Kill:
                return new UEGSS2CBloodArenaKillInfo();
            case (int)S2CProtocol.S2C_Protocol_BloodArena_PassData:
                return new UEGSS2CBloodArenaPASSDATA();
            case (int)S2CProtocol.S2C_Protocol_BloodPlayerNotLogin:
                return new UEGSS2CBloodPlayerNotLogin();
            case (int)S2CProtocol.S2C_Protocol_BloodArena_Brief_info:
                return new UEGSS2CBloodArenaBrief_info();
            case (int)S2CProtocol.S2C_Protocol_BloodArena_Buy:
                return new UEGSS2CBloodBuffBuy();
            case (int)P2SProtocol.P2S_Protocol_Tower_Request:
                return new UEGSS2CTowerRe();
            case (int)P2SProtocol.P2S_Protocol_Tower_Layer_Info:
                return new UEGSS2CTowerLayerRe();
            case (int)P2SProtocol.P2S_Protocol_Buy_Tower_Ticket_Re:
                return new UEGSS2CBuyTowerChallengeTimeRe();
            case (int)P2SProtocol.P2S_Protocol_Instance_Drop_Re:
                return new UEGSS2CInstanceItemDrop();
            case (int)P2SProtocol.P2S_Protocol_PlayerTransform_KillInfo:
                return new UEGSS2CPlayerTransformInstInfo();
            case (int)P2SProtocol.P2S_Protocol_PlayerTransform_PointInfo:
                return new UEGSS2CPlayerTransformKillInfo();
            case (int)P2SProtocol.P2S_Protocol_PlayerTransform_Result:
                return new UEGSS2CPlayerTransformInstResult();
            case (int)P2SProtocol.P2S_Protocol_PlayerTransform_Start:
                return new UEGSS2CPlayerTransformInstStart();
            case (int)P2SProtocol.P2S_Protocol_Instance_Maze_Drop_Re:
                return new UEGSS2CApocalypseMazeDrop();
            case (int)P2SProtocol.P2S_Protocol_Instance_Maze_Nav_Re:
                return new UEGSS2CApocalypseMazeRe();
            case (int)P2SProtocol.P2S_Protocol_Instance_Maze_Info_Re:
                return new UEGSS2CApocalypseMazeInfo();
            case UENetDef.GSCmdType.GSCmd_BATCH_LEARN_SKILL_RE:
                return new UEGSS2CBatchLearnSkillRe();
            case UENetDef.GSCmdType.GSCmd_ACTIVATE_RUNE_SKILL_RE:
                return new UEGSS2CActivateRuneSkillRe();
            case UENetDef.GSCmdType.GSCmd_SWITCH_BRANCH_RE:
                return new UEGSS2CSwitchBranchRe();
            case UENetDef.GSCmdType.GSCmd_BRANCH_DATA:
                return new UEGSS2CBranchData();
            // Literal ids 210 to 219 each map to their own class in ascending order, followed by
            // 373 and 374. The value of case 216 is also the CMD_ID of UEGSC2SServantSummon, but
            // here it builds UEGSS2CServantSummonRe.
            case 210:
                return new UEGSS2CPlayerChangeServantShape();
            case 211:
                return new UEGSS2CServantData();
            case 212:
                return new UEGSS2CServantInfoChange();
            case 213:
                return new UEGSS2CServantGainExp();
            case 214:
                return new UEGSS2CServantPayback();
            case 215:
                return new UEGSS2CServantUnlockSummonLocationRe();
            case 216:
                return new UEGSS2CServantSummonRe();
            case 217:
                return new UEGSS2CServantUpgradeRe();
            case 218:
                return new UEGSS2CServantUnlockShape();
            case 219:
                return new UEGSS2CRefineServantRe();
            case 373:
                return new UEGSS2CServantEquipOpRe();
            case 374:
                return new UEGSS2CServantEquipDecomposeRe();
            case (int)LANRAREL.PROTOCOL_LUCKYDRAWSEND.LANRAREL_MSG_LUCKYDRAWSEND_RESULT:
                return new UEGSS2CLuckyDrawResult();
            case (int)LANRAREL.PROTOCOL_LUCKYDRAWSEND.LANRAREL_MSG_LUCKYDRAWSEND_DATA:
                return new UEGSS2CLuckyDrawData();
            // Literal ids such as 160, 172 and 295 need the same uniqueness as the named ones: a
            // literal equal to the value of any enum member or constant elsewhere in this switch
            // is a compile error.
            case 160:
                return new UEGSS2CActivityAwardInfo();
            case 172:
                return new UEGSS2CAcceptChargeAwardResult();
            case 295:
                return new UEGSS2CBuyBackActivityInfo();
            case 356:
                return new UEGSS2CReturnHonorInfo();
            case 357:
                return new UEGSS2CReturnIntegral();
            case 360:
                return new UEGSS2CReturnStatus();
            // Four of the PROTOCOL_GAMEDATASEND ids here, GAMEDATASEND_LEAGUE_ACTIVITY_INVITE,
            // GAMEDATASEND_LEAGUE_DINNER_INFO, LEGUE_BOSS_INFO and LEAGUE_BOSS_ACTIVITY_RESULT,
            // get a plain UEGSCmd and so carry no parsed fields.
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_LEAGUE_ACTIVITY_INVITE:
                return new UEGSCmd(id);
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_FREE_WAR_RESULT:
                return new UEGSS2CLeagueFreeWarResult();
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_ACTIVITY_EXP:
                return new UEGSS2CLEAGUE_ACTIVITY_EXP();
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_FREEWAR_SELF:
                return new UEGSS2CLEAGUE_FREEWAR_SELF();
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_LEAGUE_DINNER_INFO:
                return new UEGSCmd(id);
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.KILLER_LEAGUE_TOP_LIST:
                return new UEGSS2CLeagueKillerTopList();
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.LEGUE_BOSS_INFO:
                return new UEGSCmd(id);
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.LEAGUE_BOSS_ACTIVITY_RESULT:
                return new UEGSCmd(id);
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_SACRIFICE_DATA:
                return new UEGSS2CSacrifiteData();
            case (int)LANRAREL.PROTOCOL_GAMEDATASEND.GAMEDATASEND_SACRIFICE_RE:
                return new UEGSS2CSacrifiteRe();
            case 191:
                return new UEGSS2CDuelRecvRequest();
            case 192:
                return new UEGSS2CDuelRejectRequest();
            case 193:
                return new UEGSS2CDuelPrepare();
            case 194:
                return new UEGSS2CDuelCancel();
            case 195:
                return new UEGSS2CDuelStart();
            case 196:
                return new UEGSS2CElseDuelStart();
            case 197:
                return new UEGSS2CDuelResult();
            case 198:
                return new UEGSS2CDuelBroadcastInfo();
            // LANRAREL.GSP_CMD members, cast to int, each build a dedicated class; no id in this
            // group falls back to a plain UEGSCmd.
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOUSE_INFOS:
                return new UEGSS2CSyncHouseInfo();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_AUCTION_RE:
                return new UEGSS2CHomeAcutionRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_BUY_FURNITURE_RE:
                return new UEGSS2CBuyFurnitureRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_PUT_FURNITURE_RE:
                return new UEGSS2CPutFurnitureRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_SYCN_FURNITURE_RE:
                return new UEGSS2CSyncFurnitureInfo();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_GET_HOUSE_INFO_RE:
                return new UEGSS2CHomeGetHouseInfoRE();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_GET_ALL_HOUSE_INFO_RE:
                return new UEGSS2CHomeGetAllHouseInfoRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_BEGIN_DECORATION_RE:
                return new UEGSS2CHomeBeginDecorationRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_CANCEL_BID_RE:
                return new UEGSS2CHomeCancelBidRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INFO_SYNC:
                return new UEGSS2CHostHomeInfoSync();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_NORMAL_HOUSE_BUY_RE:
                return new UEGSS2CHomeNormalHouseBuyRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INVENTORY_QUERY_RE:
                return new UEGSS2CHomeInvertoryQueryRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_RELEASE_RE:
                return new UEGSS2CHomeReleaseRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_GET_MAID_RE:
                return new UEGSS2CHomeGetMaidRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_ACTIVE_MAID_RE:
                return new UEGSS2CHomeActiveMaidRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INTERACTION_RE:
                return new UEGSS2CHomeInteractionRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_MAINTAIN_CHANGE_MONEY_RE:
                return new UEGSS2CHomeMainTainChangeMoneyRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_INTERACTION_END_RE:
                return new UEGSS2CHomeInteractionEndRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_INDOOR_UPDATE_RE:
                return new UEGSS2CHomeIndoorUpdateRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_LANDMARK_ACTIVE_RE:
                return new UEGSS2CHomeLandMarkActiveRe();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_VISITOR_GATHER_RE:
                return new UEGSS2CHomeVistorGatherResult();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_OWNER_OBTAIN_RE:
                return new UEGSS2CHomeOwnerObtainResult();
            case (int)LANRAREL.GSP_CMD.GSP_CMD_HOME_FURNITURE_UPGRADE_RE:
                return new UEGSS2CFurnitureUpgradeRe();
            case 316:
                return new UEGSS2CHorcruxInfo();
            case 317:
                return new UEGSS2CHorcruxUnlockRe();
            case 318:
                return new UEGSS2CHorcruxUpgrade();
            case 319:
                return new UEGSS2CHorcruxBreak();
            case 320:
                return new UEGSS2CHorcruxActiveRe();
            // Cases 337 and 338 come before 336 and 340; this listing order has no effect on
            // matching.
            case 337:
                return new UEGSS2CSendRedPacket_Re();
            case 338:
                return new UEGSS2CReceiveRedPacket_Re();
            case 336:
                return new UEGSS2CChatSkin_RE();
            case 340:
                return new UEGSS2CUseChatSkin_RE();
        }
        // Reached only when no label matches, and CreateS2CCmd passes that on as null instead of
        // throwing, so an unhandled server id goes unnoticed unless the caller checks the result.
        return null;
    }
}
