/*
 * Mirrors a non-host player on the client. Init unpacks a server snapshot: its state bit mask sets
 * team role, camp, duel, shape, path move, servant, following, mount, wing and league, and then
 * the state machine is placed in dead or stand. Later server commands (move, skill perform, skill
 * move, being attacked, buffs, revive, interrupt, stop) become FSM parameters and events, or
 * head-dialog and target-panel updates. Tick advances the base, the FSM and an out-of-combat
 * counter. It starts the model load once SetPlayerBaseInfo has marked base info ready, and it
 * resumes a queued path-move segment once the entity resource is ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANRAREL.Rpcdata;
using BelraVex;

public class UEElsePlayer : UEPlayer
{
    /// <summary>
    /// State machine for this player's movement, skill visuals and dead or stand states. It is
    /// created in the constructor with this player as owner, and most methods below call it without
    /// a null check.
    /// </summary>
    public UEElsePlayerFSM FSM;

    /// <summary>
    /// Reusable collision request for MoveStep. Each call overwrites its position, direction,
    /// speed, time and ground flag before the ground move, then reads back the resulting position
    /// and normal.
    /// </summary>
    private ObjectMoveCD mMoveCD;

    /// <summary>
    /// Starts with map index -1, a state machine bound to this instance, and move info whose
    /// extents come from the shared player AABB.
    /// </summary>
    public UEElsePlayer(UEPlayerMan manager)
        : base(manager)
    {
        MapIndex = -1;
        ClassID = OBJECT_CLASS.OCID_ELSEPLAYER;
        FSM = new UEElsePlayerFSM(this);

        MoveInfo = new ElseMoveInfo();
        MoveInfo.Extents = PlayerAABB.Extents;

        mMoveCD = new ObjectMoveCD();
    }

    //玩法地图index
    public int MapIndex
    {
        get;
        set;
    }

    /// <summary>
    /// Set from the raw snapshot state bits in Init and reset to none by ClearTeam.
    /// </summary>
    public ELSEPLAYER_TEAMSTATE TeamState
    {
        get;
        set;
    }

    /// <summary>
    /// Turned true only by SetPlayerBaseInfo. Tick waits for it before starting the model load.
    /// </summary>
    public bool BaseInfoReady
    {
        get;
        private set;
    }

    /// <summary>
    /// Turned true when ChangeEquipments receives a reset batch.
    /// </summary>
    public bool EquipInfoReady
    {
        get;
        private set;
    }

    public ElseMoveInfo MoveInfo
    {
        get;
        set;
    }

    /// <summary>
    /// Raised whenever a path-move segment is queued, in Init or in SetPathMoveNextSeg. Nothing in
    /// this class clears it.
    /// </summary>
    public bool PathMoveStartSeg
    {
        get;
        set;
    }

    /// <summary>
    /// Rebuilds all snapshot-derived state from info. reInit suppresses the arrival effect, so a
    /// re-sent snapshot does not replay it. The method returns true on every path.
    /// </summary>
    public bool Init(InfoPlayer info, bool born, bool reInit)
    {
        BornInSight = born;

        CID = info.cid;
        Level = info.level;
        PKLevel = info.pkLevel;
        Profession = info.profession;
        Branch = info.branch;
        SetNewSkin(info.skinId);
        SpouseId = info.spouseId;
        MarriageState = (UEPlayerDef.MARRIAGE_STATE)info.marry_status;

        MilitaryTitleBigLevel = info.title_big_level;
        MilitaryTitleSmallLevel = info.title_small_level;

        States = info.infoState.state;

        if (UEGlobal.GetTeamMan() != null) 
        {
            Team = UEGlobal.GetTeamMan().GetTeamByPlayId(CID);
        }

        TeamState = ELSEPLAYER_TEAMSTATE.INTEAM_STATE_NONE;
        // The team role is read straight from two bits of the raw state. The leader bit is tested
        // first, so a mask with both bits set yields leader.
        if ((info.infoState.state & 131072ul) > 0)
        {
            TeamState = ELSEPLAYER_TEAMSTATE.INTEAM_STATE_LEADER;
        }
        else if ((info.infoState.state & 65536ul) > 0)
        {
            TeamState = ELSEPLAYER_TEAMSTATE.INTEAM_STATE_MEMBER;
        }

        UpdateHeadTeamFlag();


        // A nonzero doctor id marks this player as being cured. If that healer is already known on
        // the client, SetCuringDying is called on it with this CID and the fixed argument 4000.
        CureParam.isBeingCured = info.infoState.idDoctorPlayer > 0;
        if (CureParam.isBeingCured)
        {
            CureParam.idDoctorPlayer = info.infoState.idDoctorPlayer;
            UEPlayer HealingPlayer = UEGlobal.GetPlayer(CureParam.idDoctorPlayer, 0, false);
            if (HealingPlayer != null)
            {
                HealingPlayer.SetCuringDying(CID, 4000);
            }
        }

        // Camp defaults to none. The invader bit wins over the defender bit when both are set.
        BattleCamp = UENetDef.BATTLE_CAMP.NONE;
        if (DoHaveState(1024ul))
        {
            BattleCamp = UENetDef.BATTLE_CAMP.INVADER;
        }
        else if (DoHaveState(2048ul))
        {
            BattleCamp = UENetDef.BATTLE_CAMP.DEFENDER;
        }

        // 决斗状态
        if (DoHaveState(256ul))
        {
            DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL;
            DuelInfo.DuelTarget = info.infoState.idDuelTarget;
        }

        TouchRadius = 0.3f;

        // The snapshot direction is compressed and is decompressed to a horizontal vector. The
        // server-side and displayed transforms both get the same position and direction, so they
        // start in agreement.
        Vector3 pos = info.pos;
        Vector3 faceDir = UEMathUtil.DecompressDirH(info.dir);
        SetServerPos(pos);
        SetServerDir(faceDir);
        SetPos(pos);
        SetDir(faceDir);

        // 判断是否显示变身坐骑
        if (DoHaveState(2ul))
        {
            ChangeShape((uint)info.infoState.idChanged);
        }
        else
        {
            ChangeShape(0);
        }

        // When the path-move bit is set, the template id and segment are only stored, and Tick
        // starts the path once the entity resource is ready. Otherwise SetPathMove(0, -1) clears
        // any path move.
        if (DoHaveState(549755813888ul))
        {
            mNextPathMoveTID = info.infoState.tidPathMove;
            mNextPathMoveIdx = info.infoState.pathMoveSeg;
            PathMoveStartSeg = true;
        }
        else
        {
            SetPathMove(0, -1);
        }

        // Servant, Following的Set要在FSM初始化前，不然FSM会报警
        if (DoHaveState(274877906944ul))
        {
            SetServant((uint)info.infoState.servantId);
        }
        else
        {
            SetServant(0);
        }

        if(DoHaveState(16384ul))
        {
            SetFollowing((uint)info.infoState.followingId);
        }
        else
        {
            SetFollowing(0);
        }


        // IsDead picks between dead and stand. ChangeCurState sets the state directly instead of
        // raising a state-change event.
        if (IsDead())
        {
            FSM.ChangeCurState(STATE_ID.STATE_DEAD, EVENT_ID.EVENT_DEAD);
        }
        else
        {
            FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        }

        // The arrival effect plays only for a player born in sight on a first init. It plays at
        // the snapshot position and is marked releasable.
        if (BornInSight && !reInit)
        {
            EffectParam ep = new EffectParam();
            ep.Name = "Effect&Program&Prefabs&CHUANSONG00&CHUANSONG_DaoDa01";
            ep.Position = pos;
            ep.CanRelease = true;
            UEGlobal.AddSceneEffect(ep);
        }

        // 坐骑相关
        if (DoHaveState(8192ul))
        {
            MountPet((uint)info.infoState.idRiding);
        }
        else
        {
            MountPet(0);
        }
        
        // 双人坐骑相关
        if(DoHaveState(32768ul) && (info.infoState.bindType ==(byte) GBIND_TYPE.GN_BIND_MULTI_MOUNT))
        {
            // Pairing is taken only when the bind type is multi-mount. The leader id and seat are
            // stored, and a passenger (buddy id different from its own CID) mounts as taker.
            MultiMountLeader = info.infoState.idBuddy;
            MultiMountPos = info.infoState.buddyPos;

            if (info.infoState.idBuddy != CID)
            {
                MountPetForTaker(true,true);
            }
        }

        // 翅膀
        if(DoHaveState(16777216ul))
        {
            // Both branches pass ChangedShapeConf. An id of 0 removes the wing.
            SetWing((uint)info.infoState.wingId, ChangedShapeConf);
        }
        else
        {
            SetWing(0, ChangedShapeConf);
        }

        // 极品珠
        if (DoHaveState(32ul))
        {
            HorcruxId = info.infoState.horcruxId;
        }

        // A league id of 0 clears the league. For a nonzero id, the league is set only if the
        // league manager already holds it, and a league whose brief data is not ready is asked to
        // reload.
        LeagueCaste = (LEAGUE_CASTES)info.infoState.caste;
        if (info.infoState.idLeague != 0L)
        {
            UELeague league = UEGlobal.GetLeagueMan()==null?null: UEGlobal.GetLeagueMan().GetLeague(info.infoState.idLeague);
            if (league != null)
            {
                SetLeague(league);
            }

            if (league != null && !league.IsBriefReady())
            {
                league.ReloadData();
            }
        }
        else
        {
            SetLeague(null);
        }

        CalculateDist();

        return true;
    }

    //--------------------------------------------------------------------
    // 运动相关
    //--------------------------------------------------------------------

    public class ElseMoveInfo
    {
        /// <summary>
        /// Server movement flags, copied from each move command. Bit 128 turns ground tracing off
        /// in MoveStep.
        /// </summary>
        public ushort MoveFlags;
        public Vector3 Center;
        public Vector3 Extents;
        public float GndHeight;
        public Vector3 GndNormal;
        public float Speed;
        public int UnderFoot;
        public int JumpCnt;
    }

    /// <summary>
    /// Team role derived in Init from the state mask. ClearTeam restores INTEAM_STATE_NONE.
    /// </summary>
    public enum ELSEPLAYER_TEAMSTATE
    {
        INTEAM_STATE_NONE = 0,
        INTEAM_STATE_MEMBER = 1,
        INTEAM_STATE_LEADER = 2,
    }

    /// <summary>
    /// Reports movement in three cases: the FSM is in a move state, a skill visual is moving the
    /// body, or this player is a passenger on another player's multi-mount and that leader is
    /// moving. Excluding this player as leader keeps the call from recursing into itself.
    /// </summary>
    public override bool IsMoving()
    {
        if (FSM != null && FSM.GetCurStateAs_Move() != null)
        {
            return true;
        }

        if ((FSM.skillVisual != null && FSM.skillVisual.IsMoving()))
        {
            return true;
        }

        UEPlayer multiMountLeader = UEGlobal.GetPlayer(MultiMountLeader, 0, false);
        if(multiMountLeader != null && multiMountLeader != this && multiMountLeader.isRidingMultiMountWithOther())
        {
            return multiMountLeader.IsMoving();
        }

        return false;
    }

    /// <summary>
    /// Only a move state carries a direction, and its PushDir is returned. Skill-driven or
    /// mount-carried movement returns zero.
    /// </summary>
    public override Vector3 GetMoveDir()
    {
        UEElsePlayerStateMove stateMove = FSM != null ? FSM.GetCurStateAs_Move() : null;
        if (stateMove != null)
        {
            return stateMove.PushDir;
        }

        return Vector3.zero;
    }

    //--------------------------------------------------------------------
    // 装备时装变更
    //--------------------------------------------------------------------

    public bool ChangeEquipments(bool reset, int effectlvl, uint crc, uint maskadd, uint maskdel, uint[] data)
    {
        // Changes are staged rather than applied. mNewEquips holds the pending id for each of 10
        // slots and mNewEquipMask marks dirty slots. Equips is zeroed only on reset, and the CRC
        // is stored for every call.
        mEquipCRC = crc;

        if (reset)
        {
            // Reset marks all 32 mask bits dirty and zeroes every slot, so adds in the same call
            // land on an empty baseline.
            mNewEquipMask = uint.MaxValue;

            EquipInfoReady = true;

            for (int i = 0; i < 10; ++i)
            {
                Equips[i] = 0;
                mNewEquips[i] = 0;
            }
        }

        // 先设置卸装，然后设置装备

        if (maskdel > 0)
        {
            for (int i = 0; i < 10; ++i)
            {
                // Bit i of maskdel clears pending slot i and marks it dirty.
                if ((maskdel & (1 << i)) > 0)
                {
                    mNewEquips[i] = 0;
                    mNewEquipMask |= (uint)(1 << i);
                }
            }
        }

        // data is packed: only slots whose maskadd bit is set consume an entry, in ascending slot
        // order. For example, maskadd 0b1010 reads data[0] into slot 1 and data[1] into slot 3. A
        // slot set in both masks ends up added, because adds run after removals.
        if (maskadd > 0 && data != null && data.Length > 0)
        {
            int index = 0;
            for (int i = 0; i < 10; ++i)
            {
                if ((maskadd & (1 << i)) > 0)
                {
                    mNewEquips[i] = data[index++];
                    mNewEquipMask |= (uint)(1 << i);
                }
            }
        }

        // The effect level is applied after the slots whatever the masks, and the method returns
        // true.
        SetServerEffectLv(effectlvl);

        return true;
    }


    // 脱离战斗状态计数器
    // 30秒内没有发起战斗且战斗状态为true时把战斗状态设为false
    private void UpdateElseFighting(uint deltime)
    {
        // IncCounter advances the out-of-combat timer by deltime and reports when it elapses. The
        // flag is cleared only if the player is still marked as fighting at that moment.
        if (CntOutOfFighting.IncCounter(deltime))
        {
            if (Fighting)
            {
                // 如果GS不在God状态则客户端收不到脱战的状态变化通知
                // 因此客户端在倒计时结束后主动停止战斗状态
                Debug.LogError("UpdateElseFighting Fighting = false");
                Fighting = false;

                // 倒计时状态仍然是暂停状态
                CntOutOfFighting.Reset(false);
                CntOutOfFighting.pause = true;

                // The FSM is told so that its states can react to leaving combat.
                if (FSM != null)
                {
                    FSM.OnFighingStateChanged();
                }
            }
        }
    }

    /// <summary>
    /// Order is base tick, FSM, combat timer, then resource work. The model load starts once, when
    /// base info is ready. The queued path segment is tried only on later ticks (else branch) once
    /// the entity resource is ready. If the base SetPathMove refuses it, the queue stays and the
    /// call is retried on the next tick.
    /// </summary>
    public override void Tick(uint deltime)
    {
        base.Tick(deltime);

        FSM.Tick(deltime);

        UpdateElseFighting(deltime);

        if (!mIsLoadingModel && BaseInfoReady)
        {
            LoadPlayerModel();
            mIsLoadingModel = true;
        }
        else if (IsResReady(UEMODEL_TYPE.ENTITY) && mNextPathMoveTID > 0 && mNextPathMoveIdx != -1)
        {
            SetPathMove(mNextPathMoveTID, mNextPathMoveIdx);
        }
    }

    /// <summary>
    /// Runs one ground-collision step from the current position and returns the result without
    /// moving the player. It does store the new ground normal.
    /// </summary>
    public Vector3 MoveStep(Vector3 dir, float speed, float time)
    {
        Vector3 moveDir = dir;
        // A negative speed is flipped to a positive one. moveDir holds the reversed direction, and
        // the collision move is given moveDir.
        if (speed < 0f)
        {
            moveDir = -dir;
            speed = -speed;
        }

        mMoveCD.Pos = GetPos();
        mMoveCD.Dir = moveDir;
        mMoveCD.Velocity = speed;
        mMoveCD.TimeSec = time;
        // Ground tracing is on unless move flag bit 128 is set.
        mMoveCD.TraceGnd = ((MoveInfo.MoveFlags & 128) > 0) ? false : true;
        UECollision.ObjectGroundMove(mMoveCD);

        Vector3 pos = mMoveCD.Pos;
        GroundNormal = mMoveCD.Normal;
        return pos;
    }

    //--------------------------------------------------------------------
    // 角色移动服务器消息
    //--------------------------------------------------------------------

    public int On_GSCmd_OBJECT_MOVE(UEGSS2CObjectMove cmd)
    {
        // Null commands are ignored. The method returns 0 in every case.
        if (cmd == null)
        {
            return 0;
        }

        // face_dir is decompressed two ways. The full direction becomes the server direction, and
        // the horizontal-only one becomes the FSM destination direction.
        Vector3 faceDir = UEMathUtil.DecompressDir(cmd.face_dir);

        SetServerPos(cmd.pos);
        SetServerDir(faceDir);

        MoveInfo.MoveFlags = cmd.flags;

        // 填充服务器移动参数
        FSM.Param.ServMove.DestPos = cmd.pos;
        FSM.Param.ServMove.DestDir = UEMathUtil.DecompressDirH(cmd.face_dir);
        FSM.Param.ServMove.TimeCnt = cmd.use_time;
        // speed arrives as 8-bit fixed point and is converted to float. All destination parameters
        // are filled before EVENT_MOVE is raised.
        FSM.Param.ServMove.MoveSpeed = UEMathUtil.Fix8ToFloat(cmd.speed);

        FSM.OnEvent(EVENT_ID.EVENT_MOVE);

        return 0;
    }

    //--------------------------------------------------------------------
    // 实体通知
    //--------------------------------------------------------------------

    protected override void OnPlayerModelLoaded(UEEntityMessageParam param)
    {
        base.OnPlayerModelLoaded(param);

        // Only a loaded main entity with a GameObject is forwarded to the FSM. Other model load
        // types stop after the base handling.
        if (param.LoadType != UEMODEL_TYPE.ENTITY || PlayerEntity == null || PlayerEntity.GameObject == null)
        {
            return;
        }

        FSM.OnModelLoaded();
    }

    //--------------------------------------------------------------------
    // 放技能
    //--------------------------------------------------------------------

    public void OnCmd_ObjectPerformSkill(UEGSS2CObjPerformSkill cmd)
    {
        // Commands for a dead player are dropped, as are commands with an unknown skill or stage.
        if (cmd == null || IsDead())
        {
            return;
        }

        UEGSS2CObjPerformSkill skill_msg = cmd;
        // A new skill object is created per command and set to the command's act parameter and
        // stage before any lookups.
        UESkill curSkill = UESkill.CreateSkill(cmd.skill);

        if (curSkill == null)
        {
            return;
        }

        SkillExpTypes.SKILL_PROCESS p = curSkill.GetProcessByIndex(skill_msg.stage);
        if (p == null)
        {
            return;
        }
        curSkill.SetParam(cmd.actParam);
        curSkill.SetCurrProcessIndex(cmd.stage);

        // Cast and self-move positions stay INVALID_POS unless the command's flags mark them
        // present.
        Vector3 pvCastPos = UEGlobal.INVALID_POS;
        if (skill_msg.has_performpos != 0)
        {
            pvCastPos = skill_msg.perform_pos;
        }

        Vector3 pvMovePos = UEGlobal.INVALID_POS;
        if (skill_msg.self_pos_change != 0)
        {
            pvMovePos = skill_msg.self_pos;
        }

        // The cast bar appears only when the host has this player selected, and only at stage 0.
        // Display types 1 and 2 differ only in the first argument to Init and ShowSkillProgress.
        // pray_time is divided by 1000, so 1500 becomes 1.5.
        if(UEGlobal.GetHostPlayer().GetSelTarget() == this.CID)
        {
            if (HeadDlgMan != null)
            {
                SkillExpTypes.SKILL_ESSENCE sEss = curSkill.GetEssence();

                DlgTarget targetDlg = UEGlobal.GetCurTargetUI();
                
                if (sEss.time_display_type == 1 && cmd.stage == 0)
                {
                    UEHeadDlgSkill sklInfoUI = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Skill) as UEHeadDlgSkill;
                    sklInfoUI.Init(true, (float)sEss.pray_time / 1000, 0f);

                    HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Skill, true);
                    
                    if (targetDlg != null && targetDlg.IsShow())
                    {
                        string strIcon = UEGlobal.GetDataMan().GetSkillTextByID(sEss.display_name);
                        targetDlg.ShowSkillProgress(true, (float)sEss.pray_time / 1000, 0f, strIcon);
                    }
                }
                else if (sEss.time_display_type == 2 && cmd.stage == 0)
                {
                    UEHeadDlgSkill sklInfoUI = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Skill) as UEHeadDlgSkill;
                    sklInfoUI.Init(false, (float)sEss.pray_time / 1000, 0f);

                    HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Skill, true);
                    if (targetDlg != null && targetDlg.IsShow())
                    {
                        string strIcon = UEGlobal.GetDataMan().GetSkillTextByID(sEss.display_name);
                        targetDlg.ShowSkillProgress(false, (float)sEss.pray_time / 1000, 0f, strIcon);
                    }
                }
            }
        }


        // The values are gathered so that DoPerformStateTrans can choose between instant and
        // staged handling.
        PERFORM_PARAM performParam = new PERFORM_PARAM();
        performParam.skill = curSkill;
        performParam.iSklLvl = skill_msg.level;
        performParam.nPerform = skill_msg.stage;
        performParam.nPerfCycleCount = skill_msg.cycle_count;
        performParam.iPerfTime = skill_msg.perform_time;
        performParam.wChargeTime = skill_msg.charge_time;
        performParam.wChargeMax = skill_msg.charge_time_max;
        performParam.target = skill_msg.target;
        DoPerformStateTrans(performParam, performParam.target, pvCastPos, pvMovePos);
    }

    /// <summary>
    /// Instant skills bypass the FSM: the attack action plays directly on this player, its servant
    /// and its following, each with its own parameter object aimed at the resolved target. Other
    /// skills fill the FSM's shared perform parameters, show the skill visual and then raise
    /// EVENT_PERFORM. The method returns true on both paths.
    /// </summary>
    bool DoPerformStateTrans(PERFORM_PARAM param, long idTarget, Vector3 pvCastPos, Vector3 pvMovePos)
    {
        if (UESkill.IsInstant(param.skill.GetEssence()))
        {
            UEEntity target = null;
            // The id type decides between the NPC and player lookups. A target id of 0, an unknown
            // id or any other id type leaves target null.
            if (param.target > 0)
            {
                if (UENetDef.IsNPCID(param.target))
                {
                    UENPC anpc = UEGlobal.GetNPC(param.target, 0, false);
                    if (anpc != null)
                    {
                        target = anpc.GetActiveEntity();
                    }
                }
                else if (UENetDef.IsPlayerID(param.target))
                {
                    UEPlayer player = UEGlobal.GetPlayer(param.target, 0, false);
                    if (player != null)
                    {
                        target = player.GetActiveEntity();
                    }
                }
            }

            SkillATTParam attparam = new SkillATTParam(target, pvCastPos);
            PlaySkillAction(param.skill.GetActName(),true, param.skill.GetActTime(), attparam);

            SkillATTParam servantAttparam = new SkillATTParam(target, pvCastPos);
            if (Servant != null)
                Servant.PlaySkillAction(param.skill.GetServantActName(param.nPerform), true, param.skill.GetServantActTime(), servantAttparam);

            SkillATTParam followingAttparam = new SkillATTParam(target, pvCastPos);
            if (Following != null)
                Following.PlaySkillAction(param.skill.GetFollowingActName(param.nPerform), true, param.skill.GetFollowingActTime(), followingAttparam);
        }
        else
        {
            EventParamPerform perform = FSM.Param.Perform;
            perform.SetParam(idTarget, pvCastPos, param.iSklLvl, param.nPerform, param.iPerfTime, param.wChargeTime, param.wChargeMax, param.nPerfCycleCount, pvMovePos, param.skill);

            if (perform == null)
            {
                return false;
            }

            FSM.skillVisual.ShowSkillVisual(perform);

            FSM.OnEvent(EVENT_ID.EVENT_PERFORM);
        }

        return true;
    }

    public void OnCmdSkillMoveNotify(UEGSS2CSkillMoveNotify cmd)
    {
        SetServerPos(cmd.pos);

        UESkillVisual.MoveParam moveParam = new UESkillVisual.MoveParam();

        moveParam.moveSrcType = UESkillVisual.MoveSourceType.CONTROLLED;
        // type 0 means backward and any other value means forward. A positive height makes the
        // move a jump; otherwise it is linear.
        if (cmd.type == 0)
        {
            moveParam.moveDir = UESkillVisual.MoveDir.backward;
        }
        else
        {
            moveParam.moveDir = UESkillVisual.MoveDir.forward;
        }

        if (cmd.height > 0)
        {
            moveParam.moveType = UESkillVisual.MoveType.JUMP;
        }
        else
        {
            moveParam.moveType = UESkillVisual.MoveType.LINEAR;
        }

        // duration is in milliseconds. The counter period keeps milliseconds, while totalTime and
        // downTime are seconds, with downTime ending 0.2 s early and floored at 0. For example,
        // 1000 ms gives totalTime 1.0 and downTime 0.8.
        moveParam.moveCnt.period = (uint)cmd.duration;


        float totalTime = (uint)cmd.duration * 0.001f;
        moveParam.downTime = Mathf.Max(0f, (uint)cmd.duration * 0.001f - 0.2f);

        // 2D水平面上的速度统一
        moveParam.fromPos = GetPos();
        moveParam.toPos = cmd.pos;
        moveParam.lastRealPos = moveParam.fromPos;
        // Horizontal speed is the XZ-plane distance divided by total time, so height difference
        // does not change it. A 6 m horizontal offset over 1.0 s gives speedH 6.
        moveParam.moveDirH = moveParam.toPos - moveParam.fromPos;
        moveParam.moveDirH.y = 0;
        moveParam.speedH = moveParam.moveDirH.magnitude / totalTime;
        moveParam.moveDirH.Normalize();

        // 计算上飘阶段的加速度和初速度
        if (moveParam.moveType == UESkillVisual.MoveType.JUMP)
        {
            moveParam.upTime = moveParam.downTime * 0.4f; // 服务器传回的时间太长，修改为直线移动时间的0.4倍
            float dnTime = moveParam.downTime * 0.4f;
            moveParam.maxHeight = cmd.height;
            // Rise and fall each take 0.4 of downTime, and each solves h = g·t²/2 for g; launching
            // at g·t reaches maxHeight at the top. Example: downTime 0.8 and height 2 give upTime
            // 0.32, gravityUp and gravityDown about 39.06, speedVStart 12.5 and floatTime 0.48.
            moveParam.gravityUp = (moveParam.maxHeight * 2) / (moveParam.upTime * moveParam.upTime);
            moveParam.speedVStart = moveParam.gravityUp * moveParam.upTime;
            moveParam.gravityDown = (moveParam.maxHeight * 2) / (dnTime * dnTime);
            moveParam.floatTime = moveParam.downTime - dnTime;
        }

        FSM.skillVisual.PlayMoveParam(moveParam);
    }

    public void OnCmd_ObjectBeAttacked(UEGSS2CObjBeAttacked cmd)
    {
        BelraVex.UEActorEntity actor = GetActiveEntity();
        // The hit shake is skipped in either hugged bind mode.
        if(actor != null && BindMode != UEPlayerDef.BIND_MODE.BIND_HUGGED && BindMode != UEPlayerDef.BIND_MODE.BIND_HUGGED_DETEACH)
        {
            actor.ShakeEntity();
        }

        // HP is reduced locally and clamped at 0.
        CurHP -= cmd.damage;
        if (CurHP < 0)
        {
            CurHP = 0;
        }

        // GACD通知是发出攻击的包重发次数决定的，
        // 通知的时机无法控制，
        // 因此需要判断玩家是否存在
        long idHost = UEGlobal.GetHostPlayerID();
        // Damage numbers show only for hits from the host, from a sub-object the host owns, or
        // from an NPC whose master is the host.
        if (UENetDef.IsSubObjID(cmd.attacker))
        {
            UESubObj pSub = UEGlobal.GetSubObj(cmd.attacker, 0);
            if(pSub != null && pSub.ObjInfo.ownerID == idHost)
            {
                UEObjectUtil.ShowDamageInfo(cmd.attacker, this.CID, cmd.damage, cmd.flags);
            }
        }
        else if (UENetDef.IsNPCID(cmd.attacker))
        {
            UENPC pNPC = UEGlobal.GetNPC(cmd.attacker, 0, false);
            if (pNPC != null && pNPC.MasterID == idHost)
            {
                UEObjectUtil.ShowDamageInfo(cmd.attacker, this.CID, cmd.damage, cmd.flags);
            }
        }
        else if (idHost == cmd.attacker)
        {
            UEObjectUtil.ShowDamageInfo(cmd.attacker, this.CID, cmd.damage, cmd.flags);
        }

        // The victim animation plays from the attacker's side. A hit from the host, or from a
        // sub-object the host owns, records a host-attack interaction for this player. That
        // interaction is flagged as duel mode only when the host is dueling exactly this player.
        UESkill curSkill = UESkill.CreateSkill(cmd.skill);
        if (curSkill != null)
        {
            curSkill.SetParam(cmd.actAni);
            curSkill.SetCurrProcessIndex(cmd.attack_stage);

            // 如果攻击者有UEActor接口，则播放受击动作
            if (UENetDef.IsPlayerID(cmd.attacker))
            {
                UEPlayer player = UEGlobal.GetPlayerMan().GetPlayer(cmd.attacker, 0, false);
                if (player != null)
                {
                    player.PlayAtt(curSkill.GetVictimActName(), actor);

                    //连击
                    if (player.IsHostPlayer() && UEGlobal.GetHostInteratorMan() != null)
                    {
                        UEHostPlayer host = player as UEHostPlayer;
                        bool bDuelMode = host != null && host.DuelInfo.DuelState == DUEL_INFO.DUEL_STATE.STATE_IN_DUEL && host.DuelInfo.DuelTarget == this.CID;
                        UEGlobal.GetHostInteratorMan().AddInterator(this.CID, INTERACT_TYPE.HOST_ATTACK,bDuelMode);
                    }
                }
            }
            else if (UENetDef.IsNPCID(cmd.attacker))
            {
                UENPC npc = UEGlobal.GetNPC(cmd.attacker, 0, false);
                if (npc != null)
                {
                    npc.PlayAtt(curSkill.GetVictimActName(), actor);
                }
            }
            else if (UENetDef.IsSubObjID(cmd.attacker))
            {
                UESubObj pSubObj = UEGlobal.GetSubObj(cmd.attacker, 0);
                if (pSubObj != null)
                {
                    pSubObj.PlayAtt(curSkill.GetVictimActName(), actor);
                    // 主角飞剑的伤害应该触发连击效果
                    if (pSubObj.ObjInfo.ownerID == UEGlobal.GetHostPlayerID() && UEGlobal.GetHostInteratorMan() != null)
                    {
                        UEHostPlayer host = UEGlobal.GetHostPlayer();
                        bool bDuelMode = host != null && host.DuelInfo.DuelState == DUEL_INFO.DUEL_STATE.STATE_IN_DUEL && host.DuelInfo.DuelTarget == this.CID;
                        UEGlobal.GetHostInteratorMan().AddInterator(this.CID, INTERACT_TYPE.HOST_ATTACK,bDuelMode);
                    }
                }
            }
        }

    }

    //--------------------------------------------------------------------
    // 显示接口
    //--------------------------------------------------------------------

    protected override Color GetBubbleTextColor(UEBubbleDecalList.BUBBLE_TYPE type)
    {
        // Every bubble type uses white for other players.
        return Color.white;
    }

    //--------------------------------------------------------------------
    // 死亡复活接口
    //--------------------------------------------------------------------

    public void Killed(long idKiller)
    {
        // 设置死亡状态
        States |= 1ul;
        // Killed sets bit 0 of States and Revive clears the same bit, so these two stay paired.
        DieInSight = true;

        // 站立状态时，avttarget文件中的高度为0.0，sim.playableheight又调整了角色的pos，因此需要调高一点
        Vector3 pvPos = GetPos();
        pvPos.y += 0.1f;
        SetPos(pvPos);
        
        if (FSM != null)
        {
            FSM.OnEvent(EVENT_ID.EVENT_DEAD);
        }

        CurHP = 0; // 血量设置为0

        // 死亡时为了尸体不掉落地下：地形上坚向移动，角色尸体一直和地形在一起
        UseGroundNormal = true;
    }

    public void Revive(UEGSS2CPlayerRevive cmd)
    {
        // Position is applied and ground-normal use switched off even when a late revive reaches a
        // living player.
        SetPos(cmd.pos);
        SetServerPos(cmd.pos);

        UEElsePlayerState curState = FSM.curState as UEElsePlayerState;

        UseGroundNormal = false;
        if (!IsDead())
        {
            // 复活指令迟到了，忽略掉
            return;
        }

        // The constant has every bit set except bit 0, so only the death bit set by Killed is
        // cleared.
        States &= 18446744073709551614;
        DieInSight = false;

        // The state read before the checks decides the transition. Only a player still in the dead
        // state is switched to stand.
        if (curState == null || curState.idState != STATE_ID.STATE_DEAD)
        {
            return;
        }

        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }

    public void OnCmd_InterruptSkill(UEGSS2CInterruptSkill cmd)
    {
        // The interrupt event reaches the FSM first. The cast bar and target-panel progress are
        // torn down only when the host has this player selected.
        FSM.OnEvent(EVENT_ID.EVENT_INTERRUPT_SKILL);

        if (UEGlobal.GetHostPlayer().GetSelTarget() == this.CID)
        {
            if (HeadDlgMan != null)
            {
                // TryGet may return null, so the interrupt call is guarded.
                UEHeadDlgSkill skill = HeadDlgMan.TryGet3DTextInstance(UEHeadDlgMan.HeadDlgType.Skill) as UEHeadDlgSkill;
                if (skill != null)
                {
                    skill.Interrput();
                }

                DlgTarget targetDlg = UEGlobal.GetCurTargetUI();
                if (targetDlg != null)
                {
                    targetDlg.HideSkillProgress();
                }
            }
        }
    }

    //--------------------------------------------------------------------
    // 头顶界面相关
    //--------------------------------------------------------------------

    public override void OnSelected()
    {
        // Selecting shows the HP head dialog and marks it selected. Unselecting hides it and
        // clears the mark when an instance exists.
        if (HeadDlgMan == null)
        {
            return;
        }

        UEHeadDlgHp hpInfoUI = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Hp) as UEHeadDlgHp;
        HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Hp, true);
        hpInfoUI.SetSelect(true);
    }

    public override void OnUnSelected()
    {
        if (HeadDlgMan == null)
        {
            return;
        }

        UEHeadDlgHp hpInfoUI = HeadDlgMan.TryGet3DTextInstance(UEHeadDlgMan.HeadDlgType.Hp) as UEHeadDlgHp;
        HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Hp, false);
        if (hpInfoUI != null)
        {
            hpInfoUI.SetSelect(false);
        }
    }

    public override bool IsInViewFrustum()
    {
        // Without a player entity or a camera, the player counts as not visible. Otherwise the
        // entity's world AABB is tested against the camera.
        if (PlayerEntity == null)
        {
            return false;
        }

        UECamera camera = BelraVexRoot.UECamera;
        if (camera == null)
        {
            return false;
        }

        return camera.IsAABBVisible(PlayerEntity.GetAABBInWorld());
    }

    //--------------------------------------------------------------------
    // 设置ElsePlayer数据相关
    //--------------------------------------------------------------------

    public bool SetPlayerBaseInfo(ElsePlayerBaseInfo pInfo)
    {
        // Returns false for null. Otherwise it copies name, gender and rename time and marks base
        // info ready so Tick can start the model load. It then renames the scene object with name
        // and CID and caches the name and info when a cache exists.
        if (pInfo==null)
        {
            return false;
        }

        this.Name = pInfo.name.getString("UNICODE");
        this.Gender = pInfo.gender;
        this.RenameTime = pInfo.rename_time;

        BaseInfoReady = true;
        ObjTransform.gameObject.name = "ELSEPLAYER_" + Name + "_" + CID;

        if (UEGlobal.GetPlayerInfoCache() != null)
        {
            UEGlobal.GetPlayerInfoCache().CachePlayerName(CID, Name, true);
            UEGlobal.GetPlayerInfoCache().CachePlayerInfo(pInfo);
        }

        return true;
    }

    //--------------------------------------------------------------------
    // Buff相关
    //--------------------------------------------------------------------
    public void SetBuff(UEGSS2CObjectBuffNotify cmd)
    {
        // The command's list is the full current buff set. Each entry becomes a new BuffInfo,
        // matched against the previous list, and the new list replaces mLstBuffInfo at the end.
        bool hasBuff = false;
        List<BuffInfo> lstNewBuffs = new List<BuffInfo>();

        for (int idx = 0; idx < cmd.count; ++idx)
        {
            UEGSS2CObjectBuffNotify.Buff_T cBuff = cmd.buffList[idx];
            
            BuffInfo sBuff = new BuffInfo();
            sBuff.id = cBuff.buff;
            sBuff.level = cBuff.level;
            sBuff.endTime = cBuff.buffEndTime;
            sBuff.persistTime = cBuff.persistTime;
            sBuff.sender = cBuff.sender;//发送者
            // Only buffs with an end time get a running counter, whose period is persistTime times
            // 1000. A persistTime of 5 gives 5000.
            if (sBuff.endTime > 0)
            {
                sBuff.buffCounter = new UECounter();
                sBuff.buffCounter.period = (uint)(sBuff.persistTime * 1000);
                sBuff.buffCounter.Reset(true);
                sBuff.buffCounter.pause = false;
            }

            //判断同一个玩家的buff是否重新产生
            hasBuff = false;
            bool isNewBuff = true;  // 判断相同种类的buff是否是第一次获得
            for (int index = 0; index < mLstBuffInfo.Count; ++index )
            {
                if (mLstBuffInfo[index].id == cBuff.buff) // 相同ID的BUFF已经存在过
                {
                    isNewBuff = false;
                }

                // A match on both id and end time is the same buff instance: its played effect id
                // carries over and no effect is replayed. The same id with a different end time is
                // a refresh, so the effect replays while IsNew stays false.
                if (mLstBuffInfo[index].id == cBuff.buff && mLstBuffInfo[index].endTime == cBuff.buffEndTime)
                {
                    hasBuff = true;
                    sBuff.playedAttID = mLstBuffInfo[index].playedAttID;
                    break;
                }
            }

            sBuff.IsNew = isNewBuff;

            // 更新BUFF其他属性
            SkillExpTypes.SKILL_BUFF skillBuff = UEBuff.GetBuffById(sBuff.id);
            if (skillBuff != null)
            {
                sBuff.icon_id = skillBuff.icon;
                sBuff.BuffType = (BuffInfo.BUFF_TYPE)skillBuff.debuff;
                sBuff.Desc = UEBuff.GetBuffDesById(sBuff.id);
            }

            // 播放buff的特效
            if (!hasBuff)
            {
                if(skillBuff !=null)
                {
                    string buffAttName = skillBuff.GetAttName();
                    if(!string.IsNullOrEmpty(buffAttName))
                    {
                        // The effect is played by the sender onto this player's entity, so it
                        // plays only when the sending player or NPC is known on the client.
                        if (UENetDef.IsPlayerID(cBuff.sender))
                        {
                            UEPlayer pplayer = UEGlobal.GetPlayerMan().GetPlayer(cBuff.sender, 0, false);
                            if (pplayer != null)
                            {
                                sBuff.playedAttID = pplayer.PlayAtt(buffAttName, GetActiveEntity());
                            }
                        }
                        else if (UENetDef.IsNPCID(cBuff.sender))
                        {
                            UENPC pNpc = UEGlobal.GetNPC(cBuff.sender, 0, false);
                            if (pNpc != null)
                            {
                                sBuff.playedAttID = pNpc.PlayAtt(buffAttName, GetActiveEntity());
                            }
                        }
                    }
                }
            }

            lstNewBuffs.Add(sBuff);
        }

        // 清除当前实体身上的已经消除的BUFF效果
        for (int index = 0; index < mLstBuffInfo.Count; index++)
        {
            // Any old buff with no id and end-time match in the new list has its attack action
            // removed. A refreshed buff therefore loses its old effect, while its new one was
            // already started above.
            BuffInfo binfo = mLstBuffInfo[index];
            bool newcome = true;
            for (int i = 0; i < lstNewBuffs.Count; i++)
            {
                if (binfo.id == lstNewBuffs[i].id && binfo.endTime == lstNewBuffs[i].endTime)
                {
                    newcome = false;
                    break;
                }
            }

            if (newcome)
            {
                BelraVexRoot.UEAttackActionMan.RemoveAttackAction(binfo.playedAttID);
            }
        }

        // The buff panel refreshes only when this player is the host's selection.
        DlgElsePlayerBuff elsePlayerBuffDlg = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
        if (elsePlayerBuffDlg != null && UEGlobal.GetHostPlayer().GetSelTarget() == this.CID)
        {
            // 其他玩家的BUFF情况刷新到玩家信息
            elsePlayerBuffDlg.SetBuffInfo(lstNewBuffs);
        }

        mLstBuffInfo = lstNewBuffs;
        UpdateShowControlBuff(mLstBuffInfo);   //刷新非控制类Buff;

    }

    //-------------------------------------------------------------------------
    // 头顶文本相关
    //-------------------------------------------------------------------------

    protected override void TickPateText()
    {
        base.TickPateText();

        // The FSM state id is shown above the head only when the debug showState option is on.
        if (HeadDlgMan != null && UEGlobal.GetConfig().DebugSet.showState)
        {
            HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.State, FSM.curState.idState.ToString());
        }
    }

    //-------------------------------------------------------------------------
    public override Color32 GetNameColor()
    {
        // Colors follow a priority chain. With no host, the base color is used. Otherwise the
        // checks run in turn: 3v3 arena sides, battle-dungeon CampMask overrides, chaos war, a
        // league match both players are in, camp-battle maps, positive PK level and invader
        // status. The fallback is comrade.
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null)
        {
            return base.GetNameColor();
        }

        UEDungeon pvDungeon = UEGlobal.GetDungeon();
        // The XOR of the two masked values is nonzero exactly when one player has bit 1024 and the
        // other does not.
        if (pvDungeon != null && pvDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3 )
        {
            // 3v3小结晶玩法
            if (((hostPlayer.States & 1024ul) ^
                (States & 1024ul)) > 0)
            {
                // 不同阵营
                return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.ENEMY);
            }
            else
            {
                // 相同阵营
                return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.COMRADE);
            }
        }
        else if (pvDungeon != null && pvDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE)
        {
            // 战场玩法
            if((CampMask & 32u)>0)
            {
                // 强制蓝方
                return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.BLUE_TEAM);
            }
            else if ((CampMask & 16u) != 1u)
            {
                // 强制红方
                return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.RED_TEAM);
            }
        }

        if (pvDungeon != null && pvDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR)
        {
            // 匹斗场玩法，谁看谁都是敌人
            return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.RED_TEAM);
        }
        else if ((hostPlayer.States & 8388608ul) > 0 &&
                 (States & 8388608ul) > 0)
        {
            // 联赛中
            if (GetLeagueID() == hostPlayer.GetLeagueID())
            {
                // In a league match, the same league id gives blue. Otherwise the extra state bit
                // selects red, and white is the default.
                return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.BLUE_TEAM);
            }
            else if (DoHaveState(1152921504606846976ul))
            {
                return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.RED_TEAM);
            }

            return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.WHITE);
        }
        else if (UEGlobal.GetCampBattleMan() != null &&
                 UEGlobal.GetCampBattleMan().IsInCampBattleMap())
        {
            // 阵营战场景中
            return UECampBattleMan.GetCampColor(UECampBattleMan.GetElsePlayerCamp(this));
        }
        else if (PKLevel > 0)
        {
            return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.ENEMY);
        }
        else if (isInvader())
        {
            return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.INVADER);
        }

        return UEUtility.GetObjectNameColor(UEUtility.OBJECT_NAME_COLOR.COMRADE);
    }

    /// <summary>
    ///  玩家名称显示颜色
    /// </summary>
    protected override void UpdatePateName()
    {
        base.UpdatePateName();

        // The color is pushed only while the head dialog is active in the hierarchy.
        if (HeadDlgMan != null && HeadDlgMan.gameObject.activeInHierarchy)
        {
            HeadDlgMan.SetColor(UEHeadDlgMan.HeadDlgType.Name, GetNameColor());
        }
    }

    // 启动地图上固定点之间的路径移动
    public override bool SetPathMove(uint tid, int idx)
    {
        // After a successful base call, the queued index is set to -1, which stops Tick from
        // starting the same segment again.
        if (!base.SetPathMove(tid, idx))
        {
            return false;
        }

        mNextPathMoveIdx = 0;
        mNextPathMoveIdx = -1;

        return true;
    }

    public void SetPathMoveNextSeg(uint tid, int idx)
    {
        // Invalid input ends the path move. That covers no world, no config, an index outside
        // 0..4, or a check point whose path is not Bezier scene data. A valid segment is queued
        // and started at once only if the entity is loaded; otherwise Tick starts it later.
        UEWorld pWorld = UEGlobal.GetCurWorld();
        PATH_MOVE_CONFIG pConf = UEDataUtil.GetPathMoveConfig(tid);
        if (pWorld == null || pConf == null || idx < 0 || idx >= 5)
        {
            OnEndPathMove();
            return;
        }

        UEScnDataBezier data = pWorld.GetScnData(ScnDataType.SDT_BEZIER, pConf.check_points[idx].path_id) as UEScnDataBezier;
        if (data == null)
        {
            OnEndPathMove();
            return;
        }

        mNextPathMoveTID = tid;
        mNextPathMoveIdx = idx;
        PathMoveStartSeg = true;

        if (PlayerEntity != null && PlayerEntity.IsLoaded())
        {
            SetPathMove(mNextPathMoveTID, mNextPathMoveIdx);
        }
    }

    public override void OnEndPathMove()
    {
        base.OnEndPathMove();

        // Emptying the queue keeps Tick from restarting a finished path.
        mNextPathMoveTID = 0;
        mNextPathMoveIdx = -1;
    }

    /// <summary>
    /// Queued path-move template and segment. Tick only acts when the TID is above 0 and the index
    /// is not -1.
    /// </summary>
    protected uint mNextPathMoveTID = 0;
    protected int mNextPathMoveIdx;

    /// <summary>
    /// Set when Tick starts the model load, so LoadPlayerModel runs once per instance.
    /// </summary>
    protected bool mIsLoadingModel = false;
    protected bool mIsLoadingSkin = false;
    protected bool mIsLoadingWeapon = false;

    public override void Release()
    {
        // The team flag references are dropped before the base release.
        mTeamLeaderFlag = null;
        mTeamMemberFlag = null;

        base.Release();

    }

    public void PlayLeaveWorldEffect()
    {
        // Departure effect at the current position, the counterpart of the arrival effect in Init.
        EffectParam ep = new EffectParam();
        ep.Name = "Effect&Program&Prefabs&CHUANSONG00&CHUANSONG_LiKai00";
        ep.Position = GetPos();
        ep.CanRelease = true;
        UEGlobal.AddSceneEffect(ep);
    }

    public void Destroy()
    {
        // Same steps as Release, but it calls the base release directly instead of going through
        // this class's Release.
        mTeamLeaderFlag = null;
        mTeamMemberFlag = null;

        base.Release();
    }

    public void OnGSCmdStopSkill(UEGSS2CStopSkill cmd)
    {
        // The skill visual stops first. The cast bar and target progress are then hidden only when
        // the host has this player selected.
        FSM.skillVisual.StopSkill(true);


        // 停止放技能的时候隐藏读条界面
        if (UEGlobal.GetHostPlayer().GetSelTarget() == this.CID)
        {
            if (HeadDlgMan != null)
            {
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Skill, false);

                DlgTarget targetDlg = UEGlobal.GetCurTargetUI();
                if (targetDlg != null)
                {
                    targetDlg.HideSkillProgress();
                }
            }
        }
    }

    //--------------------------------------------------------------------
    // 组队相关
    //--------------------------------------------------------------------

    public override void ClearTeam()
    {
        base.ClearTeam();

        // On top of the base clearing, the team role goes back to none.
        TeamState = ELSEPLAYER_TEAMSTATE.INTEAM_STATE_NONE;
    }

    //--------------------------------------------------------------------
    // 角色变身隐藏资源刷新时
    //--------------------------------------------------------------------
    protected override void OnHideCounterFull()
    {
        base.OnHideCounterFull();

        // Runs only when the FUNC_SIMPLIFY_SKEME_2 switch is on and the skin resource is ready. In
        // order, it re-applies the wing, servant and mount by setting each to 0 and back to its
        // saved id, re-stages the equipment, then reloads the skin.
        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_SIMPLIFY_SKEME_2))
        {
            return;
        }

        if (PlayerEntity == null || !IsResReady(UEMODEL_TYPE.SKIN))
        {
            return;
        }

        // 先挂载自己的翅膀，把翅膀刷回去
        if (WingEntity != null)
        {
            uint beforeID = WingID;
            SetWing(0, null);
            SetWing(beforeID, ChangedShapeConf);
        }

        // 再挂载Servant，需要在角色资源Reload前把Following和Servant刷回去
        if (Servant != null)
        {
            uint test = Servant.GetShapeID();
            SetServant(0);
            SetServant(test);
        }

        // 挂载坐骑
        if (MountEntity != null)
        {
            // The taker mount is detached as well before the saved mount id is restored.
            uint beforeID = MountID;
            // 卸载坐骑
            MountPet(0);

            // 卸载驮上的坐骑
            MountPetForTaker(false);

            // 刷回坐骑
            MountPet(beforeID);
        }

        if (IsResReady(UEMODEL_TYPE.ATTACH))
        {
            // 装武器
            // 卸载武器
            AttachWeapon(0);

            // Current equips move into the pending array with every mask bit dirty and Equips
            // zeroed, so the same ids are applied again as new equipment.
            mNewEquipMask = uint.MaxValue;
            for (int i = 0; i < Equips.Length; ++i)
            {
                mNewEquips[i] = Equips[i];
                Equips[i] = 0;
            }
        }

        if (IsResReady(UEMODEL_TYPE.SKIN))
        {
            // The skin id is saved and cleared, the model skin is unset, and then the saved id is
            // set again.
            uint beforeSkinID = SkinID;
            SkinID = 0;

            SetModelSkin(0);
            SetNewSkin(beforeSkinID);
        }
    }
}
