/*
 * Client-side model of the locally controlled player: it is built once, filled from the server's
 * self-info message, advanced every frame, and driven by input messages, server commands and
 * property updates. Init runs a one-time setup followed by a reset that runs on every entry. Tick
 * advances movement, the state machine (FSM), target checks, gathering, fighting timers and HUD
 * state in a fixed order. Target choice flows from taps, tab presses and automatic strategies into
 * UCSelectTarget and SetSelTarget, filtered by AttackableJudge and IsEnemyElsePlayer. Several
 * UECounter fields serve as timers that Tick advances to clear short-lived state such as the
 * transport flag or the remembered attacker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Rpcdata;
using UEngine;

/// <summary>
/// Adds host-only behaviour to UEPlayer: input handling, server-driven state changes, target
/// selection and HUD feedback. A constructor argument supplies the player manager, and the
/// constructor builds every helper object before any Init call.
/// </summary>
public class UEHostPlayer : UEPlayer
{
    #region 类定义

    /// <summary>
    /// Actions that CanDo checks. Each value has its own list of blocking states, and USEITEM has
    /// none, so CanDo always allows it.
    /// </summary>
    public enum CANDO_WORK
    {
        MOVETO,//移动
        CASTSKILL,//释放技能
        USEITEM,//使用物品
        AUTOMOVE,//寻路
        MOUNT,//坐骑相关
        GATHER,//采集
        HUG,//公主抱抱骑骑相关
        DUEL,//决斗
    }

    /// <summary>
    /// Why IsEnemyElsePlayer refused a player. NONE is also what a caller gets for a null player
    /// and for a refusal in a camp battle map, so NONE alone does not mean the player is hostile.
    /// AttackableJudge shows a hint for some of these values and shows nothing for
    /// PK_LEVEL_INVADER, PK_LEVEL_RED or NONE.
    /// </summary>
    public enum REASON
    {
        NONE,
        HOST_IN_SANCTUARY,
        ELSE_IN_SANCTUARY,
        HOST_LOW_LEVEL,
        ELSE_LOW_LEVEL,
        ELSE_TEAM_MATE,
        NOT_ENEMY_CAMP,
        PK_LEVEL_WHITE,
        PK_LEVEL_INVADER,
        PK_LEVEL_RED,
        CHAOSMAZE_PVE_LAYER,
    }

    /// <summary>
    /// One frame of input. OnMsgHstPushMove writes JoystickDir, and Tick clears JoystickDir,
    /// VertSpeed and TrigJump after MoveCtrl has consumed them, so a value lasts only until the end
    /// of the next Tick.
    /// </summary>
    public class UEMoveInfo
    {
        public UEPlayerDef.MOVE_MODE MoveMode;
        public bool                  PosLock;

        public float                 VertSpeed;//垂直方向速度
        public Vector2               JoystickDir;
        public bool                  TrigJump;
        public int                   JumpCnt;
    }

    #endregion


    /// <summary>
    /// Builds every helper and counter before any Init, so Tick and the message handlers can use
    /// them without null checks. Everything that depends on server data is left to Init.
    /// </summary>
    public UEHostPlayer(UEPlayerMan manager) : base(manager)
    {
        mNpcService = new UEService();

        MoveInfo = new UEMoveInfo();
        MoveCtrl = new UEHostMove(this);
        FSM = new UEHostFSM(this);
        ExtProp = new UEHostDef.HostProp();
        skillHandeler = new UEHostSkillHandler(this);

        ClassID = UEObject.OBJECT_CLASS.OCID_HOSTPLAYER;
        // The host goes from world to world, and his object with him across the scenes.
        UnityEngine.Object.DontDestroyOnLoad(ObjTransform.gameObject);

        MoveCD = new HostMoveCD();

        mTargetArrow = null;
        mTargetSelectEffect = null;
        mNavMark = null;
        mIsShowNavMark = false;

        InQTEState = false;
        QTEMan = new UEHostQTEMan();

        mLstTabSelTarget = new List<long>();

        noticeArrowMan = new UEHostNoticeArrowMan();
        DistToHost = 0;
        DistToHostH = 0;

        isPlayedEnterWorldEffect = false;
        
        // -1 marks the revive limits as unknown; ShowRevive passes them to the dialog only once
        // both are zero or more.
        Revive_Times = -1;
        Revive_Delay = -1;

        // The transport flag and its 5000 ms counter work as a pair: SetTransporting restarts the
        // counter, and Tick clears the flag once the counter reports the period elapsed, so
        // push-move input is ignored for at most that long.
        IsTransporting = false;
        transportingCnt = new UECounter();
        transportingCnt.period = 5000;
        transportingCnt.Reset(false);

        // Set to a 5000 ms period here; nothing else in this class advances FatigueCnt.
        FatigueCnt = new UECounter();
        FatigueCnt.period = 5000;
        FatigueCnt.Reset(false);

        // Starts the host outside any sanctuary, so IsEnemyElsePlayer does not refuse targets for
        // that reason until the flag is set again.
        ResetSanctuary();

        mFirstInited = false;

        // Starts paused with a 10000 ms period. EnterPrepareFighting unpauses it, and
        // UpdateHostFighting leaves the prepared-for-combat state on a tick where it reports the
        // period elapsed while Fighting is false.
        CntPrepareFighting = new UECounter();
        CntPrepareFighting.period = 10000;
        CntPrepareFighting.Reset(false);
        CntPrepareFighting.pause = true;

        // CntOutOfFighting is not allocated in this constructor, only given a 1000 ms period and
        // paused; Enter and LeavePrepareFighting keep it paused.
        CntOutOfFighting.period = 1000;
        CntOutOfFighting.Reset(false);
        CntOutOfFighting.pause = true;

        // Throttles gather hints. HintGatherCheckRet repeats the same hint only after this 10000
        // ms counter is full, and shows a different hint at once.
        mCntGatherHint = new UECounter();
        mCntGatherHint.period = 10000;
        mCntGatherHint.Reset(false);

        // Throttles team dungeon errors in the same way: HandleTeamDungeonError repeats one error
        // only after 10000 ms.
        mCntTeamDungeonNotify = new UECounter();
        mCntTeamDungeonNotify.period = 10000;
        mCntTeamDungeonNotify.Reset(false);

        // Bounds how long a remembered out-of-sight target is kept: after 5000 ms without that
        // player appearing, Tick drops the record.
        invisibleTargetRecordCnt = new UECounter();
        invisibleTargetRecordCnt.period = 5000;
        invisibleTargetRecordCnt.Reset(false);

        // Bounds how long the last attacker is remembered for the counter-attack tab strategy:
        // Tick clears it 5000 ms after SetLatestAttacker last restarted this counter.
        latestAttackerCnt = new UECounter();
        latestAttackerCnt.period = 5000;
        latestAttackerCnt.Reset(false);
    }

    #region 成员变量

    /// <summary>
    /// Set by OnAllDataReady. Until it is true, every InitReset asks the server again for the full
    /// data set.
    /// </summary>
    protected bool mAllDataReady = false;
    /// <summary>
    /// Recently tab-cycled target ids, oldest first, holding at most four entries.
    /// OnMsgHstAutoSelect keeps and prunes it, and GetTabSelNPC, GetTabSelPlayer and
    /// GetTabSelLeagueWarPlayer skip its ids so repeated presses move on to new targets.
    /// </summary>
    protected List<long> mLstTabSelTarget = null;
    /// <summary>
    /// While true, OnMsgHstPushMove drops joystick input; Tick clears it through
    /// SetTransporting(false) once transportingCnt fills.
    /// </summary>
    private bool IsTransporting;
    private UEService mNpcService;
    /// <summary>
    /// Target id recorded by SetUCSelTarget. UCSelectTarget stores it before calling SetSelTarget,
    /// and SetSelTarget then writes 0 to it, so outside code reads it through GetUCSelTarget.
    /// </summary>
    private long mUCSelTargetID;
    /// <summary>
    /// Wanted visibility and position of the navigation mark. They are kept apart from mNavMark so
    /// that OnNavMarkLoaded can apply a request made before the mark object exists.
    /// </summary>
    private bool mIsShowNavMark;
    private Vector3 mPosNavMark;
    private CHARACTER_CLASS_CONFIG mCharacterClassConf;
    private BelraVex.UEEffect mMeetWallEffect;
    private bool isPlayedEnterWorldEffect;
    private UISprite mRobotSp;
    protected bool mPrepareFighting;
    private UECounter mCntGatherHint;
    /// <summary>
    /// Last gather check value shown as a hint; together with mCntGatherHint it stops the same hint
    /// from being repeated within 10000 ms.
    /// </summary>
    private uint mCurGatherHint;
    private UECounter mCntTeamDungeonNotify;
    /// <summary>
    /// Last team dungeon error shown; together with mCntTeamDungeonNotify it stops the same error
    /// from being repeated within 10000 ms.
    /// </summary>
    private NET_ERROR mCurNotifyError;
    /// <summary>
    /// PK flag bits read by IsEnemyElsePlayer through GetCurPKMask; the team, white and red
    /// PVP_MASK bits each lift one of its refusals.
    /// </summary>
    private sbyte mPkMask;
    public int skillToCast;
    private bool isHostInputing;
    /// <summary>
    /// Player id to select once that player becomes known locally. Tick selects it through
    /// UCSelectTarget when GetElsePlayer finds the id, or clears it when invisibleTargetRecordCnt
    /// fills first.
    /// </summary>
    public long invisibleTargetRecord;
    private UECounter invisibleTargetRecordCnt;
    /// <summary>
    /// Id of whoever last damaged the host (the owner, for a sub-object attacker).
    /// OnMsgHstAutoSelect uses it under the COUNTER_ATTACK strategy, and Tick forgets it after 5000
    /// ms.
    /// </summary>
    private long latestAttacker;
    private UECounter latestAttackerCnt;
    public int last_return_time;
    public bool is_return_role;
    /// <summary>
    /// Scratch lists that GetTabSelLeagueWarPlayer clears and refills on each call. Their contents
    /// only hold until the next call.
    /// </summary>
    private List<UEElsePlayer> leagueWarPlayers = new List<UEElsePlayer>();
    private List<UEElsePlayer> otherPlayers = new List<UEElsePlayer>();

    #endregion

    #region 成员属性

    public UEMoveInfo MoveInfo { get; set; }
    public UEHostMove MoveCtrl { get; set; }
    public UEHostFSM  FSM      { get; set; }
    public UEHostDef.HostProp ExtProp { get; set; }
    public UEHostDef.HostBaseProp HostBaseProp { get; set; }
    public UEHostDef.SpecialBaseProp[] SpecialBaseProps {get;set;}
    public UEHostSkillHandler skillHandeler { get; set; }
    public uint EnemyCampMask { get; set; }
    public HostMoveCD MoveCD { get; set; }//玩家移动碰撞属性
    public UEHostQTEMan QTEMan { get; private set; }//QTE管理器，目前用于保护者QTE(斗破)
    public UEHostNoticeArrowMan noticeArrowMan { get; private set; }

    /// <summary>
    /// Index of the next path-move sample not yet reported to the server. StartPathMove and
    /// CorrectPathMove set it, and CheckPathMove advances it while sending the checkpoint commands.
    /// </summary>
    public int PathMoveSampleIndex { get; set; }
    public bool InQTEState { get; set; }
    public UECounter transportingCnt  { get; private set; }
    public long BreakBossID { get; set; }
    public long IdKiller { get; set; }
    public int Fatigue { get; set; }
    public int FatigueClearTimes { get; set; }
    public UECounter FatigueCnt { get; private set; }
    public int Revive_Times { get; set; }
    public int Revive_Delay { get; set; }
    public bool AutoMountTraceTask { get; set; }
    /// <summary>
    /// Marks the combat-ready state that EnterPrepareFighting and LeavePrepareFighting switch. It
    /// blocks mounting and hugging in CanDo and, like Fighting, makes ShouldPlayFightingAction
    /// return true.
    /// </summary>
    public bool PrepareFighting { get; set; }
    public UECounter CntPrepareFighting { get; set; }
    public int MaxActiveEffectLvl { get; protected set; }
    public int MaxEffectLvl { get; protected set; }
    public int PlayerLevelBeginDungeon { get; set; }
    public float ServerExpRatio { get; set; }
    public int ServerStage { get; set; }
    public long StoreExp { get; set; }
    /// <summary>
    /// Becomes true only when InitFirst reaches its end, so a failed first setup is tried again on
    /// the next Init.
    /// </summary>
    public bool mFirstInited { get; private set; }
    public UETargetArrow mTargetArrow { get; private set; }
    public UETargetSelectEffect mTargetSelectEffect { get; private set; }
    /// <summary>
    /// Stays null until OnNavMarkLoaded creates it; SetNavMarkShow then updates it directly.
    /// </summary>
    public GameObject mNavMark { get; private set; }
    public UECampBattleMan.CAMP_ENUM CampFaction { get; set; }

    #endregion

    /// <summary>
    /// Applies the server's self-info in a fixed order: plain fields first, then the one-time
    /// setup, then the per-entry reset, then a fight-power cooldown. Returns false when either
    /// setup step fails, with the plain fields already assigned.
    /// </summary>
    public bool Init( UEGSS2CSelfInfo info )
    {    
        CID = info.cid;
        Level = info.level;

        PKLevel = info.pkLevel;

        Profession = info.prof;
        Branch = info.branch;
        Flowers = info.flowers;
        HelpSacrificeTime = info.help_sacrifice_time;

        States = info.infoState.state;
        TouchRadius = 0.3f;

        ExtProp.exp = info.exp;
        SpouseId = info.spouseId;
        MarriageState = (UEPlayerDef.MARRIAGE_STATE)info.marry_status;

        ServerExpRatio = info.exp_enhance_ratio;  //采集服务器端的经验加成系数
        ServerStage    = info.server_state;       //采集当前服务器处于的阶段

        MilitaryTitleBigLevel = info.title_big_level;
        MilitaryTitleSmallLevel = info.title_small_level;

        // The short-circuit runs InitFirst only while mFirstInited is false. Later calls, such as
        // after a map change, skip straight to InitReset.
        if (!mFirstInited && !InitFirst(info))
        {
            BelraVex.UELogMan.LogError("host init first error!", BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }

        // Runs on every Init, the first one included, after InitFirst has loaded resources.
        if (!InitReset(info))
        {
            return false;
        }

        UEFightPowerMan fightPowerMan = UEGlobal.GetFightPowerMan();
        if (null != fightPowerMan)
        {
            fightPowerMan.SetCoolDownFightPower();
        }

        return true;
    }

    /// <summary>
    /// One-time setup: loads the skin, shortcuts, class config and model, then sends the first
    /// batch of server queries. Returns false without setting mFirstInited if the class config or
    /// the resources cannot be loaded.
    /// </summary>
    private bool InitFirst(UEGSS2CSelfInfo info)
    {
        SetNewSkin(info.skinId);

        UEShortcutMan.Get().Init();
        // The class config comes from Profession, which Init assigned just before, so Init must
        // set Profession before it calls this method.
        mCharacterClassConf = UEDataUtil.GetCharacterClassConfig(Profession);
        if (mCharacterClassConf == null)
        {
            return false;
        }

        // The QTE manager takes its setup from this class config; OnCmdQteNotify later reads the
        // entry skill id from the same config.
        QTEMan.Init(mCharacterClassConf);

        if (!LoadResources())
        {
            return false;
        }

        // The wall-hit effect is created only once and stays hidden until PlayMeetWallEffect shows
        // it; the null check keeps a second InitFirst from loading a duplicate.
        if (mMeetWallEffect == null)
        {
            mMeetWallEffect = new BelraVex.UEEffect();
            mMeetWallEffect.PathName = "Effect&Program&Prefabs&PengQiang";
            mMeetWallEffect.LoadType = BelraVex.UEENTITY_LOAD_TYPE.NO_WAITING;
            mMeetWallEffect.Visible = false;
            mMeetWallEffect.Load();
        }

        //检查邮件(邮箱按钮红点提醒)
        UEC2SDlv.QueryNewNotify();

        //从各个系统获取数据
        UEC2SDlv.GetMailAndFriendData();

        //加载服务器配置
        UEC2SDlv.LoadGameConfig();

        //获取反外挂黑名单数据
        UEC2SDlv.GetBlackList();

        //获取敌对列表
        UEC2SDlv.GetEnemyInfo(CID);

        //充值奖励查询
        UEC2SDlv.GetChargeAwardInfo();

        //获取地图城主帮派信息
        UEC2SDlv.GetAllMapOwnerLeagueID();

        //查询魅力值(鲜花数)排行榜
        UEChatMan.RequestRankFlowerTopData();

        //请求当前服务器中的boss帮派活动状态
        UEC2SDlv.GetLeagueActivity(UELeagueActivityMan.LeagueActivityType.Boss);

        //获取邮件数据
        if (UEGlobal.GetMailMan() != null && !UEGlobal.IsServerCentral() && !UEPlayerUtil.IsHostInChaosMazeMap())
        {
            // Mail is requested only when not on the central server and not in a ChaosMaze map.
            UEGlobal.GetMailMan().RequestMailList();
        }

        //拉活动配置数据
        UEC2SDlv.GetLeagueActivityConfig(1);
        // Asks for both activity configs, with arguments 1 and 2, one after the other.
        UEC2SDlv.GetLeagueActivityConfig(2);

        //获取祭祀值
        UEC2SCmd.GetSacrificeData();

        // Requested unconditionally, alongside the other startup queries.
        UEC2SCmd.GetLeagueSkillItemInfo();

        //获取卡牌绑定信息
        UEC2SDlv.GetRoleBindInfo(CID);

        // The referral info, which the referral window reads as it opens.
        UEC2SDlv.GetSpreadInfo();

        //获取红包相关信息
        if (!UEGlobal.IsServerCentral() && !UEPlayerUtil.IsHostInChaosMazeMap())
        {
            // Skipped on the central server and in ChaosMaze maps, under the same condition as the
            // mail request above.
            UEC2SDlv.QueryRedPacketBriefInfo(CID, 32);
        }

        // 设置首次初始化标志
        mFirstInited = true;

        // 处理loading关闭等待
        DlgLoading loadingDlg = UEGlobal.GetUIMan().GetDialog<DlgLoading>();
        // Closes the loading dialog one second after setup finishes, but only if it is still
        // shown.
        if (null != loadingDlg && loadingDlg.IsShow())
        {
            loadingDlg.DelayClose(1.0f);
        }

        return true;
    }

    /// <summary>
    /// Runs on every entry to a world: it sets team and camp, places the host on the ground, picks
    /// the starting FSM state and restores shape, servant, follower, wing and league from the state
    /// bits. As written it always returns true.
    /// </summary>
    private bool InitReset(UEGSS2CSelfInfo info)
    {
        // Asks for all data until OnAllDataReady has reported it back, so repeated Init calls keep
        // asking only while it is missing.
        if (!mAllDataReady)
        {
            UEC2SCmd.CmdGetAllData(true, true, true);
        }

        if (UEGlobal.GetTeamMan() != null)
        {
            Team = UEGlobal.GetTeamMan().GetTeamByPlayId(CID);
        }

        UpdateHeadTeamFlag();

        // Assigning CampMask goes through SetCampMask in this class, which also rebuilds
        // EnemyCampMask from the faction config.
        CampMask = info.faction;
        // BattleCamp is reset first and then set from the state bits. When both PVP bits are
        // present the attacker check wins, giving INVADER.
        BattleCamp = UENetDef.BATTLE_CAMP.NONE;
        if (DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_PVP_ATTACKER))
        {
            BattleCamp = UENetDef.BATTLE_CAMP.INVADER;
        }
        else if (DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_PVP_DEFENDER))
        {
            BattleCamp = UENetDef.BATTLE_CAMP.DEFENDER;
        }

        // Starts the downward ground trace above the server position, by the box half-height plus
        // two step heights. For example, with y 10, extents.y 0.9 and StepHeight 0.5, the trace
        // starts at 11.9; if it reports pt.y 10.9, pos.y becomes 10.0.
        Vector3 pos = info.pos;
        pos.y += PlayerAABB.Extents.y + MoveCD.StepHeight * 2;

        Vector3 pt = pos;
        Vector3 ptbase = Vector3.up;

        // On a hit the ground normal from the trace is kept; on a miss it falls back to straight
        // up, so the host is never left with a stale slope.
        if (UECollision.VertAABBTrace(pos, PlayerAABB.Extents, ref pt, ref ptbase))
        {
            pos.y = pt.y - PlayerAABB.Extents.y;
            ResetGroundNormal(ptbase);
        }
        else
        {
            ResetGroundNormal(Vector3.up);
        }

        Vector3 vdir = BelraVex.UEMathUtil.DecompressDirH(info.dir);
        SetPos(pos);
        SetDir(vdir);
        // The move controller gets the raw server position while SetPos got the adjusted one;
        // MoveCD is then rebuilt from PlayerAABB so the collision state matches the new spot.
        MoveCtrl.OnHostTransport(info.pos, vdir);
        MoveCD.Center = PlayerAABB.Center;
        MoveCD.Extents = PlayerAABB.Extents;
        MoveCD.ClipVel = Vector3.zero;
        MoveCD.ActualVel = Vector3.zero;
        // Clears the collision state and runs one HostGroundMove with zero speed over 0.2 s, which
        // settles the host on the ground before the first Tick.
        MoveCD.ResetCDInfo();
        MoveCD.Speed = 0f;
        MoveCD.TimeSec = 0.2f;

        UECollision.HostGroundMove(MoveCD);

        // A host that is already dead enters the dead state with corpse set to true (Killed uses
        // false) and turns the screen death effect on with 0 as its second argument.
        if (IsDead())
        {
            FSM.GetEventParam().corpse = true;
            FSM.ChangeCurState(STATE_ID.STATE_DEAD, EVENT_ID.EVENT_DEAD);

            UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
            if (null != imageEffect)
            {
                imageEffect.SetDeadEffect(true, 0.0f);
            }
        }
        else if (FSM.curState == null)
        {
            FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        }
        else
        {
            UEHostStateStand stand = FSM.GetCurStateAs_Stand();
            if (null != stand)
            {
                PlayStandAction(false, false);
            }
        }

        // Posts MSG_EXIT_WORLD with the same arguments that OnJumpToInst posts on a map change.
        UEGlobal.GetGameRun().PostMessage((int)GAME_MSG.MSG_EXIT_WORLD, 0, 1, 0, 0, 0);
        DlgElementPowerShow dlgEPS = UEGlobal.GetUIMan().GetDialog<DlgElementPowerShow>();
        if (dlgEPS != null)
        {
            dlgEPS.InitResData(Profession, Branch);
        }

        noticeArrowMan.Init(this);
        InQTEState = false;

        #region 更新ShapeMask
        // Each optional feature comes from a state bit: when the bit is set the id in infoState is
        // applied, otherwise 0 is passed so anything left from the previous world is cleared.
        if (this.DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_CHANGED))
        {
            this.ChangeShape(info.infoState.idChanged);
        }
        else
        {
            this.ChangeShape(0);
        }

        if (this.DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_SERVANT))
        {
            this.SetServant(info.infoState.servantId);
        }
        else
        {
            this.SetServant(0);
        }

        if (this.DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_FOLLOWING))
        {
            this.SetFollowing(info.infoState.followingId);
        }
        else
        {
            this.SetFollowing(0);
        }

        #region 翅膀
        // SetWing gets ChangedShapeConf after ChangeShape has run above, so the wing matches the
        // current shape.
        if (this.DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_WING))
        {
            this.SetWing((uint)info.infoState.wingId, this.ChangedShapeConf);
        }
        else
        {
            this.SetWing(0, this.ChangedShapeConf);
        }
        #endregion

        // Unlike the features above, HorcruxId is only assigned when its state bit is set; without
        // the bit the old value stays.
        if (DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_HORCRUX))
        {
            HorcruxId  = info.infoState.horcruxId;
        }

        // The league is cleared only when idLeague is 0. A nonzero id that the host user's league
        // manager cannot resolve leaves the current league untouched.
        LeagueCaste = (LEAGUE_CASTES)info.infoState.caste;
        if (info.infoState.idLeague != 0 && UEGlobal.GetHostUser() != null)
        {
            UELeague ownLeague = UEGlobal.GetHostUser().LeagueMan.GetLeague(info.infoState.idLeague);
            if (ownLeague != null)
            {
                SetLeague(ownLeague);
			    if (UEGlobal.GetLeagueMan() != null)
			    {
                    UEGlobal.GetLeagueMan().RequestHostPlayerLeague();
			    }
            }
        }
		else
        {
            SetLeague(null);
        }

        #endregion


        return true;
    }

    /// <summary>
    /// Opens or re-shows the revive dialog with the killer's name, but not in the arena, PvP, chaos
    /// war, blood arena, tower or apocalypse maze dungeons listed here. An already visible dialog
    /// is left as it is.
    /// </summary>
    public void ShowRevive()
    {
        //副本内不显示复活 (目前只会有竞技场3v3,修真界,野区BOSS地图有特殊处理)
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null &&
           (UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3 || 
            UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PVP || 
            UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR || 
            UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.BLOODARENA||
			UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.TOWER ||
			UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE))
        {
            return;
        }
        if (IsDead())
        {
            string killerName = string.Empty;
            // IdKiller is tried as an NPC first; any other id is resolved to a name through
            // GetPlayerName.
            if (null != UEGlobal.GetNPCMan().GetNPC(IdKiller))
            {
                killerName = UEGlobal.GetNPCMan().GetNPC(IdKiller).Name;
            }
            else
            {
                killerName = UEGlobal.GetPlayerName(IdKiller);
            }

            DlgRevive dlg = UEGlobal.GetUIMan().GetDialog<DlgRevive>();
            if (null == dlg)
            {
                dlg = UEGlobal.GetUIMan().OpenDialog<DlgRevive>(false);
                if (null != dlg)
                {
                    dlg.SetName(killerName);
                    // Revive limits reach the dialog only when both have been set to zero or more;
                    // the constructor starts them at -1.
                    if (Revive_Times >= 0 && Revive_Delay >= 0)
                    {
                        dlg.SetTimes(Revive_Times, Revive_Delay);
                    }
                }
            }
            else if (!dlg.IsShow())
            {
                dlg.Show();
                dlg.SetName(killerName);
                if (Revive_Times >= 0 && Revive_Delay >= 0)
                {
                    dlg.SetTimes(Revive_Times, Revive_Delay);
                }
            }

        }
    }

    /// <summary>
    /// Destroys the wall effect, the target arrow and the selection effect, releases their asset
    /// callbacks, the notice arrows and the screen effects, then defers to the base class. The wall
    /// effect is destroyed only while a scene exists.
    /// </summary>
    public override void Release()
    {
        if (BelraVex.BelraVexRoot.Scene != null)
        {
            if (mMeetWallEffect != null)
            {
                mMeetWallEffect.Destroy();
                mMeetWallEffect = null;
            }
        }

        if (null != mTargetArrow)
        {
            UEMonoTools.Destroy(mTargetArrow.gameObject);
        }
        if (null != mTargetSelectEffect)
        {
            UEMonoTools.Destroy(mTargetSelectEffect.gameObject);
        }
        if (null != BelraVex.BelraVexRoot.ResMgr)
        {
            // New delegates over the same instance methods compare equal to the ones registered in
            // OnPlayerModelLoaded, so these calls remove those callbacks.
            BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback("Effect&Program&Prefabs&ZhiXiangBiao", new Action<string, object>(OnTargetArrowLoaded));
            BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback("Effect&Program&Prefabs&ZhiXiangBiao_enter", new Action<string, object>(OnTargetSelectEffectLoaded));
            BelraVex.BelraVexRoot.ResMgr.ReleaseAsset("Effect&Program&Prefabs&ZhiXiangBiao");
        }

        if (noticeArrowMan != null)
        {
            noticeArrowMan.Release();
        }

        //退出世界释放在屏特效
        UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
        if (null != imageEffect)
        {
            imageEffect.ResetAllEffect();
        }

        base.Release();
    }

    /// <summary>
    /// Called when the full data set has arrived. Setting mAllDataReady stops InitReset from asking
    /// again, and the chat cooldown and skill guide are started or adjusted here.
    /// </summary>
    public void OnAllDataReady()
    {
        mAllDataReady = true;
        if (UEGlobal.GetChatMan() != null)
        {
            UEGlobal.GetChatMan().BeginChatCD(true);
        }

        UESkillRuneMan skillRuneMan = UEGlobal.GetSkillRuneMan();
        // When UnlockSkills returns true, the skill guide hint is turned off.
        if (skillRuneMan != null && skillRuneMan.UnlockSkills())
        {
            UEGlobal.GetHelpHintMan().CanGuideSkill = false;
        }
    }

    /// <summary>
    /// Copies gender, rename time and name from the selected role, then loads the player model.
    /// Returns false only when the model load fails.
    /// </summary>
    private bool LoadResources()
    {
        NetRoleInfo info = UEGlobal.GetGameRun().SelRoleInfo;
        Gender = info.gender;
        RenameTime = info.rename_time;
        // A RenameTime of 0 leaves Name empty; any other value decodes the role's name as UNICODE.
        if(0==RenameTime)
        {//开启第一次改名
            Name = string.Empty;
        }
        else
        {
            Name = info.name.getString("UNICODE");
        }

        if (!LoadPlayerModel())
        {
            return false;
        }

        DlgMain dlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (null != dlg)
        {
            dlg.OnShow();
        }

        return true;
    }    

    /// <summary>
    /// Completes host setup once the base class has handled a model load. Only an ENTITY load with
    /// a live GameObject goes on: it requests the target marker assets, prepares QTE effects,
    /// refreshes equipment skins and names the GameObject.
    /// </summary>
    protected override void OnPlayerModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        base.OnPlayerModelLoaded(param);

        if (param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY || null == PlayerEntity || null == PlayerEntity.GameObject)
        {
            return;
        }

        UEPreCacheMan.PreLoadHostPlayerEffect();

        BelraVex.BelraVexRoot.ResMgr.GetAsset("Effect&Program&Prefabs&ZhiXiangBiao", new Action<string, object>(OnTargetArrowLoaded));
        BelraVex.BelraVexRoot.ResMgr.GetAsset("Effect&Program&Prefabs&ZhiXiangBiao_enter", new Action<string, object>(OnTargetSelectEffectLoaded));
        DlgHintCover.ResLoading();

        QTEMan.InitQTEEffectRes();

        BelraVex.UELogMan.LogMsg("On Host Player Model Loaded!", BelraVex.LoggerFile.LF_DEFAULT);
        UpdateEquipSkins(ServerEffectLvl);
        FSM.OnModelLoaded();

        // For example, CID 1001 gives an object name that starts with HostPlayer_1001_ followed by
        // Name.
        ObjTransform.gameObject.name = "HostPlayer_" + CID + "_" + Name;

        // The enter-world effect needs a loaded actor. If OnEnterWorld ran before the model was
        // ready, the effect is played from here instead.
        if (false == isPlayedEnterWorldEffect)
        {
            PlayEnterWorldEffect();
        }
    }

    protected override void OnMountModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        base.OnMountModelLoaded(param);
        // Loading a mount model clears the flag for mounting automatically while tracing a task.
        AutoMountTraceTask = false;        
    }

    public void SetUCSelTarget(long id)
    {
        mUCSelTargetID = id;
    }

    public long GetUCSelTarget()
    {
        return mUCSelTargetID;
    }

    public bool IsIdle()
    {
        return DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_IDLE);
    }

    public bool IsSilent()
    {
        return DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_SILENT);
    }

    //眩晕不变逻辑，只是加一个能不能移动的判断
    public bool IsRoot()
    {
        return DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_ROOT);
    }

    //允许移动但是不能近战的debuff
    public bool IsMeleeDisabled()
    {
        return DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_MELEE_DISABLED);
    }

    /// <summary>
    /// Rebuilds EnemyCampMask from every set bit of CampMask. For example, CampMask 5 sets bits 0
    /// and 2, so EnemyCampMask = enemy_factions[0] | enemy_factions[2]. With no faction config,
    /// EnemyCampMask stays 0 and IsEnemyNPC treats every NPC as not an enemy.
    /// </summary>
    protected override void SetCampMask(uint mask)
    {
        mCampMask = mask;
        EnemyCampMask = 0;
        ENEMY_FACTION_CONFIG factionConfig = UEDataUtil.GetEnemyFactionConfig();
        if (factionConfig == null)
        {
            return;
        }

        for (int i = 0; i < 32; ++i)
        {
            if ((uint)((int)CampMask & (1 << i)) > 0)
            {
                EnemyCampMask |= factionConfig.enemy_factions[i];
            }
        }
    }

    /// <summary>
    /// Switches the selection: the old target gets OnUnSelected, the base selection is cleared and
    /// then set to id, and the new target gets OnSelected. A dead NPC is unselected again at once,
    /// and a living boss triggers a camera adjustment for fighting.
    /// </summary>
    public override void SetSelTarget(long id)
    {
        UEObject objTarget = UEGlobal.GetObject(GetSelTarget());
        if (null != objTarget)
        {
            objTarget.OnUnSelected();
        }

        // Clears the selection to 0 first, which also clears the recorded id, so the old target is
        // fully dropped before the new one is set.
        base.SetSelTarget(0);
        SetUCSelTarget(0);
        base.SetSelTarget(id);

        objTarget = UEGlobal.GetObject(id);
        if (null != objTarget)
        {
            if (UENetDef.IsNPCID(id))
            {
                if (objTarget.IsDead())
                {
                    UNSelectTarget();
                    return;
                }

                UENPC targetNpc = UEGlobal.GetNPC(id);
                //目标类型为怪，而且目标为Boss
                if (targetNpc != null && targetNpc.IsMonster() && targetNpc.IsBoss())
                {
                    UEGameCamCtrl camCtrlGame = UEGlobal.GetGameRun().CamCtrlMan.GetCurCtrlAsGame();
                    if (camCtrlGame != null)
                    {
                        //镜头调整
                        camCtrlGame.AutoSetGameCamForFight();
                    }
                }

            }
            
            objTarget.OnSelected();

            SetTargetBuffShow(true);
        }
    }

    protected void SetTargetBuffShow(bool show)
    {
        DlgElsePlayerBuff targetBuffdlg = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
        if (null != targetBuffdlg)
        {
            if (show)
            {
                targetBuffdlg.SetBuffInfo(null);
            }
            else
            {
                targetBuffdlg.SetBuffInfo(null);
            }
        }
    }

    /// <summary>
    /// Per-frame update, in order: movement, target check, FSM, NPC service, curing, gathering,
    /// target arrow, shortcuts and base Tick, then the fighting timers, input bookkeeping, QTE,
    /// notice arrows, screen effects, nav mark and camera hiding. After these come the short-lived
    /// timers and the duel countdown. Nothing runs until the entity model is ready.
    /// </summary>
    public override void Tick(uint deltime)
    {
        if (!IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
        {
            return;
        }

        //处理移动逻辑
        if (null != MoveCtrl)
        {
            // Movement runs before the FSM, and both run before MoveInfo is cleared further down,
            // so this frame's joystick input reaches both of them.
            MoveCtrl.Tick(deltime);
        }

        CheckSelectedTarget();

        if (null != FSM)
        {
            FSM.Tick(deltime);
        }

        if (null != mNpcService)
        {
            mNpcService.Tick(deltime);
        }

        CheckCureFriendPlayer();

        UpdateCureCounter(deltime);

        CheckGatherMine(deltime);

        UpdateTargetArrow(GetSelTarget());

        //快捷键逻辑处理
        UEShortcutMan.Get().Tick();

        base.Tick(deltime);

        if (null != mMeetWallEffect && mMeetWallEffect.IsLoaded())
        {
            mMeetWallEffect.Update();
        }

        UpdateHostFighting(deltime);

        if (MoveInfo != null)
        {
            // isHostInputing stays true from the last push-move until a Tick sees a zero joystick.
            // A zero joystick here means no push-move arrived since the previous Tick cleared it,
            // that is, the stick was released.
            if (isHostInputing)
            {
                //在挂机状态下输入时，停止挂机
                UERobot robot = UEGlobal.GetRobot();
                if (robot != null && robot.IsRunning())
                {
                    robot.ResetCnt();
                }

                //按键已经松开，传0速度
                if (MoveInfo.JoystickDir == Vector2.zero)
                {
                    //停止挂机时自动启用，玩家输入t时则不start
                    if (robot != null && robot.IsRunning())
                    {
                        robot.SetRun(true, UERobot.RobotSourceType.SOURCE_MANNUAL);                        
                    }

                    isHostInputing = false;
                }
            }

            // Input is cleared every frame, so continuous movement depends on OnMsgHstPushMove
            // arriving again before each Tick.
            MoveInfo.JoystickDir = Vector2.zero;
            MoveInfo.VertSpeed = 0.0f;
            MoveInfo.TrigJump = false;
        }

        if (QTEMan != null)
        {
            QTEMan.Tick(deltime);
        }

        if (noticeArrowMan != null)
        {
            noticeArrowMan.Tick();
        }

        //濒死特效，待机动作等
        if (IsDying())
        {
            UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
            if (null != imageEffect)
            {
                imageEffect.SetBadHurt(true);
            }
        }
        else
        {
            UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
            if (null != imageEffect)
            {
                imageEffect.SetBadHurt(false);
            }
        }

        UpdateNavMark();

        UpdateHostHideByCam();

		// Ends the transport lock once transportingCnt reports its 5000 ms period elapsed.
		if (IsTransporting && transportingCnt != null)
        {
			if (transportingCnt.IncCounter(deltime))
            {
                SetTransporting(false);
            }
        }

        // The hint counters only run up here; HintGatherCheckRet and HandleTeamDungeonError read
        // them and reset them.
        if (null != mCntGatherHint)
        {
            mCntGatherHint.IncCounter(deltime);
        }
        
        if (null != mCntTeamDungeonNotify)
        {
            mCntTeamDungeonNotify.IncCounter(deltime);
        }

        // The expiry check comes first: if the counter fills on this frame, the record is cleared
        // before the lookup below, so a player who appears on that same frame is not selected.
        if (invisibleTargetRecord > 0 && invisibleTargetRecordCnt != null)
        {
            if (invisibleTargetRecordCnt.IncCounter(deltime))
            {
                SetInvisibleTarget(0);
            }
        }

        if (invisibleTargetRecord > 0)
        {
            UEElsePlayer target = UEGlobal.GetElsePlayer(invisibleTargetRecord);
            if (null != target)
            {
                UCSelectTarget(invisibleTargetRecord);
                SetInvisibleTarget(0);
            }
        }

        // Forgets the last attacker once latestAttackerCnt, restarted by every SetLatestAttacker,
        // reports its period elapsed.
        if (null != latestAttackerCnt && latestAttacker > 0)
        {
            if (latestAttackerCnt.IncCounter(deltime))
            {
                SetLatestAttacker(0);
            }
        }


        // The duel countdown is in milliseconds and goes down by the real tick time, stopping at
        // 0, during both the prepare and the in-duel stage.
        if (DuelInfo.DuelState == UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE || DuelInfo.DuelState == UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL)
        {
            DuelInfo.DuelTimeCnt -= (int)UEGlobal.GetGame().RealTickTime;
            if (DuelInfo.DuelTimeCnt < 0)
                DuelInfo.DuelTimeCnt = 0;
        }
        // Only the in-duel stage shows whole seconds, truncated: 4500 ms shows 4. Every other
        // stage passes -1.
        DlgMain dlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        if (dlg != null)
        {
            if (DuelInfo.DuelState == UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL)
                dlg.SetDuelLeftSec((int)(DuelInfo.DuelTimeCnt * 0.001f));
            else
                dlg.SetDuelLeftSec(-1);
        }
    }

    /// <summary>
    /// Runs every Tick. While the face is locked it keeps the fight camera adjusted, and it
    /// unselects a non-boss NPC target that is out of view and farther horizontally than the
    /// profession's unselect distance. It does this only when the host is not fighting and the
    /// robot is not running. The target dialog is refreshed in every case.
    /// </summary>
    private void CheckSelectedTarget()
    {
        //检查选中的目标，如果在Npc模拟范围内，则开启NPC驱动，否则关闭
        long idTarget = GetSelTarget();
        UEObject objTarget = UEGlobal.GetObject(idTarget);

        if (null != objTarget)
        {
            if(LockingFace)
            {
                UEGameCamCtrl camCtrlGame = UEGlobal.GetGameRun().CamCtrlMan.GetCurCtrlAsGame();
                if (camCtrlGame != null)
                {
                    camCtrlGame.AutoSetGameCamForFight();
                }                
            }

            if (!objTarget.IsInViewFrustum() && !Fighting && !UEGlobal.IsRobotRunning() && objTarget.IsNPC())
            {
                UENPC npcTarget = objTarget as UENPC;

                //Boss不需要判断此条件
                if (null != npcTarget && !npcTarget.IsBoss() && objTarget.DistToHostH > UEUtility.GetProfUnSelectDist(Profession))
                {
                    UNSelectTarget();
                }
            }
        }

        DlgTargetMain dlg = UEGlobal.GetUIMan().GetDialog<DlgTargetMain>();
        if (dlg)
        {
            dlg.TargetUpdate();
        }
    }

    /// <summary>
    /// Picks a tab target among NPCs. Candidates go into four priority buckets from
    /// GetNpcSelPriority, and the first bucket that yields a target wins. Within a bucket, NPCs
    /// inside the camera margin are preferred, sorted by horizontal distance, with the first task
    /// NPC ahead of nearer ones. Returns 0 when nothing qualifies.
    /// </summary>
    public long GetTabSelNPC(float fMinDist, List<long> filterList)
    {
        UENPCMan npcMan = UEGlobal.GetNPCMan();
        if (null == npcMan)
        {
            return 0;
        }

        //选中优先级 自动打怪需要的怪物 >战斗，可打断怪物 >任务目标 >敌方阵营的怪物 >其他
        List<UENPC>[] taskNpcs = new List<UENPC>[4];
        for (int i = 0; i < taskNpcs.Length; i++)
        {
            taskNpcs[i] = new List<UENPC>();
        }

        Dictionary<long, UENPC> npcDict = npcMan.GetNpcDict();
        if (null == npcDict)
        {
            return 0;
        }
        
        // Iterates over a copy of the keys, so the loop does not walk the dictionary's key
        // collection while reading it.
        List<long> npcKeys = new List<long>(npcDict.Keys);
        for (int i = 0; i < npcKeys.Count; i++)
        {
            UENPC npc = npcDict[npcKeys[i]];
            if (null == npc)
            {
                continue;
            }

            // filterList is the recent-tab list, so targets cycled through recently are skipped
            // here.
            if(filterList.Contains(npc.NID))
            {
                continue;
            }

            if (!IsNpcCanAutoSelect(npc, fMinDist))
            {
                continue;
            }
            // Besides the fMinDist limit in IsNpcCanAutoSelect, NPCs more than 50 units away
            // horizontally are always dropped.
            if (npc.DistToHostH > 50.0f)
            {
                continue;
            }

            //检查挂机的选敌限制，如果选择打怪范围内的目标,需要主角在工作区域内
            UERobot robot = UEGlobal.GetRobot();
            // While the robot is running with a fixed fight position, NPCs whose server position
            // lies outside the current fight range around the work position are skipped.
            if (robot != null && robot.IsRunning())
            {
                UERobot.RobotConfig config = robot.GetConfig();
                if (config.bFixFightPos && (BelraVex.UEMathUtil.MagnitudeH(npc.GetServerPos() - robot.GetWorkPos()) > robot.GetCurFightRange()))
                {
                    continue;
                }
            }
            

            //空返回-1
            int priority = GetNpcSelPriority(npc);
            // Bucket index equals priority, so bucket 0 is checked first; -1 leaves the NPC out.
            if (priority > -1)
            {
                taskNpcs[priority].Add(npc);
            }
        }

        for (int i = 0; i < taskNpcs.Length; i++)
        {
            if (taskNpcs[i].Count == 0)
            {
                continue;
            }
            
            //按与主角的距离对Npc进行排序
            List<UENPC> lstScreenCenterTarget = new List<UENPC>();
            List<UENPC> lstCameraTarget = new List<UENPC>();

            for (int j = 0; j < taskNpcs[i].Count; j++)
            {
                UENPC npc = taskNpcs[i][j];
                if (null == npc)
                {
                    continue;
                }

                // The 10% of screen width and height is the margin passed to the main-camera
                // visibility test; NPCs that pass go into the on-screen list and the rest into the
                // other one.
                if (npc.IsCanBeSeenByTheMainCam(UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.height * 0.1f))
                {
                    lstScreenCenterTarget.Add(npc);
                }
                else
                {
                    lstCameraTarget.Add(npc);
                }
            }

            if (lstScreenCenterTarget.Count > 0)
            {
                // For example, on-screen NPCs at 12 and 8 units are sorted to [8, 12]; if the one
                // at 12 is a task NPC it is returned, otherwise the one at 8.
                BubbleSortByHostDist(ref lstScreenCenterTarget);
                UENPC npc = FindOutFirstTaskNpc(lstScreenCenterTarget);
                if(null != npc)
                {

                    return npc.NID;
                }
                else
                {
                    return lstScreenCenterTarget[0].NID;
                }
            }
            else if (lstCameraTarget.Count > 0 && UEGlobal.IsRobotRunning())
            {
                // Off-screen NPCs are considered only while the robot is running. If a bucket
                // holds only off-screen NPCs and the robot is idle, the search moves on to the
                // next bucket.
                BubbleSortByHostDist(ref lstCameraTarget);
                UENPC npc = FindOutFirstTaskNpc(lstCameraTarget);
                if(null != npc)
                {
                    return npc.NID;
                }
                else
                {
                    return lstCameraTarget[0].NID;                    
                }
            }

        }

        return 0;
    }

    /// <summary>
    /// Returns the nearest other player who passes AttackableJudgeByID, is within 50 units and
    /// inside the view frustum, and is not in the recent-tab list. fMinDist seeds the comparison,
    /// so only players nearer than it can be returned; otherwise the result is 0.
    /// </summary>
    public long GetTabSelPlayer(float fMinDist)
    {
        long idTabTarget = 0;
        UEPlayerMan pPlayerMan = UEGlobal.GetPlayerMan();
        if (null == pPlayerMan)
        {
            return 0;
        }

        Dictionary<long, UEElsePlayer> playerDict = pPlayerMan.GetPlayerDict();
        if (null == playerDict)
        {
            return 0;
        }

        List<long> playerKeys = new List<long>(playerDict.Keys);
        for (int i = 0; i < playerKeys.Count; ++i)
        {
            UEElsePlayer elsePlayer = playerDict[playerKeys[i]];
            long idPlayer = elsePlayer.CID;

            // Only the judge's zero value is accepted; every other result skips the player.
            if (0 != AttackableJudgeByID(idPlayer))
            {
                continue;
            }

            float dist = elsePlayer.DistToHost;
            if (dist > 50.0f)
            {
                continue;
            }

            if (!elsePlayer.IsInViewFrustum())
            {
                continue;
            }

            // A linear search of the recent-tab list; j below Count means the player was found
            // there.
            int j = 0;
            for (; j < mLstTabSelTarget.Count; j++)
            {
                if (idPlayer == mLstTabSelTarget[j])
                    break;
            }

            if (j < mLstTabSelTarget.Count)
            {
                continue;
            }

            if (dist < fMinDist)
            {
                fMinDist = dist;
                idTabTarget = idPlayer;
            }
        }

        return idTabTarget;
    }

    /// <summary>
    /// Two-tier tab search: players carrying the league-war state bit are tried first, within
    /// fMinDist. Only when none qualifies are the other players tried, with the limit reset to 999.
    /// With checkLast true, ids in the recent-tab list are skipped in both tiers.
    /// </summary>
    public long GetTabSelLeagueWarPlayer(float fMinDist, bool checkLast = true)
    {
        long idTabTarget = 0;
        UEPlayerMan pPlayerMan = UEGlobal.GetPlayerMan();
        if (null == pPlayerMan)
        {
            return 0;
        }

        Dictionary<long, UEElsePlayer> playerDict = pPlayerMan.GetPlayerDict();
        if (null == playerDict)
        {
            return 0;
        }

        List<long> playerKeys = new List<long>(playerDict.Keys);

        leagueWarPlayers.Clear();
        otherPlayers.Clear();

        for (int i = 0; i < playerKeys.Count; ++i)
        {
            UEElsePlayer elsePlayer = playerDict[playerKeys[i]];
            if (null == elsePlayer)
            {
                continue;
            }

            long idPlayer = elsePlayer.CID;

            if (0 != AttackableJudgeByID(idPlayer))
            {
                continue;
            }

            float dist = elsePlayer.DistToHost;
            if (dist > 50.0f)
            {
                continue;
            }

            if (!elsePlayer.IsInViewFrustum())
            {
                continue;
            }

            //Tab优先选取庇护区中的对象，为避免刚好位于庇护区的边界导致来回来去选择，多加个checkLast检测是否上次选择类似。
            if (checkLast)
            {
                int j = 0;
                for (; j < mLstTabSelTarget.Count; j++)
                {
                    if (idPlayer == mLstTabSelTarget[j])
                        break;
                }

                if (j < mLstTabSelTarget.Count)
                {
                    continue;
                }
            }

            if (elsePlayer.DoHaveState(UENetDef.PROPERTY_STATES_MASK.STATE_LEAGUE_WAR))
            {
                leagueWarPlayers.Add(elsePlayer);
            }
            else
            {
                otherPlayers.Add(elsePlayer);
            }
        }

        //先尝试在庇护区范围中寻找目标。
        for (int i = 0; i < leagueWarPlayers.Count; ++i)
        {
            UEElsePlayer elsePlayer = leagueWarPlayers[i];
            if (null == elsePlayer)
            {
                continue;
            }

            long idPlayer = elsePlayer.CID;
            float dist = elsePlayer.DistToHost;
            if (dist < fMinDist)
            {
                fMinDist = dist;
                idTabTarget = idPlayer;
            }
        }

        // Any hit in the first tier ends the search, even if a player outside it is nearer.
        if(idTabTarget > 0)
        {
            return idTabTarget;
        }

        fMinDist = 999.0f;

        //然后再尝试在其他区域找目标
        for (int i = 0; i < otherPlayers.Count; ++i)
        {
            UEElsePlayer elsePlayer = otherPlayers[i];
            if (null == elsePlayer)
            {
                continue;
            }

            long idPlayer = elsePlayer.CID;
            float dist = elsePlayer.DistToHost;
            if (dist < fMinDist)
            {
                fMinDist = dist;
                idTabTarget = idPlayer;
            }
        }

        return idTabTarget;
    }

    /// <summary>
    /// Returns the first task NPC in list order, or null for a null list or when none is a task
    /// NPC. Callers pass a list sorted by distance, so this yields the nearest task NPC.
    /// </summary>
    static private UENPC FindOutFirstTaskNpc(List<UENPC> npcList)
    {
        if(null == npcList)
        {
            return null;
        }

        for (int i = 0; i < npcList.Count; ++i)
        {
            if (npcList[i].IsTaskNpc())
            {
                return npcList[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Sorts in place by ascending horizontal distance to the host. Only strictly larger values are
    /// swapped, so NPCs at equal distance keep their order; for example [9, 4, 9, 2] becomes [2, 4,
    /// 9, 9].
    /// </summary>
    static private void BubbleSortByHostDist(ref List<UENPC> list)
    {
        {
            UENPC temp;
            for (int i = 0; i < list.Count - 1; i++)
            {
                for (int j = 0; j < list.Count - 1 - i; j++)
                {
                    if (list[j].DistToHostH > list[j + 1].DistToHostH)
                    {
                        temp = list[j];
                        list[j] = list[j + 1];
                        list[j + 1] = temp;
                    }
                }
            }
        }
    }


    //只给自动打怪功能用
    private bool IsNpcCanAutoSelect(UENPC npc, float fMinDist)
    {
        //判断npc是否可以自动选中
        if (npc.IsDead())
        {
            return false;
        }

        if (npc.IsHide())
        {
            return false;
        }

        if (!npc.CanSelectByTab())
        {
            return false;
        }

        if (!npc.CanSelect())
        {
            return false;
        }

        if (!npc.IsMonsterNPC())
        {
            return false;
        }

        // The enemy mask is read from the global host player rather than from this instance.
        if(0==(npc.CampMask & UEGlobal.GetHostPlayer().EnemyCampMask))
        {
            return false;
        }

        return npc.DistToHostH <= fMinDist;
    }

    //返回值为选择的级别(0最高)或-1(不满足选择条件).
    private int GetNpcSelPriority(UENPC npc)
    {
        if (npc == null)
        {
            return -1;
        }

        bool bIsInterruptedMonster = false;
        //筛出可打断，而且是主动攻击怪物
        UEHostInteratorMan ineratorMan = UEGlobal.GetHostInteratorMan();
        if(null != ineratorMan)
        {
            UEHostInterator interator = ineratorMan.GetInterator(npc.NID);
            if(null != interator)
            {
                if(INTERACT_TYPE.ATTACK_HOST == interator.InteractType
                    || INTERACT_TYPE.HOST_ATTACK == interator.InteractType)
                {
                    bIsInterruptedMonster = true;
                }
            }
        }

        bool bIsTaskMonster = (null != UEGlobal.GetHostTaskMan()
                            && UEGlobal.GetHostTaskMan().IsTaskMonster(npc.TID));

        bool bIsEnemyMonster = UEGlobal.GetHostPlayer().IsEnemyNPC(npc);
        if(bIsInterruptedMonster && bIsTaskMonster)
        {
            return 0;
        }

        if (bIsInterruptedMonster && UEGlobal.GetHostPlayer().Fighting)
        {
            return 1;
        }

        if (bIsTaskMonster)
        {
            return 2;
        }

        if (bIsEnemyMonster)
        {
            return 3;
        }

        return -1;
    }

    /// <summary>
    /// Selects a target chosen by the user. It does nothing and returns false for id 0, for the
    /// current target, or when CmdSelectTarget returns false. With dirFocus, the game camera is
    /// turned to the target and ticked once with 0 so the new view applies at once.
    /// </summary>
    public bool UCSelectTarget(long target, bool dirFocus = false)
    {
        if (target != 0 && GetSelTarget() != target && UEC2SCmd.CmdSelectTarget(target))
        {
            SetUCSelTarget(target);
            SetSelTarget(target);
            if (dirFocus)
            {
                UEGameCamCtrl pCamCtrl = (UEGlobal.GetCamCtrlMan() == null ? null :
                    UEGlobal.GetCamCtrlMan().GetGameCamCtrl());
                if (null != pCamCtrl)
                {
                    pCamCtrl.DirectLookAtTarget();
                    UEGlobal.GetCamCtrlMan().Tick(0);
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends the unselect command and clears the recorded id only when something is selected; the
    /// target buff display is reset either way.
    /// </summary>
    public void UNSelectTarget()
    {
        if (GetSelTarget() > 0)
        {
            SetUCSelTarget(0);
            UEC2SCmd.CmdUnselect();
        }
        SetTargetBuffShow(false);
    }

    /// <summary>
    /// Dispatches the host input messages to their handlers. It returns true for every id,
    /// including ids it does not handle.
    /// </summary>
    public bool ProcessMessage(UEMsg msg)
    {
        switch (msg.id)
        {
            case (int)GAME_MSG.MSG_HST_PUSH_MOVE: OnMsgHstPushMove(msg); break;
            case (int)GAME_MSG.MSG_HST_JUMP: OnMsgHstJump(msg); break;
            case (int)GAME_MSG.MSG_HST_TAP: OnMsgHstTap(msg); break;
            case (int)GAME_MSG.MSG_HST_AUTO_SELECT_TARGET: OnMsgHstAutoSelect(msg); break;
            case (int)GAME_MSG.MSG_HST_CAST_SKILL: OnMsgCastSkill(msg); break;
        }

        return true;
    }

    /// <summary>
    /// Speed in order of precedence: a positive debug override, then a fixed 2.8 inside a home
    /// instance, then the mount speed when mounted, and otherwise the run speed.
    /// </summary>
    public float GetMoveSpeed()
    {
        if (UEGlobal.GetConfig().DebugSet.hostSpeed > 0.0f)
        {
            return UEGlobal.GetConfig().DebugSet.hostSpeed;
        }

        if (null != UEGlobal.GetHomelandMan() && UEGlobal.GetHomelandMan().IsInHomeInstance())
        {
            return 2.8f;
        }

        if (MountID > 0)
        {
            return ExtProp.mountSpeed;
        }

        return ExtProp.runSpeed;
    }

    /// <summary>
    /// Records joystick input for the next Tick. It is ignored until the world and the model are
    /// loaded and while in QTE or transporting, and an all-zero input is dropped. The two params
    /// are converted with Fix16ToFloat and normalised to a unit direction.
    /// </summary>
    private void OnMsgHstPushMove(UEMsg msg)
    {
        if (null == UEGlobal.GetCurWorld() || !UEGlobal.GetCurWorld().WorldLoaded)
        {
            return;
        }

        if (!IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) || InQTEState || IsTransporting)
        {
            return;
        }

        if (msg.param1 == 0 && msg.param2 == 0)
        {
            return;
        }

        MoveInfo.JoystickDir.x = BelraVex.UEMathUtil.Fix16ToFloat(msg.param1);
        MoveInfo.JoystickDir.y = BelraVex.UEMathUtil.Fix16ToFloat(msg.param2);
        MoveInfo.JoystickDir.Normalize();
        isHostInputing = true;
    }

    private void OnMsgHstJump(UEMsg msg)
    {
    }

    private void TestWallCollide()
    {
        Vector3 center = new Vector3(-17.13243f, 1.411f, 14.58844f);
        Vector3 normal = new Vector3(1.036834f, 0, 1.083963f);
        Vector3 extent = new Vector3(0.2f, 0.9f, 0.2f);

        BelraVex.BrushTraceInfo traceInfo = new BelraVex.BrushTraceInfo();
        traceInfo.Init(center, normal, extent);

        bool collide = UECollision.AABBCollideWithBrush(traceInfo);
        if (collide)
        {
        }
    }

    private void TestStepMove()
    {
        MoveTraceInfo oMoveParam = new MoveTraceInfo();
        oMoveParam.Extent = new Vector3(0.2f, 0.9f, 0.2f);
        oMoveParam.Slope = 0.707f;
        oMoveParam.WishSpd = 5.5f;
        oMoveParam.Accel = 10f;
        oMoveParam.MaxFallSpd = -50f;
        oMoveParam.Gravity = 9.81f;
        oMoveParam.StepHeight = 0.5f;
        oMoveParam.Start = new Vector3(94.25852f, 0.901f, 84.14938f);
        oMoveParam.WishDir = new Vector3(-0.9705769f, 0, 0.2407912f);
        oMoveParam.TimeSec = 0.071f;
        oMoveParam.Velocity = new Vector3(-5.338173f, 0, 1.324352f);
        oMoveParam.TPNormal = new Vector3(0f, 1f, 0f);

        UECollision.FullGroundMove(oMoveParam);

        EnvTraceInfo envtrc = new EnvTraceInfo();
        envtrc.Start = oMoveParam.End;
        envtrc.Delta = Vector3.up;
        envtrc.Extent = oMoveParam.Extent;
        envtrc.TerStart = envtrc.Start;
        envtrc.TerStart.y -= envtrc.Extent.y;
        envtrc.CheckFlag = 4u;

        UECollision.CollideWithEnv(envtrc);
        if (envtrc.StartSolid)
        {
            BelraVex.UELogMan.LogMsg("error occurs", BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    private void TestCollide(EnvTraceInfo envtrc)
    {
        Vector3 startPos = envtrc.Start;
        if (UECollision.CollideWithEnv(envtrc))
        {
            startPos = envtrc.Start + envtrc.Delta * envtrc.Fraction;
            BelraVex.UELogMan.LogMsg(string.Format("end:start solid: {0} fraction: {1} start:x {2} y:{3} z:{4} delta:x {5} y:{6} z:{7}",
                envtrc.StartSolid, envtrc.Fraction.ToString("f6"), envtrc.Start.x.ToString("f6"), envtrc.Start.y.ToString("f6"),
                envtrc.Start.z.ToString("f6"),
                envtrc.Delta.x.ToString("f6"), envtrc.Delta.y.ToString("f6"), envtrc.Delta.z.ToString("f6")), 
                BelraVex.LoggerFile.LF_DEFAULT);
        }

        envtrc.Start = startPos;
        bool collide = UECollision.CollideWithEnv(envtrc);

        if (envtrc.StartSolid)
        {
            BelraVex.UELogMan.LogMsg(
                string.Format(
                    "error:start solid: {0} fraction: {1} start:x {2} y:{3} z:{4} delta:x {5} y:{6} z:{7}",
                    envtrc.StartSolid, envtrc.Fraction.ToString("f6"), envtrc.Start.x.ToString("f6"),
                    envtrc.Start.y.ToString("f6"), envtrc.Start.z.ToString("f6"),
                    envtrc.Delta.x.ToString("f6"), envtrc.Delta.y.ToString("f6"), envtrc.Delta.z.ToString("f6")), BelraVex.LoggerFile.LF_DEFAULT);
        }
    }

    /// <summary>
    /// Handles a screen tap: params give the screen point, and a ray of up to 2000 units picks what
    /// was hit. Ground hits (1 or 2) start navigation only in the 2D camera mode. NPC hits (4) and
    /// player hits (3) select the target if it is alive and not already selected.
    /// </summary>
    private void OnMsgHstTap(UEMsg msg)
    {
        Vector2 screenPoint = new Vector2(BelraVex.UEMathUtil.Fix16ToFloat(msg.param1), BelraVex.UEMathUtil.Fix16ToFloat(msg.param2));

        Ray mouseRay = BelraVex.BelraVexRoot.UECamera.Camera.ScreenPointToRay(screenPoint);

        BelraVex.UETraceRt rt;
        if (UECollision.RayTrace(mouseRay.origin, mouseRay.direction, 2000, out rt))
        {
            if (1 == rt.hitEntity || 2 == rt.hitEntity)
            {
                if (UEGlobal.IsCamGame2DMode())
                {
                    //地面
                    Vector3 pos = rt.hitPos;
                    pos.y = UECollision.VertRayTraceEnvHeight(pos);
                    SetNavMarkShow(true, pos);

                    NavToPos(pos, -1, null, false, true, true);
                }
                
                return;
            }
            long idTarget = 0;
            long idPickTarget = 0;
            long idHitEntityID = rt.objectID;

            UEDungeon dungeon = UEGlobal.GetDungeon();
            // In the BATTLE dungeon, anything the judge does not accept ends the tap handling
            // before any selection.
            if (null != dungeon && dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE)
            {
                // 攻城阵营战副本，种子无法攻击
                if (0 != AttackableJudgeByID(idHitEntityID))
                {
                    return;
                }
            }

            switch (rt.hitEntity)
            {
                case 4:
                    UENPC hitNpc = UEGlobal.GetNPC(idHitEntityID);
                    if (null == hitNpc || hitNpc.IsDead())
                    {
                        return;
                    }

                    if (!hitNpc.CanSelect())
                    {
                        return;
                    }

                    // Tapping the current target leaves idPickTarget at 0, so the UCSelectTarget
                    // call below does nothing.
                    if (GetSelTarget() != idHitEntityID)
                    {
                        idPickTarget = idHitEntityID;
                    }
                    else
                    {
                        idTarget = idHitEntityID;
                    }

                    break;
                case 3:
                    UEElsePlayer hitElsePlayer = UEGlobal.GetElsePlayer(idHitEntityID);
                    if (null == hitElsePlayer || hitElsePlayer.IsDead())
                    {
                        return;
                    }

                    if (GetSelTarget() != idHitEntityID)
                    {
                        idPickTarget = idHitEntityID;
                    }
                    else
                    {
                        idTarget = idHitEntityID;
                    }

                    break;
                default:
                    break;
            }

            UCSelectTarget(idPickTarget, false);
        }
    }

    /// <summary>
    /// Runs the shortcut at position param1 from the set that is active: the transformed set while
    /// IsUsingShapedSkill is true, the normal set otherwise. A missing set or an empty slot does
    /// nothing.
    /// </summary>
    private void OnMsgCastSkill(UEMsg msg)
    {
        int position = msg.param1;
        UEShortcutSet pSCSet = null;
        if (IsUsingShapedSkill())
        {
            //变身后的技能
            pSCSet = UEShortcutMan.Get().GetChangedSCSet();
        }
        else
        {
            //普通技能
            pSCSet = UEShortcutMan.Get().GetNormalSCSet();
        }

        if (null == pSCSet)
        {
            return;
        }

        UEShortcut pShortCut = pSCSet.GetShortcut(position);
        if (null != pShortCut)
        {
            pShortCut.Execute(false,true);
        }
    }

    /// <summary>
    /// Handles the tab key using the configured strategy. COUNTER_ATTACK first tries the last
    /// attacker; NEAREST picks the closest attackable player or NPC and stops. Every other case,
    /// including a COUNTER_ATTACK press with no attacker to switch to, falls through to cycling
    /// through nearby targets with the recent-tab list.
    /// </summary>
    private void OnMsgHstAutoSelect(UEMsg msg)
    {
        float fMinDist = 10000.0f;
        long tabTarget = 0;                 //the target we'll select this time

        
        UEConfig config = UEGlobal.GetConfig();
        if (null == config)
        {
            return;
        }

        if (config.SysSet.targetStrategy == UEConfig.TargetSelectStrategy.COUNTER_ATTACK)
        {
            if (latestAttacker > 0)
            {
                // Switches to the last attacker when it is not the current target. If it already
                // is, the record is dropped and normal cycling follows.
                if (GetSelTarget() != latestAttacker)
                {
                    UCSelectTarget(latestAttacker);
                    SetLatestAttacker(0);
                    return;
                }
                else
                {
                    SetLatestAttacker(0);
                }
            }
        }
        else if (config.SysSet.targetStrategy == UEConfig.TargetSelectStrategy.NEAREST)
        {
            UEPlayerMan pPlayerMan = UEGlobal.GetPlayerMan();
            if (null != pPlayerMan)
            {
                Dictionary<long, UEElsePlayer> playerDict = pPlayerMan.GetPlayerDict();
                if (null != playerDict)
                {
                    List<long> playerKeys = new List<long>(playerDict.Keys);
                    for (int i = 0; i < playerKeys.Count; ++i)
                    {
                        UEElsePlayer elsePlayer = playerDict[playerKeys[i]];
                        if (null == elsePlayer)
                        {
                            continue;
                        }

                        long idPlayer = elsePlayer.CID;

                        if (0 != AttackableJudgeByID(idPlayer))
                        {
                            continue;
                        }

                        float dist = elsePlayer.DistToHost;
                        if (dist > 50.0f)
                        {
                            continue;
                        }

                        if (!elsePlayer.IsInViewFrustum())
                        {
                            continue;
                        }


                        if (dist < fMinDist)
                        {
                            fMinDist = dist;
                            tabTarget = idPlayer;
                        }
                    }
                }
            }

            // The NPC pass reuses fMinDist from the player pass, so an NPC wins only if it is
            // strictly closer than the best player found.
            UENPCMan npcMan = UEGlobal.GetNPCMan();
            if (null != npcMan)
            {
                Dictionary<long, UENPC> npcDict = npcMan.GetNpcDict();
                if (null != npcDict)
                {
                    List<long> npcKeys = new List<long>(npcDict.Keys);
                    for (int i = 0; i < npcKeys.Count; ++i)
                    {
                        UENPC npc = npcDict[npcKeys[i]];
                        if (null == npc)
                        {
                            continue;
                        }

                        long idNpc = npc.NID;

                        // IsNpcCanAutoSelect also gets the current best distance, so NPCs farther
                        // away horizontally are dropped before the judge runs.
                        if (!IsNpcCanAutoSelect(npc, fMinDist))
                        {
                            continue;
                        }

                        if (0 != AttackableJudgeByID(idNpc))
                        {
                            continue;
                        }

                        float dist = npc.DistToHost;
                        if (dist > 50.0f)
                        {
                            continue;
                        }

                        if (!npc.IsInViewFrustum())
                        {
                            continue;
                        }


                        if (dist < fMinDist)
                        {
                            fMinDist = dist;
                            tabTarget = idNpc;
                        }
                    }
                }
            }

            if(tabTarget > 0)
            {
                UCSelectTarget(tabTarget);
            }

            return;
        }

        long now = GetSelTarget();               //now is the currently selected target
        // Selecting oneself counts as no selection. Any other current target joins the recent-tab
        // list so the next search skips it.
        if (now == CID)
        {
            now = 0;
        }
        else if (!mLstTabSelTarget.Contains(now))
        {
            mLstTabSelTarget.Add(now);
        }

        //先选玩家再选npc
        TAB_SEL_TYPE typeTabSelType = TAB_SEL_TYPE.TAB_SEL_PLAYER_FIRST;

        //帮战中 只选对手
        if (IsInLeagueWarState() && UEPlayerUtil.IsHostInLeagueWarRegion())
        {
            typeTabSelType = TAB_SEL_TYPE.TAB_SEL_LEAGUE_WAR_PLAYER_ONLY;
        }

        // With no selection the recent list starts over. Otherwise entries whose object is gone,
        // hidden (for NPCs) or beyond 50 units are removed, moving i forward only when nothing was
        // removed.
        if (0 == now)
        {
            mLstTabSelTarget.Clear();
        }
        else
        {
            for (int i = 0; i < mLstTabSelTarget.Count; )
            {
                float tabDist = -1.0f;
                long tabObjTarget = mLstTabSelTarget[i];

                if (UENetDef.IsNPCID(tabObjTarget))
                {
                    if (typeTabSelType != TAB_SEL_TYPE.TAB_SEL_PLAYER_ONLY)
                    {
                        UENPC tabNPCTarget = (UENPC)UEGlobal.GetNPC(tabObjTarget);
                        if (null != tabNPCTarget && !tabNPCTarget.IsHide() )
                        {
                            tabDist = tabNPCTarget.DistToHost;
                        }
                    }
                }
                else if (UENetDef.IsPlayerID(tabObjTarget))
                {
                    if (typeTabSelType != TAB_SEL_TYPE.TAB_SEL_NPC_ONLY)
                    {
                        UEElsePlayer tabElseTarget = (UEElsePlayer)UEGlobal.GetElsePlayer(tabObjTarget);
                        if (null != tabElseTarget)
                        {
                            tabDist = tabElseTarget.DistToHost;
                        }
                    }
                }

                //小于或大于TabSelMaxDist，则删除
                //-1代表物体不存在
                //50是tab选准的最大距离，硬编码
                if (tabDist < 0.0f || tabDist > 50.0f)
                {
                    mLstTabSelTarget.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }

        switch (typeTabSelType)
        {
            case TAB_SEL_TYPE.TAB_SEL_NPC_FIRST:
                tabTarget = GetTabSelNPC(fMinDist, mLstTabSelTarget);
                if (0 != tabTarget)
                {
                    tabTarget = GetTabSelPlayer(fMinDist);
                }
                break;
            case TAB_SEL_TYPE.TAB_SEL_PLAYER_FIRST:
                tabTarget = GetTabSelPlayer(fMinDist);
                if (0 == tabTarget)
                {
                    tabTarget = GetTabSelNPC(fMinDist, mLstTabSelTarget);
                }
                break;
            case TAB_SEL_TYPE.TAB_SEL_NPC_ONLY:
                tabTarget = GetTabSelNPC(fMinDist, mLstTabSelTarget);
                break;
            case TAB_SEL_TYPE.TAB_SEL_PLAYER_ONLY:
                tabTarget = GetTabSelPlayer(fMinDist);
                break;
            case TAB_SEL_TYPE.TAB_SEL_LEAGUE_WAR_PLAYER_ONLY:
                tabTarget = GetTabSelLeagueWarPlayer(fMinDist);
                break;
            default:
                break;
        }
        // A new target is appended; once the list holds four entries the oldest is shifted out.
        // For example, [A, B, C, D] plus E gives [B, C, D, E].
        int maxTabSelCount = 4;
        if (0 != tabTarget)
        {
            if (mLstTabSelTarget.Count >= maxTabSelCount)
            {
                int i = 0;
                for (; i < mLstTabSelTarget.Count - 1; i++)
                {
                    mLstTabSelTarget[i] = mLstTabSelTarget[i + 1];
                }

                mLstTabSelTarget[i] = tabTarget;
            }
            else
            {
                mLstTabSelTarget.Add(tabTarget);

            }
        }
        else if (mLstTabSelTarget.Count > 0)
        {
            int index = -1;
            for (int i = 0; i < mLstTabSelTarget.Count; i++)
            {
                if (mLstTabSelTarget[i] == now)
                {
                    index = i;
                    break;
                }
            }
            index = (index + 1) % mLstTabSelTarget.Count;
            tabTarget = mLstTabSelTarget[index];
        }

        // When nothing can be chosen, the "nothing selected" arrow animation plays, but only if
        // there is no current selection.
        if (0 == tabTarget)
        {
            if (GetSelTarget() <= 0)
            {
                PlaySelectNoneAni();
            }

            return;
        }

        UCSelectTarget(tabTarget);
    }

    public override bool ShouldPlayFightingAction()
    {
        return (Fighting || PrepareFighting);
    }

    /// <summary>
    /// True while the FSM is in a move or path-move state or a skill is moving the host. It is also
    /// true while the host is being hugged and the hugging player moves, and while the host rides
    /// another player's multi-mount and that player moves.
    /// </summary>
    public override bool IsMoving()
    {
        if (null != FSM)
        {
            if (null != FSM.GetCurStateAs_Move() || null != FSM.GetCurStateAs_PathMove() 
                || FSM.SkillVisual.IsMoving())
            {
                return true;
            }
        }

        if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED && null != PlayerMan)
        {
            UEElsePlayer elseplayer = PlayerMan.GetElsePlayer(BindBuddyID);
            if (null != elseplayer && elseplayer.IsMoving())
            {
                return true;
            }
        }

        // 如果被双人载骑乘其他玩家
        UEPlayer player = UEGlobal.GetPlayer(MultiMountLeader);
        if(null != player && !player.IsHostPlayer() && player.isRidingMultiMountWithOther())
        {
            if(player.IsMoving())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the push direction of the current move or path-move state; zero when not moving, or
    /// when the movement comes from a skill, a hug or a shared mount.
    /// </summary>
    public override Vector3 GetMoveDir()
    {
        if (!IsMoving())
        {
            return Vector3.zero;
        }

        if (null != FSM)
        {
            UEHostStateMove stateMove = FSM.GetCurStateAs_Move();
            if (null != stateMove)
            {
                return FSM.PushInfo.PushDir;
            }

            UEHostStatePathMove statePathMove = FSM.GetCurStateAs_PathMove();
            if (null != statePathMove)
            {
                return statePathMove.PushDir;
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Applies death on the client: sets the dead state bit, records the killer, lifts the host by
    /// 0.1 and sends the dead event with corpse set to false. The host then follows the ground
    /// normal, the death screen effect turns on, and the enemy list is fetched again.
    /// </summary>
    public void Killed(long idKiller, bool autoRevive = false)
    {
        States |= (ulong)UENetDef.PROPERTY_STATES_MASK.STATE_DEAD;
        IdKiller = idKiller;

        DieInSight = true;
        Vector3 pos = GetPos();
        pos.y += 0.1f;
        SetPos(pos);
        FSM.GetEventParam().corpse = false;
        FSM.OnEvent(EVENT_ID.EVENT_DEAD);
        
        UseGroundNormal = true;

        UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
        if (null != imageEffect)
        {
            imageEffect.SetDeadEffect(true);
        }

        UEC2SDlv.GetEnemyInfo(CID);
    }

    /// <summary>
    /// Moves the host to a position the server imposed. An auto-move in progress is told it was
    /// teleported, a dead host re-enters the dead state, and any other state except casting and
    /// path-move is reset with pos locking set by lockpos. Then the ground normal, the move
    /// controller, the position and the direction are set.
    /// </summary>
    public void OnResetHostPosDir(Vector3 pos, Vector3 dir, bool lockpos = true)
    {
        UEHostStateMove stateMove = FSM.GetCurStateAs_Move() as UEHostStateMove;
        UEHostStateEnchant enchant = FSM.GetCurStateAs_Enchant() as UEHostStateEnchant;
        if (stateMove != null && FSM.AutoMove.Moving)
        {
            stateMove.AfterTransmit(500);
        }
        else if (IsDead())
        {
            FSM.GetEventParam().corpse = true;
            FSM.OnEvent(EVENT_ID.EVENT_DEAD);
        }
        else if (enchant == null)
        {
            if (FSM.GetCurStateAs_PathMove() == null)
            {
                FSM.ResetState(true);
                FSM.OnPosReset(lockpos);
            }
        }

        Vector3 pt = pos;
        pt.y += PlayerAABB.Extents.y + MoveCD.StepHeight * 2;

        Vector3 ptHit = pos;
        Vector3 ptbase = Vector3.up;
        // The traced ground normal is used only when the trace hits and the normal's y is at least
        // 0.707; steeper surfaces fall back to straight up. InitReset applies no such limit.
        if (UECollision.VertAABBTrace(pt, PlayerAABB.Extents, ref ptHit, ref ptbase) && ptbase.y >= 0.707f)
        {
            ResetGroundNormal(ptbase);
        }
        else
        {
            ResetGroundNormal(Vector3.up);
        }

        MoveCtrl.OnHostTransport(pos, dir);

        SetPos(pos);
        SetDir(dir);
    }

    /// <summary>
    /// Copies the server's extended properties into MaxHP, MaxMP and ExtProp, then sets IsInited. A
    /// null command changes nothing.
    /// </summary>
    public void OnMsgSetExtentProp(UEGSS2COwnExtProp cmd)
    {
        if (null == cmd)
        {
            return;
        }

        MaxHP = cmd.maxHp;
        MaxMP = cmd.maxMp;

        ExtProp.maxXP = cmd.maxXp;

        ExtProp.hpGen = cmd.hpGen;
        ExtProp.mpGen = cmd.mpGen;
        ExtProp.xpGen = cmd.xpGen;

        ExtProp.propDmg = cmd.propDmg;
        ExtProp.propDef = cmd.propDef;
        ExtProp.luckHealRate = cmd.luckHealRate;

        ExtProp.master = cmd.master;
        ExtProp.resist = cmd.resist;

        ExtProp.runSpeed = cmd.runSpeed;
        ExtProp.mountSpeed = cmd.mountSpeed;
        ExtProp.flySpeed = cmd.flySpeed;

        ExtProp.attack = cmd.attack;
        ExtProp.armor = cmd.armor;

        ExtProp.dmgLow = cmd.dmgLow;
        ExtProp.dmgHigh = cmd.dmgHigh;

        ExtProp.def = cmd.def;

        ExtProp.specDamage = cmd.specDamage;
        ExtProp.specDefense = cmd.specDefense;

        ExtProp.dmgRatio = cmd.dmgRatio;
        ExtProp.critRate = cmd.critRate;
        ExtProp.critDmgRatio = cmd.critDmgRatio;
        ExtProp.impairCritRate = cmd.impairCritRate;
        ExtProp.impairCritDmgRatio = cmd.impairCritDmgRatio;
        ExtProp.luckDmgRate = cmd.luckDmgRate;
        ExtProp.directDmgRate = cmd.directDmgRate;
        ExtProp.expAddon = cmd.expAddon;
        ExtProp.healAddon = cmd.healAddon;
        ExtProp.rout = cmd.rout;
        ExtProp.block = cmd.block;
        ExtProp.impale = cmd.impale;
        ExtProp.fortitude = cmd.fortitude;
        ExtProp.strength = cmd.strength;
        ExtProp.agility = cmd.agility;
        ExtProp.intelligence = cmd.intelligence;
        ExtProp.belief = cmd.belief;
        ExtProp.constitution = cmd.constitution;
        ExtProp.attack_master = cmd.attack_master;
        ExtProp.attack_resist = cmd.attack_resist;

        ExtProp.IsInited = true;
    }

    public void SetBaseProp(UEGSS2CSelfBaseProp cmd)
    {
        if (null == cmd)
        {
            return;
        }

        HostBaseProp = cmd.host_prop;
        SpecialBaseProps = cmd.special_props;
    }

    public SkillBuffRequire GetSkillBuffReqConfig(int idSkill)
    {
        return null;
    }

    public byte GetLockEnemyState()
    {
        return 1;
    }

    /// <summary>
    /// Every non-null object can be blessed, except the host itself while dead; null gives
    /// JUDGE_INVALID.
    /// </summary>
    public UEObjectDef.TARGET_JUDGE BlessableJudgeByID(long idTarget)
    {
        return BlessableJudge(UEGlobal.GetObject(idTarget));
    }

    public UEObjectDef.TARGET_JUDGE BlessableJudge(UEObject obj)
    {
        if (null == obj)
        {
            return UEObjectDef.TARGET_JUDGE.JUDGE_INVALID;
        }

        if (obj.IsHostPlayer())
        {
            return (!IsDead() ? UEObjectDef.TARGET_JUDGE.JUDGE_OK : UEObjectDef.TARGET_JUDGE.JUDGE_NOTOK);
        }
        else if (obj.IsNPC())
        {
            return UEObjectDef.TARGET_JUDGE.JUDGE_OK;
        }
        else if (obj.IsElsePlayer())
        {
            return UEObjectDef.TARGET_JUDGE.JUDGE_OK;
        }

        return UEObjectDef.TARGET_JUDGE.JUDGE_OK;
    }

    /// <summary>
    /// Looks up the id with the extra arguments 0 and true before judging; an id that resolves to
    /// nothing gives JUDGE_INVALID.
    /// </summary>
    public UEObjectDef.TARGET_JUDGE AttackableJudgeByID(long idTarget,
        GNETSKILL.SKILL_TYPE iSkillType = GNETSKILL.SKILL_TYPE.TYPE_COUNT, bool showHint = false)
    {
        return AttackableJudge(UEGlobal.GetObject(idTarget, 0, true), iSkillType, showHint); 
    }

    /// <summary>
    /// Bless skills are never allowed on a target here. NPCs are judged by IsEnemyNPC and players
    /// by IsEnemyElsePlayer; any other kind of object gives JUDGE_NOTOK. With showHint, the refusal
    /// reason from IsEnemyElsePlayer is shown as an error notice.
    /// </summary>
    public UEObjectDef.TARGET_JUDGE AttackableJudge(UEObject obj, 
        GNETSKILL.SKILL_TYPE type, bool showHint = false)
    {
        if (null == obj)
        {
            return UEObjectDef.TARGET_JUDGE.JUDGE_INVALID;
        }

        if (GNETSKILL.SKILL_TYPE.TYPE_BLESS == type)
        {
            return UEObjectDef.TARGET_JUDGE.JUDGE_NOTOK;
        }

        UEObject CObjTarget = obj;

        if (null == CObjTarget)
        {
            return UEObjectDef.TARGET_JUDGE.JUDGE_INVALID;
        }

        if (CObjTarget.IsNPC())
        {
            return (IsEnemyNPC(CObjTarget as UENPC) 
                            ? UEObjectDef.TARGET_JUDGE.JUDGE_OK 
                            : UEObjectDef.TARGET_JUDGE.JUDGE_NOTOK);
        }
        else if (CObjTarget.IsPlayer())
        {
            REASON reason;
            bool bEnemy = IsEnemyElsePlayer(CObjTarget as UEElsePlayer, out reason);

            if (showHint)
            {
                switch (reason)
                {
                    case REASON.HOST_IN_SANCTUARY:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_SELF_IN_SANCTUARY"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.ELSE_IN_SANCTUARY:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_ELSE_IN_SANCTUARY"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.HOST_LOW_LEVEL:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_HOST_LOW_LEVEL"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.ELSE_LOW_LEVEL:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_ELSE_LOW_LEVEL"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.ELSE_TEAM_MATE:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_ELSE_TEAM_MATE"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.NOT_ENEMY_CAMP:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_NOT_ENEMY_CAMP"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.PK_LEVEL_WHITE:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_PK_LEVEL_WHITE"), DlgTipMan.MessageType.ERROR);
                        break;
                    case REASON.CHAOSMAZE_PVE_LAYER:
                        UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_CHAOSMAZE_PVE"), DlgTipMan.MessageType.ERROR);
                        break;
                }
            }

            return (bEnemy ? UEObjectDef.TARGET_JUDGE.JUDGE_OK : UEObjectDef.TARGET_JUDGE.JUDGE_NOTOK);
        }

        return UEObjectDef.TARGET_JUDGE.JUDGE_NOTOK;
    }

    /// <summary>
    /// True only when the FSM's current cast skill is nonzero and equals skillId; no cast skill (0)
    /// always gives false.
    /// </summary>
    public bool IsCastingSkill(uint skillId)
    {
        if (0 >= FSM.CurCastSkill || FSM.CurCastSkill != skillId)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the visuals for a skill the server performed. Instant skills play their action right
    /// away on the host and, if present, on its servant and follower, each with its own parameter
    /// object. Other skills go through the FSM perform event and the skill visuals.
    /// </summary>
    public bool DoPerformStateTrans(PERFORM_PARAM param, long idTarget, Vector3 pvCastPos, Vector3 pvMovePos)
    {
        if (UESkill.IsInstant(param.skill.GetEssence()))
        {

            BelraVex.UEEntity entity = null;

            if (param.target > 0)
            {
                if (UENetDef.IsNPCID((long)param.target))
                {
                    UENPC tempNpc = UEGlobal.GetNPC((long)param.target);
                    if (tempNpc != null)
                        entity = tempNpc.GetActiveEntity();
                }
                else if (UENetDef.IsPlayerID((long)param.target))
                {
                    UEPlayer tempPlayer = UEGlobal.GetPlayer((long)param.target);
                    if (tempPlayer != null)
                        entity = tempPlayer.GetActiveEntity();
                }
            }
            UEManaged.SkillATTParam skillparam = new UEManaged.SkillATTParam(entity, pvCastPos);
            PlaySkillAction(param.skill.GetActName(param.nPerform), true, param.skill.GetActTime(), skillparam);
            UEManaged.SkillATTParam skillparam2 = new UEManaged.SkillATTParam(entity, pvCastPos);
            if (Servant != null)
            {
                Servant.PlaySkillAction(param.skill.GetServantActName(param.nPerform), true, param.skill.GetServantActTime(), skillparam2);
            }
            UEManaged.SkillATTParam skillparam3 = new UEManaged.SkillATTParam(entity, pvCastPos);
            if (Following != null)
            {
                Following.PlaySkillAction(param.skill.GetFollowingActName(param.nPerform), true, param.skill.GetFollowingActTime(), skillparam3);
            }

			return true;
        }

        EventParamPerform pEventPerform = FSM.Param.Perform;
        pEventPerform.SetParam(idTarget, pvCastPos, param.iSklLvl, param.nPerform, param.iPerfTime,
            param.wChargeTime, param.wChargeMax, param.nPerfCycleCount, pvMovePos, param.skill);

        if (null == pEventPerform)
        {
            return false;
        }

        FSM.SkillVisual.ShowSkillVisual(pEventPerform);

        FSM.OnEvent(EVENT_ID.EVENT_PERFORM);

        return true;
    }

    /// <summary>
    /// Applies a hit on the host: HP goes down with a floor of 0, damage is displayed, the skill
    /// handler and interactor list are told, the attacker plays the victim effect, and the attacker
    /// is remembered for counter-attack targeting. The interactor flag is true only when the
    /// attacker is the current duel opponent.
    /// </summary>
    public void OnCmd_ObjectBeAttacked(UEGSS2CObjBeAttacked cmd)
    {
        CurHP -= (int)cmd.damage;
        if (CurHP < 0)
        {
            CurHP = 0;
        }

        UEObjectUtil.ShowDamageInfo((long)cmd.attacker, CID, (int)cmd.damage, (int)cmd.flags);

        if (null != skillHandeler)
        {
            skillHandeler.OnAttackDamage(cmd.attacker, cmd.victim, (int)cmd.damage);
        }

        if (null != UEGlobal.GetHostInteratorMan())
        {
            bool flag = ((DuelInfo.DuelState == UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL)
                                    && (DuelInfo.DuelTarget == cmd.attacker));

            UEGlobal.GetHostInteratorMan().AddInterator((long)cmd.attacker, INTERACT_TYPE.ATTACK_HOST, flag);
        }

        UESkill effectSkill = UESkill.CreateSkill(cmd.skill);
        if (null != effectSkill)
        {
            BelraVex.UEActorEntity actor = GetActiveEntity();
            effectSkill.SetParam(cmd.actAni);
            effectSkill.SetCurrProcessIndex(cmd.attack_stage);
            if (UENetDef.IsPlayerID((long)cmd.attacker))
            {
                UEPlayer pPlayer = UEGlobal.GetPlayerMan().GetPlayer((long)cmd.attacker);
                if (null != pPlayer)
                {
                    pPlayer.PlayAtt(effectSkill.GetVictimActName(), actor);
                }
            }
            else if (UENetDef.IsNPCID((long)cmd.attacker))
            {
                UENPC pNPC = UEGlobal.GetNPC((long)cmd.attacker);
                if (null != pNPC)
                {
                    pNPC.PlayAtt(effectSkill.GetVictimActName(), actor);
                }
            }
            else if (UENetDef.IsSubObjID((long)cmd.attacker))
            {
                UESubObj pSubObj = UEGlobal.GetSubObj((long)cmd.attacker);
                if (null != pSubObj)
                {
                    pSubObj.PlayAtt(effectSkill.GetVictimActName(), actor);
                }
            }
        }

        // A sub-object is credited to its owner, and only when it has one (ownerID above 0). Any
        // other attacker is remembered directly.
        if (UENetDef.IsSubObjID((long)cmd.attacker))
        {
            UESubObj pSubObj = UEGlobal.GetSubObj((long)cmd.attacker);
            if (null != pSubObj)
            {
                //目前伤害自己的tentacles忽略，不拉近距离放大显示人物
                if (pSubObj.ObjInfo.ownerID > 0)
                {
                    SetLatestAttacker(pSubObj.ObjInfo.ownerID);
                }
            }
        }
        else
        {
            SetLatestAttacker((long)cmd.attacker);
        }
    }

    /// <summary>
    /// An NPC counts as an enemy only if it can be attacked and shares at least one bit with
    /// EnemyCampMask; null gives false.
    /// </summary>
    public bool IsEnemyNPC(UENPC npc)
    {
        if (null == npc)
        {
            return false;
        }

        if (!npc.CanBeAttacked())
        {
            return false;
        }

        if(0==(EnemyCampMask & npc.CampMask))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reports whether an action is allowed in the host's current state. Each case lists the states
    /// that block it. Dead and path-moving block every case except USEITEM; mounting also needs the
    /// host out of combat and combat-ready; hugging adds not mounted. Unknown values give true.
    /// </summary>
    public bool CanDo(CANDO_WORK work)
    {
        bool bRet = true;
        switch (work)
        {
            case CANDO_WORK.MOVETO:
                //死亡，拉人 返回false
                if (IsDead() || IsIdle() || IsRoot() || IsPathMoving() || (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)||IsInParade() 
                    || isMultiMountTaker() || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction()))
                {
                    bRet = false;
                }
                break;
            case CANDO_WORK.USEITEM:
                break;
            case CANDO_WORK.CASTSKILL:
                if (IsDead() || IsPathMoving() || (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED) || 
                        (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG) || MountID > 0 || IsInParade() 
                        || isRidingMultiMountWithOther() || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction()))
                {
                    bRet = false;
                }
                break;
            case CANDO_WORK.AUTOMOVE:
                if (IsDead() || IsIdle() || IsRoot() || IsPathMoving() || (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)||IsInParade()
                    || isMultiMountTaker() || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction()))
                {
                    bRet = false;
                }
                break;
            case CANDO_WORK.MOUNT:
                if (IsDead() || IsIdle() || IsRoot() || IsPathMoving() || (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED) || 
                        (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG) || Fighting || PrepareFighting || IsInParade()
                        || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction()))
                {
                    bRet = false;
                }
                break;
            case CANDO_WORK.GATHER:
                if (IsDead() || IsIdle() || IsRoot() || IsPathMoving() || (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED) || 
                        (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG) || IsInParade() || isRidingMultiMountWithOther()
                        || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction())) //采集判断，有些状态做不了)
                {
                    bRet = false;
                }
                break;
            case CANDO_WORK.HUG:
                if (IsDead() || IsIdle() || IsRoot() || IsPathMoving() || BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED || 
                        (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG) || Fighting || PrepareFighting || MountID > 0 || IsInParade()
                        || isRidingMultiMountWithOther() || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction()))
                {
                    bRet = false;
                }
                break;
            case CANDO_WORK.DUEL:
                if (IsDead() || IsPathMoving() || BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED || BindMode == UEPlayerDef.BIND_MODE.BIND_HUG
                    || IsInParade() || isRidingMultiMountWithOther() || (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction()))
                {
                    bRet = false;
                }
                break;
            default:
                break;
        }
        return bRet;
    }

    /// <summary>
    /// True only when the FSM's current state is the wedding parade state.
    /// </summary>
    public bool IsInParade()
    {
        if (FSM != null && FSM.curState != null && FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE)
            return true;

        return false;
    }

    /// <summary>
    /// A blocked state is reported first, as MRC_INVALID_STATE; the combat check comes after it.
    /// </summary>
    public MRC_TYPE CheckMountCondition()
    {
        if (!this.CanDo(UEHostPlayer.CANDO_WORK.MOUNT))
        {
            return MRC_TYPE.MRC_INVALID_STATE;
        }

        //战斗中不能骑乘
        if (Fighting)
        {
            return MRC_TYPE.MRC_COMBAT_DISABLED;
        }

        return MRC_TYPE.MRC_SUCCESS;
    }

    /// <summary>
    /// Turns a server skill-move into a controlled move. Type 0 moves backward and anything else
    /// forward; a height of 0 or less moves in a straight line and a positive one jumps. For
    /// example, a 1000 ms jump gives downTime 0.8 s and upTime 0.32 s; with height 2, gravityUp = 4
    /// / 0.1024 = 39.06 and the start speed is 12.5.
    /// </summary>
    public void OnCmdSkillMoveNotify(UEGSS2CSkillMoveNotify cmd)
    {
        UESkillVisual.MoveParam param = new UESkillVisual.MoveParam();
        param.moveSrcType = UESkillVisual.MoveSourceType.CONTROLLED;
        if (0 == cmd.type)
        {
            param.moveDir = UESkillVisual.MoveDir.backward;
        }
        else
        {
            param.moveDir = UESkillVisual.MoveDir.forward;
        }

        if (cmd.height <= 0.0f)
        {
            param.moveType = UESkillVisual.MoveType.LINEAR;
        }
        else
        {
            param.moveType = UESkillVisual.MoveType.JUMP;
        }

        param.moveCnt.period = (uint)cmd.duration;

        float fSeconds = (cmd.duration * 0.001f);
        param.downTime = UnityEngine.Mathf.Max(0f, cmd.duration * 0.001f - 0.2f);

        param.fromPos = GetPos();
        param.toPos = cmd.pos;
        param.lastRealPos = param.fromPos;

        param.moveDirH = param.toPos - param.fromPos;
        param.moveDirH.y = 0.0f;

        // Horizontal speed is the flat distance over the duration in seconds: 5 units over 1000 ms
        // gives 5 units per second. The direction is normalised only after its length has been
        // used.
        param.speedH = param.moveDirH.magnitude / fSeconds;
        param.moveDirH.Normalize();
        if (param.moveType == UESkillVisual.MoveType.JUMP)
        {
            param.upTime = param.downTime * 0.4f;
            float floatTime = param.downTime * 0.4f;

            param.maxHeight = cmd.height;
            param.gravityUp = (param.maxHeight * 2) / (param.upTime * param.upTime);
            param.speedVStart = param.gravityUp * param.upTime;

            param.gravityDown = (param.maxHeight * 2) / (floatTime * floatTime);
            // The float part is what is left of downTime after the 40% fall share: 0.8 - 0.32 =
            // 0.48 s in the example above.
            param.floatTime = param.downTime - floatTime;
        }
        FSM.SkillVisual.PlayMoveParam(param);
    }

    /// <summary>
    /// Places the host at the revive position. If it was dead, bit 0 of States is cleared; if the
    /// FSM is also in the dead state, it switches to stand and the death screen effect turns off. A
    /// living host only moves.
    /// </summary>
    public void Revive(UEGSS2CPlayerRevive cmd)
    {
        SetPos(cmd.pos);

        UEHostState curState = FSM.curState as UEHostState;

        UseGroundNormal = false;

        //新创角色落地
        if (!IsDead())
        {
            return;
        }

        States &= (~((ulong)1));
        DieInSight = false;

        if (null == curState || curState.idState != STATE_ID.STATE_DEAD)
        {
            return;
        }

        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);

        UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
        if (null != imageEffect)
        {
            imageEffect.SetDeadEffect(false);
        }
    }

    //停止释放技能命令的处理
    public void OnGSCmdStopSkill(UEGSS2CStopSkill cmd)
    {
        UEShortcutMan.Get().SetShortcutTime(cmd.idSkill, false);

        UEHostStateEnchant pEnchantState = FSM.GetCurStateAs_Enchant();
        if (null != pEnchantState)
        {
            uint skillFaceToEnemyTime = 3000;
            long idTarget = GetSelTarget();
            if (UENetDef.IsNPCID((long)idTarget))
            {
                UENPC tempNPC = UEGlobal.GetNPC(idTarget);
                if (tempNPC != null && tempNPC.IsBoss())
                    skillFaceToEnemyTime *= 2;
            }
            LockFaceTo(idTarget, skillFaceToEnemyTime);
        }
        FSM.CurCastSkill = 0;
        FSM.OnEvent(EVENT_ID.EVENT_INTERRUPT_SKILL);

        if (QTEMan.lastSendQTESkillId == cmd.idSkill)
        {
            if (InQTEState)
            {
                QTEMan.ShowQTE();
            }
        }

        DlgSkillSequence skillSequence = UEGlobal.GetUIMan().GetDialog<DlgSkillSequence>();
        if (null != skillSequence && skillSequence.IsShow())
        {
            skillSequence.StopSkill(cmd.idSkill);
        }

        UEProgressMan progressMan = UEGlobal.GetProgerssMan();
        if (null != progressMan)
        {
            progressMan.Hide(UEProgressMan.DlgProgressType.Skill);
        }
    }

    /// <summary>
    /// Leaves dir unchanged when there is no selected target; otherwise writes the target position
    /// minus the host position, not normalised.
    /// </summary>
    public void Get3DDirToTarget(ref Vector3 dir)
    {
        UEObject targetObj = UEGlobal.GetObject(GetSelTarget());
        if (null == targetObj)
        {
            return;
        }

        dir = targetObj.GetPos() - GetPos();
    }

    /// <summary>
    /// Runs every Tick. Unless a cure is already going on either way, it sends a cure request for
    /// any friend the player manager reports as curable.
    /// </summary>
    private void CheckCureFriendPlayer()
    {
        if (CureParam.isBeingCured || CureParam.isCuringOther)
        {
            return;
        }

        UEPlayerMan pPlayerMan = UEGlobal.GetPlayerMan();
        if (pPlayerMan == null)
            return;
        UEElsePlayer friendPlayer = pPlayerMan.GetCanCureFriendPlayer();
        if (null == friendPlayer)
        {
            return;
        }

        UEC2SCmd.CmdCureFriendPlayer(friendPlayer.CID);
    }

    /// <summary>
    /// Shows the hint for check value 32, 64 or 256. The same value repeats only once
    /// mCntGatherHint is full, while a different value shows at once. Other values do nothing and
    /// leave the throttle state as it is.
    /// </summary>
    private void HintGatherCheckRet(uint checkret)
    {
        if (mCntGatherHint.IsFull() || checkret != mCurGatherHint)
        {
            string str = null;
            switch (checkret)
            {
                case 32:
                    {
                        str = UEGlobal.GetString("GATHER_CHECK_TEAM");
                    }
                    break;
                case 64:
                    {
                        str = UEGlobal.GetString("GATHER_CHECK_TEAM_LEADER");
                    }
                    break;
                case 256:
                    {
                        str = UEGlobal.GetString("GATHER_CHECK_HOME_GIFT_HOSTPLAYER");
                    }
                    break;
                default:
                    break;
            }

            if (!string.IsNullOrEmpty(str))
            {
                UEGlobal.ShowNotify(str, DlgTipMan.MessageType.ERROR);
                mCurGatherHint = checkret;
                mCntGatherHint.Reset(false);
            }
        }
    }

    /// <summary>
    /// Runs the automatic gather cycle in three phases. An ongoing gather stops once the mine is
    /// gone or beyond its stop distance. A pending mine is checked again and gathered after
    /// cntStart fills. Otherwise, when CanDo allows gathering, the nearest gatherable mine becomes
    /// pending.
    /// </summary>
    private void CheckGatherMine(uint deltime)
    {
        if (GatherParam.isGathering)
        {
            UEMatterMine mine = UEGlobal.GetMatter(GatherParam.midGathering) as UEMatterMine;
            if (null == mine || mine.DistToHost > mine.MineConf.stop_gather_dist)
            {
                GatherParam.Reset();
            }

            return;
        }

        if (GatherParam.midToGather > 0)
        {
            // The pending phase searches with bits 32 and 64 cleared from the mask, while the
            // discovery phase below also clears 256.
            UEMatterMine mine = (null == UEGlobal.GetMatterMan() ? null :
                                    UEGlobal.GetMatterMan().FindNearestGatherableMine(false, ~(32u | 64u)));
            if (null == mine)
            {
                GatherParam.Reset();
                GatherParam.midToGather = 0;
                return;
            }

            // Each of 32, 64 and 256 is checked on its own, so the first failing condition decides
            // the hint shown, and the pending mine is dropped.
            uint checkret = mine.GatherCheck(false, 32u);
            if (0 != checkret)
            {
                GatherParam.Reset();
                GatherParam.midToGather = 0;
                HintGatherCheckRet(32u);
                return;
            }

            checkret = mine.GatherCheck(false, 64u);
            if (0 != checkret)
            {
                GatherParam.Reset();
                GatherParam.midToGather = 0;
                HintGatherCheckRet(64u);
                return;
            }

            checkret = mine.GatherCheck(false, 256u);
            if (0 != checkret)
            {
                    GatherParam.Reset();
                    GatherParam.midToGather = 0;
                    HintGatherCheckRet(256u);
                    return;
            }

            // If the nearest mine is no longer the one chosen earlier, the pending gather is
            // dropped without a hint.
            if (mine.MID != GatherParam.midToGather)
            {
                GatherParam.Reset();
                GatherParam.midToGather = 0;
                return;
            }
                


            // cntStart counts how long the pending mine has stayed valid; the gather command is
            // sent only once it is full.
            GatherParam.cntStart.IncCounter(deltime);

            if (GatherParam.cntStart.IsFull())
            {
                UEC2SCmd.CmdGatherMatter(mine.MID, mine.MineConf.taskID, mine.MineConf.taskID2);
                GatherParam.Reset();
            }
        }
        else if (CanDo(CANDO_WORK.GATHER))
        {
            UEMatterMine mine = (null == UEGlobal.GetMatterMan() ? null :
                                    UEGlobal.GetMatterMan().FindNearestGatherableMine(false,
                                                    ~(32u | 64u | 256u)));
            if (null != mine)
            {
                uint checkret = mine.GatherCheck(false, 32u);
                if (0 != checkret)
                {
                    GatherParam.Reset();
                    GatherParam.midToGather = 0;
                    HintGatherCheckRet(32u);
                    return;
                }

                checkret = mine.GatherCheck(false, 64u);
                if (0 != checkret)
                {
                    GatherParam.Reset();
                    GatherParam.midToGather = 0;
                    HintGatherCheckRet(64u);
                    return;
                }
                
                checkret = mine.GatherCheck(false, 256u);
                if (0 != checkret)
                {
                    GatherParam.Reset();
                    GatherParam.midToGather = 0;
                    HintGatherCheckRet(256u);
                    return;
                }
                GatherParam.midToGather = mine.MID;
            }
        }

    }

    /// <summary>
    /// Gives the cure a fresh counter whose period is the time passed in, after the base class has
    /// recorded the cure.
    /// </summary>
    public override void SetBeingCured(long idDoctor, uint time)
    {
        base.SetBeingCured(idDoctor, time);

        CureParam.cureCnt = new UECounter();
        CureParam.cureCnt.period = time;
    }

    public override void SetCuringDying(long idDying, uint time)
    {
        base.SetCuringDying(idDying, time);

        CureParam.cureCnt = new UECounter();
        CureParam.cureCnt.period = time;
    }

    /// <summary>
    /// Instantiates the loaded target arrow and keeps it across scene loads, like the host object.
    /// A null asset leaves mTargetArrow unset.
    /// </summary>
    void OnTargetArrowLoaded(string name, System.Object arrow)
    {
        if (null != arrow)
        {
            GameObject gArrow = UEMonoTools.Instantiate(arrow as UnityEngine.Object) as GameObject;
            mTargetArrow = gArrow.AddComponent<UETargetArrow>();
            UnityEngine.Object.DontDestroyOnLoad(gArrow);
        }
    }

    void OnTargetSelectEffectLoaded(string name, System.Object effect)
    {
        if (null != effect)
        {
            GameObject gEffect = UEMonoTools.Instantiate(effect as UnityEngine.Object) as GameObject;
            mTargetSelectEffect = gEffect.AddComponent<UETargetSelectEffect>();
            UnityEngine.Object.DontDestroyOnLoad(gEffect);
        }
    }

    /// <summary>
    /// Applies the visibility and position that SetNavMarkShow stored, so a request made before the
    /// asset finished loading still takes effect.
    /// </summary>
    void OnNavMarkLoaded(string name, System.Object navMark)
    {
        if (null != navMark)
        {
            mNavMark = UEMonoTools.Instantiate(navMark as UnityEngine.Object) as GameObject;
            UnityEngine.Object.DontDestroyOnLoad(mNavMark);
            mNavMark.SetActive(mIsShowNavMark);
            mNavMark.transform.position = mPosNavMark;
        }
    }

    /// <summary>
    /// Keeps the target arrow and selection effect on the target: at the transform named HH_shenti
    /// when the model has one, otherwise at the object position. With no target, the arrow plays
    /// its "none" animation once and then hovers 1.5 units above the host along the camera's up
    /// direction. A target change plays the enter or exit animation.
    /// </summary>
    private void UpdateTargetArrow(long targetId)
    {
        if (null != mTargetArrow)
        {
            UEObject pTargetObj = UEGlobal.GetObject(targetId);
            if (null != pTargetObj)
            {
                BelraVex.UEActorEntity pTargetActorEntity = pTargetObj.GetActiveEntity();
                if (null != pTargetActorEntity)
                {
                    Transform transHost = pTargetActorEntity.GetModelTransform("HH_shenti");
                    if (null != transHost)
                    {
                        mTargetArrow.transform.position = transHost.position;
                        if (null != mTargetSelectEffect)
                        {
                            mTargetSelectEffect.transform.position = transHost.position;
                        }
                    }
                    else
                    {
                        mTargetArrow.transform.position = pTargetObj.GetPos();
                        if (null != mTargetSelectEffect)
                        {
                            mTargetSelectEffect.transform.position = pTargetObj.GetPos();
                        }
                    }
                    // After its enter animation the selection effect is switched off; a target
                    // change switches it on again further down.
                    if (null != mTargetSelectEffect && !mTargetSelectEffect.IsPlayingEnter())
                    {
                        mTargetSelectEffect.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (!mTargetArrow.IsPlaySelectNone())
                {
                    mTargetArrow.PlayNone();
                }
                else
                {
                    BelraVex.UEActorEntity pHostEntity = GetActiveEntity();
                    if (null != pHostEntity)
                    {
                        Transform trans = pHostEntity.GetModelTransform("HH_shenti");
                        BelraVex.UECamera pUECamera = UEGlobal.GetCamera();
                        if (null != trans && null != pUECamera && null != pUECamera.CameraMain)
                        {
                            mTargetArrow.transform.position = trans.position + pUECamera.CameraMain.transform.up * 1.5f;
                        }
                    }
                }

                return;
            }

            if (targetId != mTargetArrow.GetCurTargetID())
            {
                if (targetId > 0)
                {
                    mTargetArrow.PlayEnter();
                    if (null != mTargetSelectEffect)
                    {
                        mTargetSelectEffect.gameObject.SetActive(true);
                        mTargetSelectEffect.PlayEnter();
                    }
                }
                else
                {
                    mTargetArrow.PlayExit();
                }
                mTargetArrow.SetCurTargetID(targetId);
            }
            else if (FSM.SkillVisual.IsCurSkillValid())
            {
                mTargetArrow.SetHostAttackingFlag(true);
            }
            else
            {
                mTargetArrow.SetHostAttackingFlag(false);
            }
        }
    }

    /// <summary>
    /// Decides whether another player is hostile, checking rules in a fixed order where the first
    /// match decides: duel opponent, sanctuary, dungeon type, league war, ChaosMaze layer, team,
    /// camp battle, level 30 floor, same league, free PvP, then PK rules. For example, a level 35
    /// host facing a level 25 player outside these special cases gets ELSE_LOW_LEVEL.
    /// </summary>
    public bool IsEnemyElsePlayer(UEElsePlayer elseplayer, out REASON reason)
    {
        reason = REASON.NONE;

        if (null == elseplayer)
        {
            return false;
        }

        long idElseplayer = elseplayer.CID;
        // An active duel opponent counts as hostile before any other rule, even inside a
        // sanctuary.
        if (DuelInfo.DuelState == UEPlayer.DUEL_INFO.DUEL_STATE.STATE_IN_DUEL && DuelInfo.DuelTarget == idElseplayer)
            return true;
        else if (InSanctuary)
        {
            reason = REASON.HOST_IN_SANCTUARY;
            return false;
        }
        else if (elseplayer.InSanctuary)
        {
            reason = REASON.ELSE_IN_SANCTUARY;
            return false;
        }

        UEDungeon pDungeon = UEGlobal.GetDungeon();
        if (pDungeon != null)
        {
            //竞技场
            if (pDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3)
            {
                // In the 3v3 arena and in BATTLE only camp bits decide; chaos war and transform
                // maps count every player as hostile.
                if ((EnemyCampMask & elseplayer.CampMask) > 0)
                {
                    return true;
                }
                else
                {
                    reason = REASON.NOT_ENEMY_CAMP;
                    return false;
                }
            }
            else if (pDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE)
            {
                // 阵营战中不需要判断敌对玩家，这样就不用要求玩家需要在一个阵营这样的条件
                if ((EnemyCampMask & elseplayer.CampMask) > 0)
                {
                    return true;
                }
                else
                {
                    reason = REASON.NOT_ENEMY_CAMP;
                    return false;
                }
            }
            else if (pDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR)
            {
                return true;
            }
            // 变身地图不能有PK值的限制,否则选中会麻烦
            else if (pDungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM)
            {
                return true;
            }
        }

        // When both are in a league war, only membership of the same league (both ids above 0)
        // protects a player.
        if (IsInLeagueWarState() && elseplayer.IsInLeagueWarState())
        {
            //对方和自己同一帮派，不能打
            if (GetLeagueID() > 0 && elseplayer.GetLeagueID() > 0 && GetLeagueID() == elseplayer.GetLeagueID())
            {
                reason = REASON.NOT_ENEMY_CAMP;
                return false;
            }
            return true;
        }

        if (UEPlayerUtil.IsHostInChaosMazePvPMap())
        {
            return true;
        }
        if (UEPlayerUtil.IsHostInChaosMazePvEMap())
        {
            reason = REASON.CHAOSMAZE_PVE_LAYER;
            return false;
        }

        sbyte pkmask = GetCurPKMask();
        // Team members are protected unless the host's PK mask has the team bit set.
        if ((0 == (pkmask & UENetDef.PVP_MASK.PVPMASK_TEAM)) && 
            Team != null && Team.IsContainMember(elseplayer.CID))
        {
            reason = REASON.ELSE_TEAM_MATE;
            return false;
        }
        
        UECampBattleMan pCampBattleMan = UEGlobal.GetCampBattleMan();
        if (null != pCampBattleMan && pCampBattleMan.IsInCampBattleMap())
        {
            UECampBattleMan.CAMP_ENUM selfcamp = UECampBattleMan.GetHostPlayerCamp();
            UECampBattleMan.CAMP_ENUM elsecamp = UECampBattleMan.GetElsePlayerCamp(elseplayer);
            // In a camp battle map a player in another camp is hostile and one in the same camp is
            // not; this refusal sets no reason.
            if (selfcamp != elsecamp)
            {
                return true;
            }

            return false;
        }
       
        if (Level < 30)
        {
            reason = REASON.HOST_LOW_LEVEL;
            return false;
        }
        else if (elseplayer.Level < 30)
        {
            reason = REASON.ELSE_LOW_LEVEL;
            return false;
        }
        else if (GetLeagueID() > 0 && elseplayer.GetLeagueID() > 0
                         && (GetLeagueID() == elseplayer.GetLeagueID()))
        {
            reason = REASON.NOT_ENEMY_CAMP;
            return false;
        }
        else if (InFreePVP)
        {
            return true;
        }
        //非红名且对方不是白名杀手
        else if (0 == (pkmask & UENetDef.PVP_MASK.PVPMASK_WHITE)
                    && 0 == elseplayer.PKLevel
                    && !elseplayer.isInvader())
        {
            reason = REASON.PK_LEVEL_WHITE;
            return false;
        }
        else if (elseplayer.isInvader() && 0 == (pkmask & UENetDef.PVP_MASK.PVPMASK_RED))
        {
            reason = REASON.PK_LEVEL_INVADER;
            return false;
        }
        else if (0 == (pkmask & UENetDef.PVP_MASK.PVPMASK_RED) && 0 < elseplayer.PKLevel)
        {
            reason = REASON.PK_LEVEL_RED;
            return false;
        }

        return true;
    }

    public sbyte GetCurPKMask()
    {
        return mPkMask;
    }

    public void SetPkMask(sbyte mask)
    {
        mPkMask = mask;
    }

    //获取武器ID，（目前的实现是存在空手的武器格子，可空手攻击）
    public uint GetWeaponID(bool includeChanged = false)
    {
        uint weaponId = Equips[(int)ITEM_DEF.FORCE_TYPE_WEAPONR];
        if (includeChanged && null != ChangedShapeConf &&
            0 == ChangedShapeConf.transform_type && 0 < ChangedShapeConf.weapon_id)
        {
            weaponId = ChangedShapeConf.weapon_id;
        }

        return weaponId;
    }

    /// <summary>
    /// Checks in order: profession, gender, level, then gem and soul-star limits against the
    /// equipment that would be replaced; the first failure is returned, and OK when all pass.
    /// </summary>
    public UEIvtrEquip.EQUIP_STATE CanUseEquipment(UEIvtrEquip item)
    {
        if (null == item)
        {
            return UEIvtrEquip.EQUIP_STATE.ERROR;
        }

        if (null == item)
        {
            return UEIvtrEquip.EQUIP_STATE.ERROR;
        }

        if (!item.CanEquippedToProf(Profession))
        {
            return UEIvtrEquip.EQUIP_STATE.PROF;
        }

        if (!item.CanEquippedToGender(Gender))
        {
            return UEIvtrEquip.EQUIP_STATE.GENDER;
        }

        if (Level < item.GetLevelRequirement())
        {
            return UEIvtrEquip.EQUIP_STATE.LEV;
        }

        UEIvtrEquip dstEquip = UIUtility.GetDestEquip(item);
        if (null != dstEquip)
        {
            // The new item must have at least as many slots as the gems set in the item it
            // replaces, and a soul-star limit at least as high as that item's.
            if (dstEquip.GetNowGemNum() > item.GetSlotNum())
            {
                return UEIvtrEquip.EQUIP_STATE.LESS_GEM_SLOT;
            }

            if ((long)dstEquip.GetInlaySoulStar() > item.SoulStarLimit)
            {
                return UEIvtrEquip.EQUIP_STATE.LESS_SOUL_STAR;
            }
        }

        return UEIvtrEquip.EQUIP_STATE.OK;
    }

    /// <summary>
    /// Stores the effect level and marks each equipment slot whose item template differs from what
    /// is worn. For example, a change in slot 3 sets bit 8 (1 &lt;&lt; 3). Bits already pending are
    /// OR'd back in, so they stay marked until something else clears the mask.
    /// </summary>
    public void UpdateEquipSkins(int effectLvl)
    {
        SetServerEffectLv(effectLvl);

        UEInventory pInvEquips = UEGlobal.GetHostEquipment();
        if (null == pInvEquips)
        {
            return;
        }

        uint muNewMask = mNewEquipMask;
        mNewEquipMask = 0;
        for (int i = 0; i < (int)ITEM_DEF.FORCE_TYPE_MAX; ++i)
        {
            mNewEquips[i] = 0;

            UEIvtrItem pEquip = pInvEquips.GetItem(i);
            mNewEquips[i] = (null == pEquip ? 0 : pEquip.Tid);
            if (Equips[i] != mNewEquips[i])
            {
                mNewEquipMask |= ((uint)1 << i);
            }
        }

        mNewEquipMask |= muNewMask;

        BelraVex.UELogMan.LogMsg(string.Format("UpdateEquipSkins mask {0}", mNewEquipMask), BelraVex.LoggerFile.LF_DEFAULT);
    }

    public void OnPlayerChangeLine_Re()
    {

    }

    /// <summary>
    /// Matches on both id and end time, so two instances of the same buff with different end times
    /// are different entries.
    /// </summary>
    protected BuffInfo GetBuff(ushort buffid, int endtime)
    {
        for (int i = 0; i < mLstBuffInfo.Count; i++)
        {
            if (mLstBuffInfo[i].id == buffid && mLstBuffInfo[i].endTime == endtime)
                return mLstBuffInfo[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the CONTROL-type buff with the highest priority; ties go to the longer persistTime,
    /// and a full tie keeps the earlier entry. Returns null when there is none.
    /// </summary>
    protected BuffInfo GetSpecialBuff()
    {
        BuffInfo result = null;

        for (int i = 0; i < mLstBuffInfo.Count; i++)
        {
            if (mLstBuffInfo[i].BuffType == BuffInfo.BUFF_TYPE.CONTROL)
            {
                if (result == null)
                    result = mLstBuffInfo[i];
                else if (result.priority < mLstBuffInfo[i].priority)
                    result = mLstBuffInfo[i];
                else if (result.priority == mLstBuffInfo[i].priority && result.persistTime < mLstBuffInfo[i].persistTime)
                    result = mLstBuffInfo[i];
            }
        }

        return result;
    }

    //放入buff显示条表示这个buff为有效buff
    //服务器的buff有效性已经被检查
    // buff添加时，buff的效果从后端通知过来
    public void SetBuff(UEGSS2CObjectBuffNotify cmd)
    {
        bool flag = false;
        List<BuffInfo> listBuff = new List<BuffInfo>();

        bool isShowSpecBtnEffect = false;
        bool updateEffect = false;

        for (int i = 0; i < cmd.count; ++i)
        {
            UEGSS2CObjectBuffNotify.Buff_T T = cmd.buffList[i];
            BuffInfo info = new BuffInfo();
            info.id = T.buff;
            info.level = T.level;
            info.endTime = T.buffEndTime;
            info.persistTime = T.persistTime;
            info.sender = T.sender;
            // Only buffs with an end time above 0 get a counter; its period is persistTime in
            // seconds times 1000, so 3 gives 3000 ms.
            if (info.endTime > 0)
            {
                BuffInfo old = GetBuff(T.buff, T.buffEndTime);
                if (old != null)
                {
                    info.buffCounter = old.buffCounter;
                }
                else
                {
                    info.buffCounter = new UECounter();
                    info.buffCounter.period = (uint)(info.persistTime * 1000);
                    info.buffCounter.Reset(true);
                    info.buffCounter.pause = false;
                }

            }

            flag = false;
            bool IsNewType = true;
            for (int j = 0; j < mLstBuffInfo.Count; j++)
            {
                if (mLstBuffInfo[j].id == T.buff)
                    IsNewType = false;
                if (mLstBuffInfo[j].id == T.buff && mLstBuffInfo[j].endTime == T.buffEndTime)
                {
                    flag = true;
                    info.playedAttID = mLstBuffInfo[j].playedAttID;
                    break;
                }
            }
            // IsNew is true only when no buff with this id existed before, whatever its end time.
            info.IsNew = IsNewType;

            UEBuffLevelShowConfig buffConfig = UEGlobal.GetXmlConfigMan().GetConfig<UEBuffLevelShowConfig>(UEXmlConfigMan.ConfigType.BuffLevelShow);

            SkillExpTypes.SKILL_BUFF skillBuff = UEBuff.GetBuffById(info.id);
            if (!flag)
            {
                if (skillBuff != null)
                {
                    info.icon_id = (int)skillBuff.icon;
                    info.BuffType = (BuffInfo.BUFF_TYPE)skillBuff.debuff;
                    info.Desc = UEBuff.GetBuffDesById(info.id);

                    //表现层buff特效
                    string szAttName = skillBuff.GetAttName();
                    if (!string.IsNullOrEmpty(szAttName))
                    {
                        if (UENetDef.IsPlayerID(T.sender))
                        {
                            UEPlayer pSender = UEGlobal.GetPlayerMan().GetPlayer(T.sender);
                            if (null != pSender)
                            {
                                // 挂BUFF如果有特效，去掉它的角度偏移
                                info.playedAttID = pSender.PlayAtt(szAttName, GetActiveEntity());
                            }
                        }
                        else if (UENetDef.IsNPCID(T.sender))
                        {
                            UENPC pSender = UEGlobal.GetNPC(T.sender);
                            if (null != pSender)
                            {
                                // 挂BUFF如果有特效，去掉它的角度偏移
                                info.playedAttID = pSender.PlayAtt(szAttName, GetActiveEntity());
                            }
                        }
                    }
                }
            }
            else if (skillBuff != null)
            {
                info.icon_id = (int)skillBuff.icon;
                info.BuffType = (BuffInfo.BUFF_TYPE)skillBuff.debuff;
                info.Desc = UEBuff.GetBuffDesById(info.id);
            }

            UEHostUser host = UEGlobal.GetHostUser();
            host.HelpHintMan.OnHelpEvent(8, (int)info.id, info.level);

            listBuff.Add(info);

            //当前是否有炫光提示
            if (!isShowSpecBtnEffect)
            {
                // The first buff listed in the level-show config turns the element dialog's button
                // highlight on; if no buff matches, it is turned off after the loop.
                BuffLevelShowInfo buffcfg = buffConfig.GetBuffBtnShowInfo(info.id);
                if (buffcfg != null)
                {
                    DlgElementPowerShow dlg = UEGlobal.GetUIMan().GetDialog<DlgElementPowerShow>();
                    if (dlg != null)
                        dlg.UpdateBtnEffectShow(true, false);

                    isShowSpecBtnEffect = true;
                }
            }
        }

        DlgLeagueSkill dlgLS = UEGlobal.GetUIMan().GetDialog<DlgLeagueSkill>();
        if (dlgLS != null && dlgLS.IsShow())
        {
            dlgLS.UpdateShow(true);
        }

        if (!updateEffect)
        {
            DlgElementPowerShow dlg = UEGlobal.GetUIMan().GetDialog<DlgElementPowerShow>();
            if (dlg != null)
            {
                dlg.UpdateShowData(0);
            }
        }

        if (!isShowSpecBtnEffect)
        {
            DlgElementPowerShow dlg = UEGlobal.GetUIMan().GetDialog<DlgElementPowerShow>();
            if (dlg != null)
                dlg.UpdateBtnEffectShow(false, false);
        }

        // 清除多余的攻击特殊组件
        for (int i = 0; i < mLstBuffInfo.Count; i++)
        {
            BuffInfo buff = mLstBuffInfo[i];

            bool isBuffExist = true;

            // isBuffExist ends up true when the old entry has no match in the new list, and only
            // then is its attack effect removed.
            for (int j = 0; j < listBuff.Count; j++)
            {
                if (buff.id == listBuff[j].id && buff.endTime == listBuff[j].endTime)
                {
                    isBuffExist = false;
                    break;
                }
            }

            if (isBuffExist)
                BelraVex.BelraVexRoot.UEAttackActionMan.RemoveAttackAction(buff.playedAttID);
        }

        // The old list is replaced only after the comparison above, since that comparison reads
        // both lists.
        mLstBuffInfo = listBuff;
        UpdateShowControlBuff(mLstBuffInfo);
        DlgHostPlayerBuff dlgHBI = UEGlobal.GetUIMan().GetDialog<DlgHostPlayerBuff>();
        if (dlgHBI != null)
            dlgHBI.RefreshBuffUI();
    }

    /// <summary>
    /// Enters or leaves QTE as the server says. A leave notice while not in QTE is ignored.
    /// Entering turns on the QTE screen effect, casts the class's QTE entry skill, builds the QTE
    /// UI and records that skill id for OnGSCmdStopSkill. Leaving only asks the QTE manager to
    /// quit.
    /// </summary>
    public void OnCmdQteNotify(UEGSS2CPlayerQTENotify cmd)
    {
        if (!cmd.isEnter && !InQTEState)
        {
            return;
        }

        InQTEState = cmd.isEnter;
        BreakBossID = cmd.boss_id;
        if (InQTEState)
        {
            //设置角色特效
            UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
            if (null != imageEffect)
            {
                imageEffect.SetQTEEffect(true);
            }

            //释放进入QTE的技能，时间放在实际的QTE面板生成
            if (null != skillHandeler && null != mCharacterClassConf)
            {
                skillHandeler.CastSkill(mCharacterClassConf.qte_enter_skill_id, true);
            }

            //生成QTEUI
            if (null != QTEMan)
            {
                QTEMan.CreateUI();
                QTEMan.lastSendQTESkillId = mCharacterClassConf.qte_enter_skill_id;
            }
        }
        else
        {
            QTEMan.QuitQTE();
        }
    }

    /// <summary>
    /// Turns the QTE screen effect off and closes the QTE manager; OnJumpToInst calls this on a map
    /// change.
    /// </summary>
    public void DoRealQuitQTE()
    {
        UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
        if (null != imageEffect)
        {
            imageEffect.SetQTEEffect(false);
        }

        QTEMan.Close();
    }

    /// <summary>
    /// Money gain uses a gold tone, any bubble with the block flag set uses yellow, and every other
    /// bubble uses red.
    /// </summary>
    protected override UnityEngine.Color GetBubbleTextColor(UEBubbleDecalList.BUBBLE_TYPE type)
    {
        if (type == UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_GAIN_MONEY)
            return new UnityEngine.Color32(255, 195, 0, 255);
        if ((type & UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BLOCK) != 0)
            return UnityEngine.Color.yellow;

        return new UnityEngine.Color32(237, 34, 34, 255);
    }

    /// <summary>
    /// Starts automatic navigation to a position. With checkInInstance it refuses in a home
    /// instance or any instance. It also refuses while carrying a passenger, when leaving a
    /// ChaosMaze map, or when entering one from outside. A destination of -1 means the current map.
    /// On a found path, the instruction (UNKNOWN when none is given) is stored on the FSM and the
    /// auto-move event starts.
    /// </summary>
    public bool NavToPos(Vector3 destPos, int destInstanceID = -1, UEHostInstr instr = null, bool checkInInstance = false, bool showNotify = true, bool isClickMap = false)
    {
        if (checkInInstance)
        {
            UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
            if (null != homeMan && homeMan.IsInHomeInstance())
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_CLICK_COORD_NOT_ALLOWED_IN_HOMELAND"), DlgTipMan.MessageType.ERROR);
                }

                return false;
            }

            if (UEPlayerUtil.IsHostInInstance())
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_CLICK_COORD_NOT_ALLOWED_IN_INSTANCE"), DlgTipMan.MessageType.ERROR);
                }

                return false;
            }
        }

        if (PlayerMan == null)
            return false;

        //如果是双人坐骑带着其他玩家，不允许寻路
        if (isMultiMountTaker())
        {
            return false;
        }

        int curInstanceID = PlayerMan.masterWorld.InstanceID;

        if (destInstanceID < 0)
        {
            destInstanceID = curInstanceID;
        }

        if (curInstanceID != destInstanceID && UEPlayerUtil.IsHostInChaosMazeMap())
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_NAV_FORBID"),DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        if (curInstanceID != destInstanceID && UEPlayerUtil.IsChaosMazeMapId(destInstanceID) && !UEPlayerUtil.IsChaosMazeMapId(curInstanceID))
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GENERLA_NAV_FORBID_TARGET"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        if (UEGlobal.GetAutoMoveAgent() != null && UEGlobal.GetAutoMoveAgent().FindPathToPos(curInstanceID, UEGlobal.GetHostPlayer().GetPos(), destInstanceID, destPos, showNotify))
        {
            if (instr == null)
            {
                instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_UNKNOWN, UEHostInstr.WAIT_TYPE.WAIT_TIME, 0);
            }

            instr.targetPos = destPos;
            instr.destInstanceID = destInstanceID;
            instr.isClickMap = isClickMap;

            FSM.AfterMoveInstr = instr;

            UEGlobal.GetHostPlayer().FSM.OnEvent(EVENT_ID.EVENT_HP_AUTOMOVE);

            return true;
        }
        else
        {
            return false;
        }
    }

    protected override void TickPateText()
    {
        base.TickPateText();
        if (HeadDlgMan != null && UEGlobal.GetConfig().DebugSet.showState)
        {
            HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.State, FSM.curState.idState.ToString());
        }

        UERobot pRobot = UEGlobal.GetRobot();
        // The robot's head icon is added while the robot runs and removed when it stops, and the
        // field remembers it so it is added only once.
        if (pRobot != null && pRobot.IsRunning())
        {
            if (null == mRobotSp)
            {
                mRobotSp = AddHeadSP("map_autofight_ico");
            }
        }
        else
        {
            if (null != mRobotSp)
            {
                DeleteHeadSp(mRobotSp);
                mRobotSp = null;
            }
        }
    }

    /// <summary>
    /// Name colour for the host, in order of precedence: 3v3 arena, BATTLE camp bits, chaos war or
    /// its green state, camp battle colour, PK level above 0, invader, then the default colour 5.
    /// </summary>
    public override UnityEngine.Color32 GetNameColor()
    {
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (null != dungeon && dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (null != hostPlayer)
                return UEUtility.GetObjectNameColor(5);
        }

        if (null != dungeon && dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.BATTLE)
        {
            if ((CampMask & 32) != 0)
            {
                // green color
                return UEUtility.GetObjectNameColor(11);
            }
            else if ((CampMask & 16) != 1)
            {
                // red color
                return UEUtility.GetObjectNameColor(12);
            }
        }

        if (null != dungeon && dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.CHAOS_WAR)
        {
            return UEUtility.GetObjectNameColor(11);
        }

        if ((States & (ulong)UENetDef.PROPERTY_STATES_MASK.STATE_CHAOS_WAR_GREEN) != 0)
        {
            return UEUtility.GetObjectNameColor(11);
        }

        UECampBattleMan pCampBattleMan = UEGlobal.GetCampBattleMan();
        if (null != pCampBattleMan && pCampBattleMan.IsInCampBattleMap())
        {
            return UECampBattleMan.GetCampColor(UECampBattleMan.GetHostPlayerCamp());
        }

        if (PKLevel > 0)
        {
            return UEUtility.GetObjectNameColor(8);
        }

        if (isInvader())
        {
            return UEUtility.GetObjectNameColor(10);
        }

        return UEUtility.GetObjectNameColor(5);
    }

    protected override void UpdatePateName()
    {
        base.UpdatePateName();
        if (null != HeadDlgMan && HeadDlgMan.gameObject.activeInHierarchy)
        {
            HeadDlgMan.SetColor(UEHeadDlgMan.HeadDlgType.Name, GetNameColor());
        }
    }

    /// <summary>
    /// Starts path movement with checkpoint idx from 0 to 4 of the configured path. It leaves the
    /// combat-ready state first, then sends the path-move event and restarts the sample index.
    /// Returns false for a missing config or an index out of range.
    /// </summary>
    public bool StartPathMove(uint tid, int idx)
    {
        PATH_MOVE_CONFIG config = UEDataUtil.GetPathMoveConfig(tid);
        if (null == config || idx < 0 || idx >= 5)
        {
            return false;
        }

        LeavePrepareFighting();

        FSM.GetEventParam().Pathmove.tidConf = tid;
        FSM.GetEventParam().Pathmove.idxChk = idx;
        FSM.OnEvent(EVENT_ID.EVENT_PATHMOVE);

        PathMoveSampleIndex = 0;

        return true;
    }

    /// <summary>
    /// Binds the path walker to the checkpoint's Bezier curve. The checkpoint must be in the
    /// current map and its curve must be marked as a path-move curve; only then is the path move
    /// recorded.
    /// </summary>
    public bool BindBezier(uint tid, int idx)
    {
        UEWorld curWorld = UEGlobal.GetCurWorld();
        if (null == curWorld)
        {
            return false;
        }

        PATH_MOVE_CONFIG config = UEDataUtil.GetPathMoveConfig(tid);
        if (null == config || idx < 0 || idx >= 5
            || config.check_points[idx].mapid != curWorld.InstanceID)
        {
            return false;
        }

        BelraVex.UEScnDataBezier curbezier = curWorld.GetScnData(BelraVex.ScnDataType.SDT_BEZIER,
            config.check_points[idx].path_id) as BelraVex.UEScnDataBezier;
        if (null == curbezier || !curbezier.PathMoveCurve)
        {
            return false;
        }

        if (!PathMoveWalker.BindBezier(curbezier))
        {
            return false;
        }

        SetPathMove(tid, idx);

        return true;
    }

    /// <summary>
    /// Resyncs a path move to a time in milliseconds: binds the curve, restarts the walker and
    /// advances it by time, capped at TotalTime - 1 (9000 against 8000 becomes 7999). The sample
    /// index then becomes the first sample whose time in seconds is at or after the walked time;
    /// for a walker count of 4200 and samples at 2, 4 and 6, that is index 2.
    /// </summary>
    public void CorrectPathMove(uint tid, int idx, int time)
    {
        if (!BindBezier(tid, idx))
        {
            return;
        }

        PATH_MOVE_CONFIG config = UEDataUtil.GetPathMoveConfig(tid);
        if (null == config || idx < 0 || idx >= 5)
        {
            return;
        }

        UEWorld curWorld = UEGlobal.GetCurWorld();
        BelraVex.UEScnDataBezier curbezier = curWorld == null ? null:curWorld.GetScnData(BelraVex.ScnDataType.SDT_BEZIER,
            config.check_points[idx].path_id) as BelraVex.UEScnDataBezier;
        if (null == curbezier)
        {
            return;
        }

        PathMoveSampleIndex = 0;
        PathMoveWalker.StartWalk(false, true);
        if (PathMoveWalker.TotalTime < time)
        {
            //避免文件中记录的时间大于了PathMoveWalker中的总时间
            time = PathMoveWalker.TotalTime - 1;
        }
        PathMoveWalker.Tick((uint)time);

        for (int i = 0; i < curbezier.LstPathMoveSamples.Count; i++)
        {
            //断点的时间
            float fcurTime = curbezier.LstPathMoveSamples[i].Time;
            //当前走过的时间
            float fwalkTime = 0.001f * PathMoveWalker.TimeCnt;

            if (fwalkTime <= (fcurTime + 0.00001f))
            {
                PathMoveSampleIndex = i;
                return;
            }
        }
    }

    /// <summary>
    /// Reports path checkpoints to the server. Each regular call reports at most one sample, once
    /// the walker has passed its time, and advances the index. At the end every sample not yet
    /// reported is sent and the index returns to 0.
    /// </summary>
    public void CheckPathMove(uint deltime, bool end)
    {
        PATH_MOVE_CONFIG config = UEDataUtil.GetPathMoveConfig(PathMoveTID);
        if (null == config)
        {
            return;
        }

        UEWorld curWorld = UEGlobal.GetCurWorld();
        BelraVex.UEScnDataBezier curbezier = curWorld == null ? null:curWorld.GetScnData(BelraVex.ScnDataType.SDT_BEZIER,
            config.check_points[PathMoveIndex].path_id) as BelraVex.UEScnDataBezier;
        if (null == curbezier)
        {
            return;
        }

        if (end)
        {
            // When the index already points at the last sample, only that one is sent; otherwise
            // each remaining index up to the last is sent in order.
            if (PathMoveSampleIndex == (curbezier.LstPathMoveSamples.Count - 1))
            {
                UEC2SCmd.CmdPathMoveCheckPoint(PathMoveSampleIndex);
                PathMoveSampleIndex = 0;
            }
            else
            {
                for (int i = PathMoveSampleIndex; i < curbezier.LstPathMoveSamples.Count; i++)
                {
                    UEC2SCmd.CmdPathMoveCheckPoint(i);
                }

                PathMoveSampleIndex = 0;
            }
            
            return;
        }

        
        if (PathMoveSampleIndex >= 0 && PathMoveSampleIndex < curbezier.LstPathMoveSamples.Count)
        {
            //断点的时间
            float fcurTime = curbezier.LstPathMoveSamples[PathMoveSampleIndex].Time;
            //当前走过的时间
            float fwalkTime = 0.001f * PathMoveWalker.TimeCnt;

            if (fwalkTime > fcurTime && PathMoveSampleIndex <= curbezier.LstPathMoveSamples.Count - 1)
            {
                PathMoveSampleIndex++;
                UEC2SCmd.CmdPathMoveCheckPoint(PathMoveSampleIndex - 1);
            }
        }
    }

    /// <summary>
    /// Asks for confirmation and sends the resurrect request with argument 1 only when OK is
    /// pressed.
    /// </summary>
    public void SimpleRelive()
    {
        DlgMsgBox.DelegateMsgBox dlg = delegate (DlgMsgBox.MB_BUTTON whichBtn, System.Object info1,
                                                        System.Object info2, System.Object info3)
        {
            if(DlgMsgBox.MB_BUTTON.OK == whichBtn)
            {
                UEC2SCmd.UEGSC2SRessurect(1);
            }
        };

        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("RELIVE_CONTENT"), UEGlobal.GetString("RELIVE"), dlg);
	}
    
    /// <summary>
    /// After the base class changes the shape, the transformed shortcut set follows it. Clearing
    /// the shape removes every transformed shortcut; a shape that replaces the bar fills each
    /// general slot from the configured skill macro set.
    /// </summary>
    public override void ChangeShape(uint tid)
    {
        base.ChangeShape(tid);  
      
        if (null == ChangedShapeConf)
        {
            //变身解除时快捷键要恢复
            UEShortcutSet shortcutSetChanged = UEShortcutMan.Get().GetChangedSCSet();

            if (null != shortcutSetChanged)
            {
                shortcutSetChanged.RemoveAllShortcuts();
            }
        }
        else
        {
            //变身时快捷键要变
            if (0 < ChangedShapeConf.is_replace_shortcut_bar)
            {
                UESkillShortcutConfig shortcutConfig = UEGlobal.GetXmlConfigMan().GetConfig<UESkillShortcutConfig>(
                    UEXmlConfigMan.ConfigType.SkillShortcut);
                if (null != shortcutConfig)
                {
                    SkillShortcutSet shortcutSet = shortcutConfig.GetShortcutsetByID((int)ChangedShapeConf.addon_skill_macro);

                    if (null != shortcutSet)
                    {
                        for (int i = (int)UENetDef.ShortcutBar.SLOT_GENERAL0;
                             i < (int)UENetDef.ShortcutBar.NUM_SLOTS; ++i)
                        {
                            UEShortcutMan.Get().CreateChangedSkillShortcut(i, shortcutSet);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has no effect while already prepared. Otherwise it starts the 10000 ms prepare counter,
    /// tells the FSM and starts the fighting music outside instances.
    /// </summary>
    public void EnterPrepareFighting()
    {
        if (false == PrepareFighting)
        {
            PrepareFighting = true;
            CntOutOfFighting.pause = true;
            CntPrepareFighting.pause = false;
            FSM.OnFighingStateChanged();

            if (!UEPlayerUtil.IsHostInInstance() && null != UEGlobal.GetGame().MusicMan)
            {
                UEGlobal.GetGame().MusicMan.PlayMusic(MUSIC_DEF.FIGHTING);
            }
        }
    }

    /// <summary>
    /// Resets both fighting counters and leaves the prepared state, with fighting music stopped
    /// outside instances. It does nothing while the current help info asks for unfolded skills.
    /// </summary>
    public void LeavePrepareFighting()
    {
        if (null != UEGlobal.GetHelpMan() && null != UEGlobal.GetHelpMan().GetCurHelpInfo() && null != UEGlobal.GetHelpMan())
        {
            bool skillUnFold = UEGlobal.GetHelpMan().GetCurHelpInfo().SkillUnFold;
            if (skillUnFold)
                return;
        }

        PrepareFighting = false;
        CntPrepareFighting.pause = true;
        CntPrepareFighting.Reset(false);
        CntOutOfFighting.pause = true;
        CntOutOfFighting.Reset(false);
        FSM.OnFighingStateChanged();

        if (!UEPlayerUtil.IsHostInInstance() && null != UEGlobal.GetGame().MusicMan)
        {
            UEGlobal.GetGame().MusicMan.StopMusic(MUSIC_DEF.FIGHTING);
        }
    }

    /// <summary>
    /// While Fighting, the host is kept combat-ready. When either counter reports its period
    /// elapsed on a tick where Fighting is false, the combat-ready state ends.
    /// </summary>
    private void UpdateHostFighting(uint deltime)
    {
        if (CntPrepareFighting.IncCounter(deltime) || CntOutOfFighting.IncCounter(deltime))
        {
            if (!Fighting && PrepareFighting)
            {
                LeavePrepareFighting();
            }
        }

        if (Fighting)
        {
            EnterPrepareFighting();
        }
    }

    /// <summary>
    /// Shows the wall-hit effect at pos facing along normal, or hides it and resets its placement.
    /// It does nothing until the effect has loaded.
    /// </summary>
    public void PlayMeetWallEffect(bool play, Vector3 pos, Vector3 normal)
    {
        if (null == mMeetWallEffect || !mMeetWallEffect.IsLoaded())
        {
            return;
        }

        if (!play && mMeetWallEffect.Visible)
        {
            mMeetWallEffect.Visible = false;
            mMeetWallEffect.Position = Vector3.zero;
            mMeetWallEffect.Rotation = Quaternion.identity;
            return;
        }
        
        if (play)
        {
            if (!mMeetWallEffect.Visible)
            {
                mMeetWallEffect.Visible = true;
            }

            mMeetWallEffect.Position = pos;
            mMeetWallEffect.Rotation = Quaternion.LookRotation(normal);
        }
    }

    /// <summary>
    /// Cleans up for a teleport. QTE always ends; on an actual map change the host also leaves the
    /// combat-ready state, transport, hugs, a shared mount, furniture, the target, the notice
    /// arrows and the current skill, and is hidden. Clearing isPlayedEnterWorldEffect lets
    /// OnEnterWorld play the arrival effect again.
    /// </summary>
    public void OnJumpToInst(bool instchanged)
    {
        if (InQTEState)
        {
            DoRealQuitQTE();
            InQTEState = false;
        }

        if (instchanged)
        {
            // Leaves the combat-ready state only when out of combat and the main dialog is shown.
            if (PrepareFighting && !Fighting)
            {
                DlgMain mainDlg = UEGlobal.GetUIMan().GetDialog<DlgMain>();
                if (mainDlg != null && mainDlg.IsShow())
                    LeavePrepareFighting();
            }

            SetTransporting(false);

            Visible = false;

            if (BindMode != UEPlayerDef.BIND_MODE.NONE)
            {
                BindBuddy(0);
            }

            if (isRidingMultiMountWithOther())
            {
                MountPet(0, false);
                MountPetForTaker(false, false);
            }

            //切换地图后退出家园交互
            if (furnitureInteract != null && furnitureInteract.isInFurnitureInteraction())
            {
                EndFurnitureInteraction();
            }

            UNSelectTarget();

            if (null != noticeArrowMan)
            {
                noticeArrowMan.Release();
            }

            //地图切换时停掉skillvisual
            //为了不和后端同步数据，此处只调用skillvisual，不等待后端命令
            FSM.SkillVisual.StopSkill(true);
            FSM.SkillVisual.StopSkillMove();

            UEHostStateEnchant enchant = FSM.GetCurStateAs_Enchant();
            if (null != enchant)
            {
                FSM.CurCastSkill = 0;
                FSM.OnEvent(EVENT_ID.EVENT_INTERRUPT_SKILL);
            }

            UEGlobal.GetGameRun().PostMessage((int)GAME_MSG.MSG_EXIT_WORLD, 0, 1, 0, 0, 0);
            isPlayedEnterWorldEffect = false;
        }
    }

    //world's state is loaded, can be use to show action
    public void OnEnterWorld()
    {
        // Opens the arena start dialog in a PvP dungeon, resets the duel, shows the 3v3 start
        // dialog only when arriving on the central server for a 3v3 arena, and then marks the
        // online type as local. The dungeon is told about the entry, a dead host gets the death
        // effect right away, and the arrival effect plays once.
        if (UEPlayerUtil.IsHostInInstance() && UEGlobal.GetDungeon() != null &&
            UEGlobal.GetDungeon().GetDungeonType() == UEDungeon.DUNGEON_TYPE.PVP)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgArenaStart>();
        }

        DuelInfo.Reset();

        //切换到中心服时显示界面
        bool isShowDlgArena3V3Start = false;
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (null != dungeon && dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.ARENA3V3&& UEGlobal.GetGame() != null && UEGlobal.GetGame().PlayerOnlineType == UEGame.ONLINE_TYPE.CS_TO_CENTRALCS)
        {
            isShowDlgArena3V3Start = true;
            
        }

        if (isShowDlgArena3V3Start)
            UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Start>();
        else
            UEGlobal.GetUIMan().CloseDialog<DlgArena3V3Start>();

        // The online type is reset after it was checked above, so the 3v3 start dialog appears
        // only on that first entry.
        UEGlobal.GetGame().PlayerOnlineType = UEGame.ONLINE_TYPE.NORMAL_LOCAL;


        dungeon = UEGlobal.GetDungeon();
        if (null != dungeon)
        {
            dungeon.OnEnterWorld();
        }

        UEImageEffect imageEffect = UEGlobal.GetCurImageEffect();
        if (null != imageEffect)
        {
            if (IsDead())
            {
                imageEffect.SetDeadEffect(true, 0);
            }
        }

        if (false == isPlayedEnterWorldEffect)
        {
            PlayEnterWorldEffect();
        }
    }

    /// <summary>
    /// Plays the arrival effect and a 2000 ms fade on the loaded actor. The flag is set only when
    /// the actor was loaded, so OnPlayerModelLoaded can try again later.
    /// </summary>
    private void PlayEnterWorldEffect()
    {
        BelraVex.UEActorEntity pActor = GetActiveEntity();
        if (null != pActor && pActor.IsLoaded())
        {
            BelraVex.EffectParam param = new BelraVex.EffectParam();
            param.Name = "Effect&Program&Prefabs&CHUANSONG00&CHUANSONG_DaoDa01";
            param.BindPoint = "default";
            param.FollowBindPoint = true;
            param.CanRelease = true;
            UEGlobal.AddEntityEffect(pActor, param);

            pActor.Fade(2000, true, false);

            UpdateShowEntity();

            isPlayedEnterWorldEffect = true;
        }
    }

    /// <summary>
    /// Places the arrow 1.5 units above the host along the camera's up direction, then plays its
    /// "none" animation; without an arrow it does nothing.
    /// </summary>
    public void PlaySelectNoneAni()
    {
        if (null != mTargetArrow)
        {
            BelraVex.UEActorEntity pHostEntity = GetActiveEntity();
            if (null != pHostEntity)
            {
                Transform trans = pHostEntity.GetModelTransform("HH_shenti");
                BelraVex.UECamera pUECamera = UEGlobal.GetCamera();
                if (null != trans && null != pUECamera && null != pUECamera.CameraMain)
                {
                    mTargetArrow.transform.position = trans.position + pUECamera.CameraMain.transform.up * 1.5f;
                }
            }
            mTargetArrow.PlaySelectNone();
        }
    }

    /// <summary>
    /// True only in the move state while the FSM's auto-move reports it is moving.
    /// </summary>
    public bool IsAutoMoving()
    {
        if (FSM == null)
        {
            return false;
        }

        UEHostStateMove cMoveState = FSM.GetCurStateAs_Move();
        if (null != cMoveState)
        {
            if(null != FSM.AutoMove && FSM.AutoMove.Moving)
            {
                return true;
            } 
        }

        return false;
    }

    public bool IsAutoTracing()
    {
        if (FSM == null)
        {
            return false;
        }

        UEHostStateMove cMoveState = FSM.GetCurStateAs_Move();
        if (null != cMoveState)
        {
            if (null != FSM.TraceMove && FSM.TraceMove.Tracing)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Like IsAutoTracing, but the pending instruction must also be a mining one.
    /// </summary>
    public bool IsTracingMine()
    {
        if (FSM == null)
        {
            return false;
        }

        UEHostStateMove cMoveState = FSM.GetCurStateAs_Move();
        if (null != cMoveState)
        {
            if (null != FSM.TraceMove && FSM.TraceMove.Tracing && UEHostInstr.INSTR_TYPE.INSTR_MINE == FSM.AfterMoveInstr.instrType)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Transformed skills are in use only when the current shape replaces the shortcut bar;
    /// OnMsgCastSkill uses this to choose the shortcut set.
    /// </summary>
    public bool IsUsingShapedSkill()
    {
        if (ChangedShapeConf != null && 0 < ChangedShapeConf.is_replace_shortcut_bar)
        {
            return true;
        }
        return false;
    }

    public byte GetCurEmotionSet()
    {
        return 0;
    }

    /// <summary>
    /// Stores the request first, so a mark that has not loaded yet picks it up in OnNavMarkLoaded.
    /// </summary>
    public void SetNavMarkShow(bool isTrue, Vector3 pos)
    {
        mIsShowNavMark = isTrue;
        mPosNavMark = pos;

        if (null != mNavMark)
        {
            mNavMark.SetActive(mIsShowNavMark);
            mNavMark.transform.position = mPosNavMark;
        }
    }

    /// <summary>
    /// Hides the nav mark once auto-move has ended, or while auto-moving with a known instruction.
    /// A tap from OnMsgHstTap navigates with an UNKNOWN instruction, so its mark stays until
    /// arrival.
    /// </summary>
    private void UpdateNavMark()
    {
        if (!mIsShowNavMark)
        {
            return;
        }

        bool bShowNav = false;

        if (IsAutoMoving())
        {
            if (FSM != null && FSM.AfterMoveInstr != null && FSM.AfterMoveInstr.instrType != UEHostInstr.INSTR_TYPE.INSTR_UNKNOWN)
            {
                bShowNav = true;
            }
        }
        else
        {
            bShowNav = true;
        }

        if (bShowNav)
        {
            SetNavMarkShow(false, Vector3.zero);
        }
    }

    /// <summary>
    /// When the host is the one hugging, the FSM moves to stand unless it is already standing; when
    /// the host is being hugged, it gets the hugged event.
    /// </summary>
    public override void StartHug(long hug, long hugged)
    {
        base.StartHug(hug,hugged);

        if(hug == CID)
        {
            //状态由ele_player中过来，教自更改状态
            if (FSM != null && FSM.GetCurStateAs_Stand() == null)
                FSM.OnEvent(EVENT_ID.EVENT_STAND);
        }
        else 
        {
            if (FSM != null)
                FSM.OnEvent(EVENT_ID.EVENT_HUGGED);
        }
    }

    public override void StopHug()
    {
        base.StopHug();
        if (FSM != null)
            FSM.OnEvent(EVENT_ID.EVENT_STAND);
    }

    /// <summary>
    /// Hides the host model whenever the home camera is active. With the game camera, the host is
    /// hidden when the camera offset is below 1 or the pitch is below -60 degrees. Visible is
    /// written only when it changes.
    /// </summary>
    private void UpdateHostHideByCam()
    {
        bool hide = false;
        UEHomeCamCtrl homeCamCtrl = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetCurCtrlAsHome();
        if(homeCamCtrl != null)
        {
            hide = true;
            if(hide != !Visible)
            {
                Visible = !hide;
            }
        }
        else
        {
            UEGameCamCtrl gameCamCtrl = UEGlobal.GetCamCtrlMan() == null ? null : UEGlobal.GetCamCtrlMan().GetCurCtrlAsGame();
            if (gameCamCtrl != null)
            {
                hide = gameCamCtrl.CurOffset < 1f || gameCamCtrl.CurPitchDeg < -60f;
            }
            if(hide != !Visible)
            {
                Visible = !hide;
            }
        }
    }

    public void ResetSanctuary()
    {
        InSanctuary = false;
    }

    /// <summary>
    /// Restarts the 5000 ms transport counter on every call, so setting it to true again extends
    /// the lock.
    /// </summary>
    public void SetTransporting(bool isTransporting)
    {
        transportingCnt.Reset(false);
        IsTransporting = isTransporting;
    }

    /// <summary>
    /// Casting is refused while dead (with an optional notice), while in QTE, and during path
    /// movement.
    /// </summary>
    public bool CheckCanCastSkill(bool notify = true)
    {
        if (IsDead())
        {
            if (notify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ATTACK_ERR_YOU_DEAD"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        else if (InQTEState)
        {
            return false;
        }
        else if (0 < PathMoveTID)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Switches server line by logging in again. Ids of 0 or less, fighting and the wedding parade
    /// are refused; asking for the current line returns true without doing anything.
    /// </summary>
    public bool ChangeLine(int lineID, bool showNotify = true)
    {
        if (lineID <= 0)
        {
            return false;
        }

        if (Fighting)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("FIGHTING_NOT_CHANGE_LINE"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        if (FSM != null && FSM.curState != null && FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_NOT_CHANGE_LINE"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        if (null != UEGlobal.GetServerListMan() && UEGlobal.GetServerListMan().CurLineID == lineID)
        {
            return true;
        }

        //重登陆时需要重载游戏，相当于重新进入游戏，所以直接返回到登陆界面，select = 0
        UEC2SDlv.ReLogin(CID, lineID);

        return true;
    }

    /// <summary>
    /// When the new maximum effect level is above the active one, a flash action is queued so the
    /// player can activate it.
    /// </summary>
    public void SetMaxEffectLv(int maxEffectLv)
    {
        MaxEffectLvl = maxEffectLv;
        if (IsHostPlayer() && MaxActiveEffectLvl < MaxEffectLvl && null != UEGlobal.GetQuickActionMan())
        {
            UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.ACTIVE_FLASH, MaxEffectLvl);
        }
    }

    public void SetMaxActiveEffectLv(int maxActiveEffectLv)
    {
        MaxActiveEffectLvl = maxActiveEffectLv;
    }

    //发送队伍副本错误消息，只提示本人
    public void HandleTeamDungeonError(NET_ERROR error, long roleid, int param1, int param2)
    {
        if(mCntTeamDungeonNotify.IsFull() || mCurNotifyError != error)
        {
            UEHostPlayer hplayer = UEGlobal.GetHostPlayer();
            if ( null == hplayer)
            {
                return;
            }

            bool needNotify = true;
            string msg = null;
            switch (error)
            {
                case NET_ERROR.ERR_INSTANCE_TEAM_ONLY:
                case NET_ERROR.ERR_INSTANCE_CREATE_FAILED:
                case NET_ERROR.ERR_INSTANCE_OPEN_BY_LEADER:
                    {
                        UEGlobal.NotifyNetError(error);
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_OPEN_PLAYER_LIMIT:
                    {
                        // The member-limit message is shown only to the team leader.
                        if (null != hplayer.Team && hplayer.Team.GetLeaderId() == hplayer.CID)
                        {
                            msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_NUMBER_LIMIT"), param1);
                            UEGlobal.ShowNotify(msg, DlgTipMan.MessageType.ERROR);
                            UEGlobal.AddChatMessage(msg,
                                            UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_OPEN_PLAYER_TOGETHER:
                    {
                        UEGlobal.NotifyNetError(error);
                        UEGlobal.AddChatMessage(UEGlobal.GetNetErrorMsg(error),
                                        UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_OPEN_AROUND_PLAYER_LIMIT:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_NOT_AROUND")
                                                , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        // Every member sees which player failed in the team chat; only the player
                        // concerned also gets a personal notice.
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_SELF_NOT_AROUND")
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_NO_ENOUGH_VITAL:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_VITAL_LOW")
                                                                    , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK,
                                                        UEGlobal.GetString("DUNGEON_SELF_VITAL_LOW"),
                                                        string.Empty,
                                                        delegate (DlgMsgBox.MB_BUTTON witchbth,
                                                        System.Object info1, System.Object info2,
                                                        System.Object info3)
                                                        {
                                                            if (witchbth == DlgMsgBox.MB_BUTTON.OK)
                                                            {
                                                                UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>();
                                                            }
                                                        });
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_PERSON_LEVEL_LIMIT:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_LEVEL_LIMIT")
                                                                    , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_SELF_LEVEL_LIMIT")
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_PERSON_ENTER_TIME_LIMIT_DAY:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_DAY_TIMES_LIMIT")
                                                                    , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_SELF_DAY_TIMES_LIMIT")
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_PERSON_ENTER_TIME_LIMIT_WEEK:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_WEEK_TIMES_LIMIT")
                                                                    , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_SELF_WEEK_TIMES_LIMIT")
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_PERSON_STATUS_LIMIT:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_STATUS")
                                                                    , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_SELF_STATUS")
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                        
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_PRE_INST:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_PRE_INST_LIMIT")
                                                                            , UEGlobal.GetPlayerName(roleid));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_SELF_PRE_INST_LIMIT")
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                    }
                    break;
                case NET_ERROR.ERR_INSTANCE_PERSON_ITEM_LIMIT:
                    {
                        msg = string.Format(UEGlobal.GetString("DUNGEON_MEMBER_ITEM_LACK")
                                                    , UEGlobal.GetPlayerName(roleid)
                                                    , UEDataUtil.GetItemName((uint)param1));
                        UEGlobal.AddChatMessage(msg, UENetDef.ChatChannel.TEAM, -1, null, 0, 0);
                        if (roleid == hplayer.CID)
                        {
                            msg = string.Format(UEGlobal.GetString("DUNGEON_SELF_ITEM_LACK")
                                                                    , param2, UEDataUtil.GetItemName((uint)param1));
                            UEGlobal.ShowNotify(msg
                                                    , DlgTipMan.MessageType.ERROR);
                        }
                    }
                    break;
                default:
                    needNotify = false;
                    break;
            }

            if (needNotify)
            {
                mCntTeamDungeonNotify.Reset(false);
                mCurNotifyError = error;
            }   
        }
    }

    public void SetInvisibleTarget(long cid)
    {
        invisibleTargetRecord = cid;
        invisibleTargetRecordCnt.Reset(false);
    }

    public void SetLatestAttacker(long cid)
    {
        latestAttacker = cid;
        latestAttackerCnt.Reset(false);
    }

    /// <summary>
    /// Stage 0 never speeds up experience. A stage inside the config's progress array speeds it up
    /// when Level lies within that stage's bonus range, limits included; a stage outside the array,
    /// negative ones included, gives false.
    /// </summary>
    public bool IsInExpSpeedUp()
    {
        //0级和-1级情况下，表明服务器的配置不需要对等级进行判断
        if (ServerStage == 0)
            return false;

        ServerProgressConfig sepConfig = UEDataUtil.GetServerProgressConfig();
        if (null == sepConfig)
        {
            return false;
        }

        if (ServerStage > 0 && ServerStage < sepConfig.progress.Length 
                && Level >= sepConfig.progress[ServerStage].exp_bonus_level_min 
                && Level <= sepConfig.progress[ServerStage].exp_bonus_level_max)
        {
            return true;
        }

        return false;
    }

    protected override void OnPlayerLeagueCasteChanged()
    {
        base.OnPlayerLeagueCasteChanged();
        DlgLeagueSkill dlgLS = UEGlobal.GetUIMan().GetDialog<DlgLeagueSkill>();
        if (dlgLS != null)
        {
            dlgLS.UpdateShow(true);
        }
    }

    /// <summary>
    /// 位置重置  patition在服务器端拆分了，客户端不需要再判断
    /// </summary>
    public void ResetPos()
    {
        if (PlayerAABB != null)
        {
            Vector3 pt = GetPos();
            pt.y += 1;
            Vector3 ptbase = pt;
            Vector3 ptnorm = Vector3.up;
            if (UECollision.VertAABBTrace(pt, PlayerAABB.Extents, ref ptbase, ref ptnorm))
            {
                pt.y = ptbase.y - PlayerAABB.Extents.y;
            }
            SetPos(pt);
        }
    }

    /// <summary>
    /// Records the level at this point so it can be compared with Level later, while the dungeon
    /// runs.
    /// </summary>
    public void RecordPlayerLevel()
    {
        PlayerLevelBeginDungeon = Level;
    }
}
