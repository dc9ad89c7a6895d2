/*
 * Represents a server-driven NPC or monster on the client: network commands fill its fields, and
 * it turns them into a loaded actor model, animations, effects, floating text and head UI. Init
 * seeds state from an InfoNPC packet and picks the FSM's starting state. LoadNPCModel creates the
 * model, or for a player shadow asks for portrait data that SetPlayerShadowInfo builds into a demo
 * player; the load callbacks then mark resources ready, fade the model in and notify the FSM. Tick
 * runs per-frame work in a fixed order: deferred skin, strength-factor scaling, the FSM, fade-in
 * and disappear timers, buff countdowns and the demo player. GetActiveEntity chooses the model
 * that actions, effects and hit tests use, and the server's States bit mask feeds the death, sneak
 * and selection checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

public class UENPC : UEObject
{
	/// <summary>
	/// Chosen by Disappear and read by Tick: NORMAL only runs the timer, while DISSORVE and FADEOUT
	/// start a dissolve or a fade once the timer reaches the trigger time Disappear stored. Tick
	/// sets the type back to NORMAL after firing, so each effect starts only once.
	/// </summary>
	public enum DISAPPEAR_TYPE{
        NORMAL,
        DISSORVE,
        FADEOUT,
    }
    public enum NPC_EQUIP
    {
        LEFTWEAPON,
        RIGHTWEAPON,
        WING,
        NUM,
    }

    /// <summary>
    /// Role id of the player this NPC portrays; when it is above zero and the config marks a player
    /// shadow, the demo player model stands in for NPCEntity in GetActiveEntity, Tick and
    /// LoadNPCModel.
    /// </summary>
    long mIDPlayer = 0;
    ObjectMoveCD mMoveCD;
    /// <summary>
    /// Death disappear timer: Disappear sets its period and gives it a first tick, Tick advances it
    /// while counter is above zero, and ShouldDisappear reports when it is full.
    /// </summary>
    UECounter mCntDisappear;
    DISAPPEAR_TYPE mDisappearType = DISAPPEAR_TYPE.NORMAL;
    /// <summary>
    /// Counter values in milliseconds at which Tick starts the dissolve or the fade-out; Disappear
    /// sets both to the configured disappear delay.
    /// </summary>
    uint mCntTrigDissolve;
    uint mCntTrigFadeOut;
    bool mIsBreak = false;
    /// <summary>
    /// Delay before the model fades in after loading, armed by OnNPCModelLoaded when
    /// fade_in_empty_time is positive; Tick calls DoFadeIn when it fills and zeroes counter so it
    /// fires once.
    /// </summary>
    UECounter mCntFadeIn;
    protected Transform _modelTransform;
    protected List<BuffInfo> mBuffInfo;
    protected UECounter mCntBossBreak;
    /// <summary>
    /// Size multiplier applied on top of the object scale in OnObjScaleChanged; during a timed
    /// change UpdateStrongFactor moves it linearly from mStartStrongFactor to mEndStrongFactor over
    /// mCntStrongFactor.period milliseconds while mChangingStrongFactor is true.
    /// </summary>
    protected float mStrongFactor;
    protected float mStartStrongFactor;
    protected float mEndStrongFactor;
    protected UECounter mCntStrongFactor;
    protected bool mChangingStrongFactor;
    protected UISprite mQuestSprite;
    /// <summary>
    /// Half-second timer that throttles the task-monster icon check in TickPateText.
    /// </summary>
    protected UECounter checkCnt;
    /// <summary>
    /// Set when the skin and attachments were skipped or removed; Tick applies the default skin
    /// once the entity part is loaded and the NPC is visible or simplify scheme 1 is off, then
    /// clears it.
    /// </summary>
    protected bool mLaterLoadSkin;

    #region 特效参数
    /// <summary>
    /// Creates the helpers other methods use without null checks (FSM, counters, buff collections),
    /// so none of them is null after construction; Init later replaces the FSM with a fresh one.
    /// </summary>
    public UENPC(UENPCMan manager)
    {
        NPCMan = manager;
        mMoveCD = new ObjectMoveCD();
        FSM = new UENPCFSM(this);
        MapIndex = -1;
        mCntDisappear = new UECounter();
        mCntDisappear.period = 2000; //2秒
        buffVisualDic = new Dictionary<int, BuffVisualGFX>();
        BuffVisualStates = new List<byte>();
        mBuffInfo = new List<BuffInfo>();
        mIsBreak = false;
        mCntBossBreak = new UECounter();
        // The boss break timer stays paused until SetBossBreak receives an enter notice.
        mCntBossBreak.pause = true;
        DieInSight = false;
        // VisualBan starts true, which CanSelectByTab requires before it allows tab selection.
        VisualBan = true;

        // All three strength factors start at 1, so the model keeps its plain object scale until
        // Init or SetDestStrongFactor supplies a server value.
        mStrongFactor = 1.0f;
        mStartStrongFactor = 1.0f;
        mEndStrongFactor = 1.0f;
        mCntStrongFactor = new UECounter();
        mCntStrongFactor.period = 2000;
        mCntStrongFactor.Reset(false); //default pause

        checkCnt = new UECounter();
        checkCnt.period = 500u;
        checkCnt.Reset(false);

        // Default values only; OnNPCModelLoaded sets its period before it is ever started.
        mCntFadeIn = new UECounter();
    }

    #region 生命、攻击、转换、魔法为血量、魔量显示所用 峰值为服务器只传32位，实际可能为64位
    public UENPCMan NPCMan { get; private set; }

    /// <summary>
    /// /角色状态机
    /// </summary>
    public UENPCFSM FSM
    {
        get;
        private set;
    }

    public long NID { get; set; }

    /// <summary>
    /// /角色模板ID
    /// </summary>
    public uint TID { get; set; }

    /// <summary>
    /// 诞生模板ID
    /// </summary>
    public uint SourceTID { get; set; }

    public int MapIndex { get; set; }

    public bool KnockBack { get; set; }

    /// <summary>
    /// /角色当前级别
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// 当前生命值 血量
    /// </summary>
    public int CurHP { get; set; }

    /// <summary>
    /// 当前魔法值
    /// </summary>
    public int CurMP { get; set; }

    /// <summary>
    /// 生命值上限 血量上限
    /// </summary>
    public int MaxHP { get; set; }

    /// <summary>
    /// 魔法上限
    /// </summary>
    public int MaxMP { get; set; }


    /// <summary>
    /// Break points, written by SetNPCInfo0 and by boss break notices.
    /// </summary>
    public int CurBP { get; set; }

    public int MaxBP { get; set; }

    /// <summary>
    /// 攻击状态
    /// </summary>
    public ulong States { get; set; }

    /// <summary>
    /// True when any bit of objState is set in States; a mask with several bits therefore checks
    /// for any one of them, not all.
    /// </summary>
    public bool DoHaveState(ulong objState)
    {
        return ((States & objState) != 0);
    }

    /// <summary>
    /// 攻击状态
    /// </summary>
    public bool Aggreessive { get; set; }

    public long AttackTargetID { get; set; }

    public long CurSkillTargetID { get; set; }

    /// <summary>
    /// /角色对应的Monster Config
    /// </summary>
    public MONSTER_CONFIG MonDataConf {
        get;
        set;
    }

    public bool VisualBan { get; set; }

    public bool Combatted { get; set; }

    public string Name { get; set; }

    public string NamePrefix { get; set; }

    public string NamePostfix { get; set; }

    public uint CampMask { get; set; }

    public bool Fighting { get; set; }

    public bool ResReady { get; protected set; }
	#endregion

    /// <summary>
    /// /npc模型,只有actor， 具体机制参照Avatar
    /// </summary>
    public BelraVex.UEActorEntity NPCEntity { get; set; }

    /// <summary>
    /// Alternate model: when set, UpdateShowEntity gives it the visibility and hides NPCEntity,
    /// PlayAction plays on it first once it is loaded, and Release deletes it along with NPCEntity.
    /// </summary>
    public BelraVex.UEActorEntity ChangedEntity { get; set; }

    /// <summary>
    /// Buff visual ids currently applied; SetNewBuffVisualStates replaces the whole list and diffs
    /// against it.
    /// </summary>
    public List<byte> BuffVisualStates { get; set; }
    /// <summary>
    /// Per buff visual id, the model and effect id that were added, so removal can undo them; gfxID
    /// 0 marks an entry that only played an action.
    /// </summary>
    public Dictionary<int, BuffVisualGFX> buffVisualDic { get; set; }

    /// <summary>
    /// /移动状态标记,由服务器发过来
    /// </summary>
    public ushort MoveFlags { get; set; }

    /// <summary>
    /// 模拟玩家展示部分
    /// </summary>
    public UEDemoPlayer demoPlayer { get; set; }
	
	/// <summary>
	/// 模拟玩家缩放系数
	/// </summary>
	public float playerScale {get;set;}

    /// <summary>
    /// 召主 主人的ID
    /// </summary>
    public long MasterID { get; set; }

    /// <summary>
    /// 召队伍 队伍ID
    /// </summary>
    public long TeamMasterID { get; set; }

    /// <summary>
    /// 召主宗派 宗派ID
    /// </summary>
    public long LeagueMasterID { get; set; }

    /// <summary>
    /// 召唤包ID
    /// </summary>
    public uint SummonPackTID { get; set; }

    /// <summary>
    /// 是否跳过出生动作
    /// </summary>
    public bool SkipBornAct { get; set; }
    #endregion

    /// <summary>
    /// Death is state bit 1; Killed sets the same bit, so this turns true as soon as Killed runs.
    /// </summary>
    public override bool IsDead()
    {
        return DoHaveState(1ul);
    }

    public bool IsMonster()
    {
        return ClassID == OBJECT_CLASS.OCID_MONSTERNPC;
    }

    public bool IsSevNPC()
    {
        return ClassID == OBJECT_CLASS.OCID_SERVNPC;
    }
    
    /// <summary>
    /// 是否是玩家的影子npc
    /// </summary>
    public bool IsPlayerShadow()
    {
        // Null-safe: without a monster config the NPC is never treated as a player shadow.
        return MonDataConf != null && MonDataConf.is_player_shadow != 0;
    }

    /// <summary>
    /// 通过网络消息初始化npc
    /// </summary>
    public virtual bool Init(InfoNPC info)
    {
        // Seeds the NPC from a full server snapshot and returns true. The server position is
        // stored first so the host distances and CalculateDist use it, and the FSM is rebuilt
        // before the starting state is chosen.
        NID = info.nid;
        TID = info.tid;
        SourceTID = info.sourceTid;
        States = info.state;

        SetServerPos(info.pos);

        mIDPlayer = info.portrait_roleId;

        Aggreessive = info.isAggressive;

        // Because mStrongFactor is assigned first, SetDestStrongFactor sees no change and only
        // cancels any timed change; the factor reaches the model later through the load callback
        // and OnObjScaleChanged.
        mStrongFactor = info.strong_factor;
        SetDestStrongFactor(mStrongFactor,0);

        Fighting = (info.incombat > 0);

        CampMask = info.faction;

        MasterID = info.idSummonedMaster;
        TeamMasterID = info.idSummonedTeam;
        LeagueMasterID = info.idSummonedLeague;

        SummonPackTID = info.tidSummonPack;

        Name = info.name;

        // A missing or empty name becomes the literal Unknown, so the head name and the object
        // name built after loading have text.
        if (Name == null || Name.Length <= 0)
        {
            Name = "Unknown";
        }

        UseGroundNormal = false;
        //计算距离
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            // Distances are measured from the server position, full 3D and horizontal, to the
            // host's current position; they are skipped when there is no host player.
            DistToHost = BelraVex.UEMathUtil.Magnitude(GetServerPos() - host.GetPos());
            DistToHostH = BelraVex.UEMathUtil.MagnitudeH(GetServerPos() - host.GetPos());
        }

        // A fresh FSM discards any state left from earlier use of this object.
        FSM = new UENPCFSM(this);
		// A dead NPC jumps straight to the dead state with DieInSight cleared, so it appears
		// already dead instead of dying in view. Otherwise the stand event is raised only when the
		// state bit tested below is clear; when it is set, the FSM stays in its initial state.
		if (IsDead())
        {
            DieInSight = false;
            FSM.ChangeCurState(STATE_ID.STATE_DEAD, EVENT_ID.EVENT_DEAD);
        }
        else if ((info.state & 549755813888ul) == 0)
        {
            FSM.Param.Stand.revive = false;
            FSM.OnEvent(EVENT_ID.EVENT_STAND);
        }

        // Position and facing are applied after the state choice; the facing is decompressed from
        // the packet's horizontal direction.
        SetPos(info.pos);
        SetDir(BelraVex.UEMathUtil.DecompressDirH(info.dir));

        // ground pos
        CalculateDist();

        return true;
    }
    /// <summary>
    /// Player shadows with a portrait id skip the NPC model and request portrait data instead.
    /// Otherwise the actor is created once, registered with OnNPCModelLoaded and loaded hidden;
    /// without withskin the skin and attachments are skipped and mLaterLoadSkin makes Tick add them
    /// later.
    /// </summary>
    public void LoadNPCModel(string name, BelraVex.LOADPRIORITY priority = BelraVex.LOADPRIORITY.HIGH, bool withskin = false)
    {
        if (IsPlayerShadow() && mIDPlayer > 0)
        {
            QueryPlayerShadowInfo();
        }
        else
        {
            if (NPCEntity == null)
            {
                // The actor is only created when missing, so a repeated call reuses the existing
                // one with the new settings.
                NPCEntity = BelraVex.BelraVexRoot.Scene.AddActor(name);
            }
            NPCEntity.Priority = priority;
            NPCEntity.StayType = BelraVex.ASSET_STAY_TYPE.SCENE_LIEF;            
            NPCEntity.OnLoadResource = OnNPCModelLoaded;
            // LoadTime is the start mark for the load duration the callbacks report to the
            // performance counter.
            LoadTime = Time.realtimeSinceStartup;
            
            if (!withskin)
            {
                NPCEntity.AddModelSkipFlag(BelraVex.UEMODEL_TYPE.SKIN);
                NPCEntity.AddModelSkipFlag(BelraVex.UEMODEL_TYPE.ATTACH);
				mLaterLoadSkin = true;
			}
            if (IsMonsterNPC())
            {
                if (IsBoss())
                    NPCEntity.EntityType = 4;//boss类型
                else
                    NPCEntity.EntityType = 5;//monster类型
            }
            else
                NPCEntity.EntityType = 3;//servicenpc类型
            NPCEntity.HasShadow = true;
            NPCEntity.UpdateHeadName = true;
            NPCEntity.Visible = false;//第一帧隐藏模型 逻辑帧执行后开启该模式
            NPCEntity.Load();
            
        }

    }

    /// <summary>
    /// Load callback for a player shadow's demo-player model; only the ENTITY message is handled.
    /// It shows or fades in the model, tells the FSM the model is ready, creates head text only
    /// when show_head_info is 1, names the transform, reapplies sneak and buff visuals.
    /// </summary>
    protected void OnDemoplayerModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        if(demoPlayer == null || demoPlayer.PlayerEntity == null)
        {
            return;
        }

        if(param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY)
        {
            return;
        }
        ResReady = param.IsAllLoaded;
        BelraVex.UEPerformance.GetInstance().AddLoadNpcTime(Name, Time.realtimeSinceStartup - LoadTime);

        // 只在正常出生形式下进行出生动画，兼容怪物传送
        if (MonDataConf != null)
        {
            // Shows instantly for an info-change spawn or an in-sight spawn whose config has
            // fade_in_out 0; otherwise fades in over 2000 ms to full opacity. With no config
            // neither branch runs and visibility is left as the demo player set it.
            if (InfoChange || (BornInSight && MonDataConf.fade_in_out == 0))
            {
                demoPlayer.PlayerEntity.Visible = true;
            }
            else
            {
                demoPlayer.PlayerEntity.Fade(2000, true, false, true, 1.0f);
            }
        }
        FSM.OnModelLoaded();

        Transform nameT = demoPlayer.PlayerEntity.GetModelTransform("NAME");
        if(MonDataConf != null && MonDataConf.show_head_info == 1)
            CreateTextMan(nameT);
        if (IsMonster())
            ObjTransform.gameObject.name = new StringBuilder("MONSTER_DEMO_" + Name + "_" + TID + "_" + NID).ToString();
        else if (IsSevNPC())
            ObjTransform.gameObject.name = "SEVNPC_" + Name + "_" + TID + "_" + NID;
        // State mask 8 is checked on every load and applied with SetSneak to the newly loaded
        // model.
        if (DoHaveState(8ul))
        {
            SetSneak(true);
        }
        RefreshBuffVisual();
    }

    /// <summary>
    /// Called for each resource type the actor finishes; each type is recorded first, and nothing
    /// more happens until the ENTITY part is ready.
    /// </summary>
    protected void OnNPCModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        SetResReadyFlag(param.LoadType);

        if (NPCEntity == null || !IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
        {
            return;
        }
        // When the model carries a default skin, ResReady also needs the SKIN part, so with
        // skipped skin loading it stays false until a SKIN load is recorded after Tick's
        // SetDefaultSkin.
        if (NPCEntity.HasDefaultSkinInModel())
            ResReady = IsResReady(BelraVex.UEMODEL_TYPE.SKIN);//模型组件必须完成
        else
            ResReady = true;
        NPCEntity.Parent = ObjTransform;
        BelraVex.UEPerformance.GetInstance().AddLoadNpcTime(Name, Time.realtimeSinceStartup - LoadTime);

        // These steps run only on the ENTITY message, so the strength factor is multiplied into
        // the loaded scale once. Example: loaded scale 1.2 and factor 1.5 give 1.8 on every axis.
        if (param.LoadType == BelraVex.UEMODEL_TYPE.ENTITY)
        {
            if(mStrongFactor > 0)
                NPCEntity.Scale = mStrongFactor * NPCEntity.Scale.x * Vector3.one;
            // 只在正常出生形式下进行出生动画，兼容怪物传送
            if (MonDataConf != null)
            {
                if (MonDataConf != null && MonDataConf.is_transparent)
                {
                    NPCEntity.SetLoadSkinAction(() =>
                        {
                            TransparentAlpha();
                        });
                }
                // With a positive empty time the model is hidden and made fully transparent, and
                // mCntFadeIn gets its first tick so Tick calls DoFadeIn after fade_in_empty_time
                // ms; otherwise the fade starts now.
                if (MonDataConf.fade_in_empty_time > 0)
                {
                    NPCEntity.TransparentOneMinusAlpha(true, false, 0.0f);
                    NPCEntity.Visible = false;
                    mCntFadeIn.period = MonDataConf.fade_in_empty_time;
                    mCntFadeIn.Reset(false);
                    mCntFadeIn.IncCounter(1);
                }
                else
                {
                    DoFadeIn();
                }
            }
            {
                // Head text hangs on the NAME bind point; the transform is renamed with the class,
                // name, template id and net id.
                Transform nameT = NPCEntity.GetModelTransform("NAME");
                CreateTextMan(nameT);

                if (IsMonster())
                    ObjTransform.gameObject.name = new StringBuilder("MONSTER_" + Name + "_" + TID + "_" + NID).ToString();
                else if (IsSevNPC())
                    ObjTransform.gameObject.name = "SEVNPC_" + Name + "_" + TID + "_" + NID;
                if (DoHaveState(8ul))
                {
                    SetSneak(true);
                }
            }
        }

        // Silver and gold rank looks apply only to non-service NPCs with a config once resources
        // are ready; other ranks change nothing.
        if (MonDataConf != null && ResReady && !IsServerNPC())
        {
            if (MonDataConf.rank == MONSTER_CONFIG.MonsterRank.SILVER)
            {
                NPCEntity.MonsterRankChange(true, false);
            }
            else if (MonDataConf.rank == MONSTER_CONFIG.MonsterRank.GOLD)
            {
                NPCEntity.MonsterRankChange(false, false);
            }
        }

        // Buff visuals stored before the model was ready are replayed now, then visibility is
        // synced with any changed entity.
        RefreshBuffVisual();
        UpdateShowEntity();

        // The FSM is told the model is loaded only when ResReady; an NPC spawned in sight whose
        // entity is loaded but not visible gets SkipBornAct so its birth action is skipped.
        if (ResReady)
            FSM.OnModelLoaded();
        else if (BornInSight && IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) && !Visible)
        {
            SkipBornAct = true;//不可见
        }
    }

    /// <summary>
    /// Replays the current buff visuals: setting an empty list first runs the removal path for
    /// every stored id, then setting the saved list back counts every id as new and re-adds its
    /// effect on the current model. The copy is needed because SetNewBuffVisualStates replaces
    /// BuffVisualStates with the list it receives.
    /// </summary>
    private void RefreshBuffVisual()
    {
        if (this.BuffVisualStates.Count > 0)
        {
            List<byte> oldstatelist = new List<byte>(this.BuffVisualStates);
            this.SetNewBuffVisualStates(new List<byte>());//重设
            this.SetNewBuffVisualStates(oldstatelist);
        }
    }
    protected void OnChangedModelLoaded(BelraVex.UEEntityMessageParam param)
    {
    }

    /// <summary>
    /// Both actors are deleted and cleared only when a scene exists; the demo player is released
    /// either way before base cleanup.
    /// </summary>
    public override void Release()
    {
        if (BelraVex.BelraVexRoot.Scene != null)
        {
            BelraVex.BelraVexRoot.Scene.DelEntity(NPCEntity);
            BelraVex.BelraVexRoot.Scene.DelEntity(ChangedEntity);

            NPCEntity = null;
            ChangedEntity = null;
        }

        ReleasePlayerShadowModel();

        base.Release();
    }

    /// <summary>
    /// Order matters: the FSM ticks after the strength factor so state logic sees the current
    /// scale, and the disappear branch compares the timer after advancing it.
    /// </summary>
    public override void Tick(uint deltime)
    {
        base.Tick(deltime);

        CalculateDist();

        // Deferred skin: waits for the entity part and for the NPC to be visible, unless simplify
        // scheme 1 is off, in which case hidden NPCs load skins too.
        if (mLaterLoadSkin)
        {
            if (NPCEntity != null && IsResReady(BelraVex.UEMODEL_TYPE.ENTITY) && (Visible || !UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_SIMPLIFY_SKEME_1)))
			{
				NPCEntity.SetDefaultSkin();
				NPCEntity.SetDefaultAttacher();
				mLaterLoadSkin = false;
			}
        }

        UpdateStrongFactor(deltime);

        FSM.Tick(deltime);

        // A nonzero counter means a delayed fade-in is pending; zeroing it after DoFadeIn keeps it
        // from firing again.
        if(mCntFadeIn.counter > 0)
        {
            if(mCntFadeIn.IncCounter(deltime))
            {
                DoFadeIn();
                mCntFadeIn.counter = 0;
            }
        }

        // Example: disappear_time 1000 with DISSORVE gives a trigger at 1000 ms and a period of
        // 3000, so the red diffuse dissolve runs over the last 2000 ms.
        if (mCntDisappear.counter > 0)
        {
            mCntDisappear.IncCounter(deltime);
            if (mDisappearType == DISAPPEAR_TYPE.DISSORVE)
            {
                if (mCntDisappear.counter >= mCntTrigDissolve)
                {
                    mDisappearType = DISAPPEAR_TYPE.NORMAL;
                    BelraVex.UEActorEntity entity = GetActiveEntity();
                    if (entity != null)
                        entity.Dissolve(BelraVex.DissolveType.Diffuse,Color.red,2000, false);
                }
            }
            else if (mDisappearType == DISAPPEAR_TYPE.FADEOUT)
            {
                if (mCntDisappear.counter >= mCntTrigFadeOut)
                {
                    mDisappearType = DISAPPEAR_TYPE.NORMAL;
                    BelraVex.UEActorEntity entity = GetActiveEntity();
                    if (entity != null)
                    {
                        // Fade-out uses 2000 ms to alpha 1 by default, or the config's
                        // fade_out_time and transparent_alpha; Disappear added the same
                        // fade_out_time to the timer period.
                        uint fadeouttime = 2000;
                        float fadeoutalpha = 1.0f;
                        if (MonDataConf != null)
                        {
                            fadeouttime = MonDataConf.fade_out_time;
                            fadeoutalpha = MonDataConf.transparent_alpha;
                        }
                        entity.Fade(fadeouttime, false, false, true, fadeoutalpha);
                    }
                }
            }
        }

        TickBuff(deltime);

        // The boss break timer only counts down while SetBossBreak keeps it unpaused.
        if (!mCntBossBreak.pause)
        {
            mCntBossBreak.DecCounter(deltime);
        }
        if (IsPlayerShadow() && mIDPlayer > 0 && demoPlayer != null)
        {
            demoPlayer.Tick(deltime);
        }
    }

    /// <summary>
    /// With a changed entity present it takes the visibility and NPCEntity is hidden; without one
    /// NPCEntity follows Visible. Example: Visible true with ChangedEntity set shows ChangedEntity
    /// and hides NPCEntity.
    /// </summary>
    protected override void UpdateShowEntity()
    {
        base.UpdateShowEntity();

        bool hideChanged = true;
        if (ChangedEntity != null)
        {
            ChangedEntity.Visible = Visible;
            hideChanged = false;
        }

        hideChanged = hideChanged && Visible;

        if (NPCEntity != null)
        {
            NPCEntity.Visible = hideChanged;
        }
    }

    /// <summary>
    /// Local death handling: sets the dead bit, marks the death as seen in view, drops host
    /// selection of this NPC, starts a dissolve unless delayed, raises the dead event, zeroes HP,
    /// turns on ground-normal alignment and clears buffs with their attack actions. With bDelay no
    /// disappear timer is started here.
    /// </summary>
    public void Killed(long idKiller, bool bDelay, bool bKnockBack)
    {
        KnockBack = bKnockBack;
        States |= 1ul;
        DieInSight = true;
        // 由于服务器发过来的消息，死亡八成会在第一帧进入DEATH state，所以这时候avatar很可能还没加载出来，因此改为由客户端通过镜头判断是否死亡。

        if (UEGlobal.GetHostPlayer().GetSelTarget() == NID)
            UEGlobal.GetHostPlayer().UNSelectTarget();

        if (!bDelay)
        {
            Disappear(DISAPPEAR_TYPE.DISSORVE);
        }
        if(FSM != null)
            FSM.OnEvent(EVENT_ID.EVENT_DEAD);

        CurHP = 0;

        UseGroundNormal = true;

        ClearBuffEffect();
    }

    /// <summary>
    /// Reads the timer that Disappear arms and Tick advances.
    /// </summary>
    public bool ShouldDisappear()
    {
        return mCntDisappear.IsFull();
    }

    /// <summary>
    /// 怪物死亡之后的渐隐动画
    /// </summary>
    public void Disappear(DISAPPEAR_TYPE distype)
    {
        // The period is rebuilt from zero: the configured disappear delay plus 2000 ms of dissolve
        // or the fade-out time. Without a config the delay is 0, so the effect triggers at the
        // first check. The final IncCounter(1) makes counter nonzero so Tick and IsDiappearing see
        // the timer running.
        mCntDisappear.Reset(false);
        mCntDisappear.period = 0;
        if (MonDataConf != null)
        {
            mCntDisappear.period += MonDataConf.disappear_time;
        }

        mDisappearType = distype;
        if(mDisappearType == DISAPPEAR_TYPE.DISSORVE)
        {
            mCntTrigDissolve = mCntDisappear.period;
            mCntDisappear.period += 2000;
        }
        else if(mDisappearType == DISAPPEAR_TYPE.FADEOUT)
        {
            mCntTrigFadeOut = mCntDisappear.period;
            uint fadeouttime = 2000;
            if (MonDataConf != null)
                fadeouttime = MonDataConf.fade_out_time;
            mCntDisappear.period += fadeouttime;
        }

        mCntDisappear.IncCounter(1);
    }

    #region NPCInfo 0
    /// <summary>
    /// Packs HP, MP and the selected target into an NPC info command; the break points that
    /// SetNPCInfo0 reads are not filled in here.
    /// </summary>
    public UEGSS2CNPCInfo0 GenNPCInfo0()
    {
        UEGSS2CNPCInfo0 info0 = (UEGSS2CNPCInfo0)UEGSCmd.CreateS2CCmd(GS2CCmdID.GSSC_CMD_NPC_INFO_00);

        info0.hp = CurHP;
        info0.maxHp = MaxHP;

        info0.mp = CurMP;
        info0.maxMp = MaxMP;

        info0.target = GetSelTarget();

        return info0;
    }

    /// <summary>
    /// Null commands are ignored; otherwise all six bar values and the selected target are
    /// overwritten.
    /// </summary>
    public void SetNPCInfo0(UEGSS2CNPCInfo0 info0)
    {
        if (info0 == null)
            return;

        CurHP = info0.hp;
        MaxHP = info0.maxHp;

        CurMP = info0.mp;
        MaxMP = info0.maxMp;

        CurBP = info0.bp;
        MaxBP = info0.maxBp;

        SetSelTarget(info0.target);
    }

    #endregion

    /// <summary>
    /// Moves along the ground from the current position through the collision helper and returns
    /// the new position without applying it; GroundNormal is updated as a side effect. A negative
    /// speed becomes the reversed direction with a positive speed, e.g. dir (0,0,1) at -3 becomes
    /// (0,0,-1) at 3.
    /// </summary>
    public Vector3 MoveStep(Vector3 dir, float speed, float time, bool tracegnd = true)
    {
        Vector3 orig = dir;
        if (speed < 0.0f)
        {
            orig = -dir;
            speed = -speed;
        }

        mMoveCD.Pos = GetPos();
        mMoveCD.Dir = orig;
        mMoveCD.Velocity = speed;
        mMoveCD.TimeSec = time;
        mMoveCD.TraceGnd = tracegnd;

        // 调用UECollision.ObjectGroundMove
        UECollision.ObjectGroundMove(mMoveCD);

        // 新的位置
        Vector3 newpos = mMoveCD.Pos;
        GroundNormal = mMoveCD.Normal;
        return newpos;
    }

    /// <summary>
    /// Face locking is released before the null check, so it happens even for a null command.
    /// Server position, direction, flags and the ServMove target are stored before EVENT_MOVE so
    /// the move state reads them; speed arrives in 8-bit fixed point and is converted to float.
    /// Returns 0 in every case.
    /// </summary>
    public int On_GSCmd_OBJECT_MOVE(UEGSS2CObjectMove cmd)
    {
        if(!IsPlayerShadow())
        {
            LockFaceTo(0);
        }


        if (cmd == null)
            return 0;

        Vector3 dir = BelraVex.UEMathUtil.DecompressDir(cmd.face_dir);

        SetServerPos(cmd.pos);
        SetServerDir(dir);
        MoveFlags = cmd.flags;

        FSM.Param.ServMove.DestPos = cmd.pos;
        FSM.Param.ServMove.DestDir = BelraVex.UEMathUtil.DecompressDirH(cmd.face_dir);
        FSM.Param.ServMove.TimeCnt = cmd.use_time;
        FSM.Param.ServMove.MoveSpeed = BelraVex.UEMathUtil.Fix8ToFloat(cmd.speed);

        FSM.OnEvent(EVENT_ID.EVENT_MOVE);
        return 0;
    }

    /// <summary>
    /// A hit counts only when nearer than the trace's current hitDist, so testing many objects in
    /// turn leaves the nearest recorded. A model whose resources are not OK is never hit.
    /// </summary>
    public override bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        bool bHit = false;

        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (entity == null || entity.ResStatus != BelraVex.ResStatus.OK)
            return false;

        float dist = 0.0f;
        if (entity.IntersectRay(traceInfo, out dist) && dist < traceInfo.traceRt.hitDist)
        {
            traceInfo.traceRt.objectID = NID;
            traceInfo.traceRt.hitEntity = BelraVex.UETraceRt.UEHitEntity.NPC;
            traceInfo.traceRt.hitDist = dist;
            bHit = true;
        }

        return bHit;
    }

    /// <summary>
    /// In view when the active model's world bounding box passes the camera test; false without a
    /// model or camera.
    /// </summary>
    public override bool IsInViewFrustum()
    {
        BelraVex.UEActorEntity active = GetActiveEntity();
        if (active == null)
            return false;
    	
        BelraVex.UECamera camera = BelraVex.BelraVexRoot.UECamera;
        if (camera == null)
            return false;

        return camera.IsAABBVisible(active.GetAABBInWorld());
    }

    /// <summary>
    /// Builds a server-controlled displacement for the skill visual: type 0 moves backward, any
    /// other forward, and a positive height turns the linear move into a jump. Duration is in ms;
    /// horizontal speed is ground distance divided by the duration in seconds.
    /// </summary>
    public void OnCmdSkillMoveNotify(UEGSS2CSkillMoveNotify cmd)
    {
        SetServerPos(cmd.pos);

        UESkillVisual.MoveParam param = new UESkillVisual.MoveParam();
        param.moveSrcType = UESkillVisual.MoveSourceType.CONTROLLED;
        if (cmd.type == 0)
        {
            param.moveDir = UESkillVisual.MoveDir.backward;
        }
        else
        {
            param.moveDir = UESkillVisual.MoveDir.forward;
        }

        if (cmd.height > 0.0f)
        {
            param.moveType = UESkillVisual.MoveType.JUMP;
        }
        else
        {
            param.moveType = UESkillVisual.MoveType.LINEAR;
        }

        param.moveCnt.period = (uint)cmd.duration;
        float durationsec = ((uint)cmd.duration) * 0.001f;
        // Landing starts 0.2 s before the end, clamped at zero. Example: 1000 ms gives durationsec
        // 1.0 and downTime 0.8.
        param.downTime = Mathf.Max(0.0f, ((uint)cmd.duration) * 0.001f - 0.2f);

        param.fromPos = GetPos();
        param.toPos = cmd.pos;
        param.lastRealPos = param.fromPos;

        param.moveDirH = param.toPos - param.fromPos;
        param.moveDirH.y = 0;
        param.speedH = param.moveDirH.magnitude / durationsec;
        param.moveDirH.Normalize();

        // Continuing with height 2: upTime and floattime are 0.32, gravityUp = 2*2/0.1024 =
        // 39.0625, start speed 12.5, gravityDown 39.0625 and floatTime 0.48.
        if (param.moveType == UESkillVisual.MoveType.JUMP)
        {
            param.upTime = param.downTime * 0.4f;
            const float FLOAT_TIME_RATIO = 0.4f;
            float floattime = param.downTime * FLOAT_TIME_RATIO;
            param.maxHeight = cmd.height;
            param.gravityUp = param.maxHeight * 2.0f / (param.upTime * param.upTime);
            param.speedVStart = param.gravityUp * param.upTime;

            param.gravityDown = param.maxHeight * 2.0f / (floattime * floattime);
            param.floatTime = param.downTime - floattime;
        }


        this.FSM.skillVisual.PlayMoveParam(param);
    }

    /// <summary>
    /// A loaded changed entity takes priority and always uses NPC action names; otherwise the
    /// active model is used. Without restart an action already playing only has its speed reset, so
    /// repeated calls keep it running; a name that resolves empty does nothing.
    /// </summary>
    public void PlayAction(UENPCDef.NPC_ACTION act, bool queue = false, bool restart = false, float clipsec = 0.0f, float speedratio = 1.0f)
    {
        if (ChangedEntity != null && ChangedEntity.IsLoaded())
        {
            UENPCDef.NPC_ACTION action = act;
            string name =  UEGlobal.GetActionNames().GetNPCActionName(action);
            if (string.IsNullOrEmpty(name))
                return;

            if(!restart && ChangedEntity.IsActionPlaying(name))
            {
                ChangedEntity.ResetActionAnimSpeed(name,speedratio);
            }
            else
            {
                BelraVex.UEActionParam changedinfo =  new BelraVex.UEActionParam(name);
                changedinfo.playTime = 0; 
                changedinfo.restart = restart;
                changedinfo.clipTime = clipsec;
				changedinfo.playSpeed = speedratio;

                UEObjectUtil.EntityPlayQueueAction(ChangedEntity,changedinfo,queue);
            }
            return;
        }

        BelraVex.UEActorEntity entity = GetActiveEntity();

        if (entity == null || !entity.IsLoaded())
            return;

        string actionenname = null;
        if (IsPlayerShadow())
        {
            // 服务器发过来的name是一个npc action，和玩家的action是共同享受的
            // 模拟玩家显示情况下先从npc action 再player action在玩家的模型上播放
            UEPlayerDef.PLAYER_ACTION actionplayer = UEGlobal.GetActionNames().GetNPCToPlayerAction(act);
            actionenname = UEGlobal.GetActionNames().GetPlayerNormalActName(actionplayer);
        }
        else
        {
             actionenname = UEGlobal.GetActionNames().GetNPCActionName(act);
        }

        if (string.IsNullOrEmpty(actionenname))
            return;

        if (!restart && entity.IsActionPlaying(actionenname))
        {
            entity.ResetActionAnimSpeed(actionenname, speedratio);
            return;
        }
        
        BelraVex.UEActionParam actioninfo = new BelraVex.UEActionParam(actionenname);
        actioninfo.playTime = 0;
        actioninfo.restart = restart;
        actioninfo.clipTime = clipsec;
		actioninfo.playSpeed = speedratio;
		
        UEObjectUtil.EntityPlayQueueAction(entity, actioninfo,queue);
    }

    /// <summary>
    /// Starts a skill action on the active model with the target id and position from att when
    /// given, camera shake on, and effect level and visibility from the helpers below; time is
    /// passed through as the play time.
    /// </summary>
    public override void PlaySkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();

        if (entity == null)
            return;

        BelraVex.UEActionParam actioninfo = new BelraVex.UEActionParam(actname);
        actioninfo.playTime = time;
        actioninfo.restart = restart;
        actioninfo.targetentityid = att == null ? 0 : att.GetTargetID();
        actioninfo.targetPos = att == null ? Vector3.zero : att.targetPos;
        actioninfo.shakecamera = true;
        actioninfo.effectlv = GetEffectLvl();
        actioninfo.showeffect = CanShowSkillEffect();
        actioninfo.hidehiteffect = !CanShowHitEffect();

        entity.PlayAction(actioninfo);

    }

    /// <summary>
    /// Only bosses and player shadows get NORMAL effects, at general level 1 or 2; every other
    /// case, including a missing config or an unknown level, gets LESS.
    /// </summary>
    private BelraVex.EffectLV GetEffectLvl()
    {
        UEConfig cfg = UEGlobal.GetConfig();
        if (cfg == null)
            return BelraVex.EffectLV.LESS;
        if (IsBoss() || IsPlayerShadow())
        {
            switch (cfg.SysSet.GeneralLevel)
            {
                case 0://低
                    return BelraVex.EffectLV.LESS;
                case 1://中，高
                case 2:
                    return BelraVex.EffectLV.NORMAL;
                default:
                    return BelraVex.EffectLV.LESS;
            }
        }
        else
            return BelraVex.EffectLV.LESS;
    }

    /// <summary>
    /// Hit effects need the NPC visible, a config and fast mode off; then they show when the NPC's
    /// selected target is the host, or else only at general level 2 or higher. Example: an NPC
    /// hitting another player at level 1 shows none.
    /// </summary>
    private bool CanShowHitEffect()
    {
        if (!Visible)
            return false;

        UEConfig cfg = UEGlobal.GetConfig();
        if (cfg == null)
            return false;
        if (cfg.SysSet.FastMode)
            return false;

        if (UEGlobal.GetHostPlayerID() != GetSelTarget())
        {
            if (cfg.SysSet.GeneralLevel < 2)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Player shadows show skill effects whenever visible; other NPCs need a device that is not
    /// low-level, or must be a boss.
    /// </summary>
    private bool CanShowSkillEffect()
    {
        if (!Visible)
            return false;

        if (!IsPlayerShadow())
        {
            return (!UEGlobal.IsLowLevelDevice() || IsBoss()) ? true : false;
        }

        return true;
    }

    /// <summary>
    /// Each stop helper does nothing when there is no active model.
    /// </summary>
    public override void StopLayerAction(BelraVex.UEACTIONLAYER layer)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();

        if (entity == null)
            return;

        entity.StopChannelAction(layer);
    }

    public override void StopAllLayerAction()
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();

        if (entity == null)
            return;

        entity.StopAllChannelAction();
    }

    public override void StopActionExceptDeath()
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (entity == null)
            return;

        entity.StopChannelExceptDeath();
    }

    public void StopActionByName(string actName)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if(entity == null)
           return;

       entity.StopActionByName(actName);
    }

    /// <summary>
    /// Applies a hit: shakes the model, subtracts damage with HP floored at 0, shows damage numbers
    /// only for attacks by the host, a host-owned sub-object or a host-summoned NPC, and has the
    /// attacker play the skill's victim action on this model.
    /// </summary>
    public void OnCmd_ObjectBeAttacked(UEGSS2CObjBeAttacked cmd)
    {
		BelraVex.UEActorEntity entity = GetActiveEntity();
        if(entity != null)
            entity.ShakeEntity();

        // Example: CurHP 50 and damage 80 give -30, which is clamped to 0.
        CurHP -= cmd.damage;

        if (CurHP < 0)
            CurHP = 0;

        {
            long idHost = UEGlobal.GetHostPlayerID();
            if (UENetDef.IsSubObjID(cmd.attacker))
            {
                UESubObj atkSubObj = UEGlobal.GetSubObj(cmd.attacker, ID_SPACE.ID_SPACE_CURRENT);
                if (atkSubObj != null)
                {
                    if (atkSubObj.ObjInfo.ownerID == idHost)
                    {
                        UEObjectUtil.ShowDamageInfo(cmd.attacker, NID, cmd.damage, cmd.flags);
                        if (UEGlobal.GetHostInteratorMan() != null)
                        {
                            UEGlobal.GetHostInteratorMan().AddInterator(NID, INTERACT_TYPE.HOST_ATTACK);
                        }
                    }
                }
            }
            else if (UENetDef.IsNPCID(cmd.attacker))
            {
                UENPC atkNpc = UEGlobal.GetNPC(cmd.attacker, ID_SPACE.ID_SPACE_CURRENT);
                if (atkNpc != null && atkNpc.MasterID == idHost)
                {
                    // 只显示自己召唤出来的npc的攻击
                    UEObjectUtil.ShowDamageInfo(cmd.attacker, NID, cmd.damage, cmd.flags);
                }
            }
            else
            {
                // 玩家
                if (idHost == cmd.attacker)
                {
                    UEObjectUtil.ShowDamageInfo(cmd.attacker, NID, cmd.damage, cmd.flags);

                    if (UEGlobal.GetHostInteratorMan() != null)
                    {
                        UEGlobal.GetHostInteratorMan().AddInterator(NID, INTERACT_TYPE.HOST_ATTACK);
                    }
                }

            }
        }

        // The victim action is played by the attacker object found by its id kind, aimed at this
        // NPC's active model; an unknown skill or attacker skips it.
        UESkill skill = UESkill.CreateSkill(cmd.skill);
        if (skill != null)
        {
            skill.SetParam(cmd.actAni);
            skill.SetCurrProcessIndex(cmd.attack_stage);

            if (UENetDef.IsPlayerID(cmd.attacker))
            {
                UEPlayer atkPlayer = UEGlobal.GetPlayerMan().GetPlayer(cmd.attacker);
                if (atkPlayer != null)
                    atkPlayer.PlayAtt(skill.GetVictimActName(), entity);
            }
            else if (UENetDef.IsNPCID(cmd.attacker))
            {
                UENPC atkNpc = UEGlobal.GetNPC(cmd.attacker, ID_SPACE.ID_SPACE_CURRENT);
                if (atkNpc != null)
                    atkNpc.PlayAtt(skill.GetVictimActName(), entity);
            }
            else if (UENetDef.IsSubObjID(cmd.attacker))
            {
                UESubObj atkSubObj = UEGlobal.GetSubObj(cmd.attacker, ID_SPACE.ID_SPACE_CURRENT);
                if (atkSubObj != null)
                    atkSubObj.PlayAtt(skill.GetVictimActName(), entity);
            }
        }

        // During the host's QTE the host's own damage is also reported to the QTE display.
        if (cmd.attacker == UEGlobal.GetHostPlayerID())
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer != null && hostPlayer.InQTEState)
            {
                hostPlayer.QTEMan.ShowSkillDamageInQTE(cmd.skill, cmd.damage);
            }
        }
    }

    /// <summary>
    /// Dead NPCs and skills with no process for the given stage are ignored. The target is set
    /// before the perform parameters are built; cast and move positions stay INVALID_POS unless the
    /// command flags them.
    /// </summary>
    public void OnCmd_ObjectPerformSkill(UEGSS2CObjPerformSkill cmd)
    {
        if (cmd == null || IsDead())
            return;

        UEGSS2CObjPerformSkill performCmd = cmd;
        SetSelTarget(cmd.target);

        UESkill sklPerform = UESkill.CreateSkill(cmd.skill);
        if (sklPerform == null)
            return;

		SkillExpTypes.SKILL_PROCESS processDesc = sklPerform.GetProcessByIndex(performCmd.stage);
        if (processDesc == null)
            return;

        sklPerform.SetParam(cmd.actParam);
        sklPerform.SetCurrProcessIndex(cmd.stage);

        // 施法位置
        Vector3 pvCastPos = UEGlobal.INVALID_POS;
        if (performCmd.has_performpos != 0)
        {
            pvCastPos = performCmd.perform_pos;
        }

        // 自身镜头目标位置
        Vector3 pvMovePos = UEGlobal.INVALID_POS;
        if (performCmd.self_pos_change != 0)
        {
            pvMovePos = performCmd.self_pos;
        }

        // 施法进度条
        if (UEGlobal.GetHostPlayer().GetSelTarget() == NID && HeadDlgMan != null)
        {
			// The cast bar shows only when the host has this NPC selected, at stage 0, for display
			// type 1 or 2, which differ only in the first Init flag. pray_time is in ms, e.g. 1500
			// shows as 1.5 s; the target panel gets the same bar when it is shown.
			SkillExpTypes.SKILL_ESSENCE sklEssense = sklPerform.GetEssence();
            DlgTarget targetDlg = UEGlobal.GetCurTargetUI();
            if (sklPerform.GetEssence().time_display_type == 1 && cmd.stage == 0)
            {
                UEHeadDlgSkill skillProcess = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Skill) as UEHeadDlgSkill;
                skillProcess.Init(true, (float)sklEssense.pray_time / 1000.0f, 0);
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Skill, true);
                if (targetDlg != null && targetDlg.IsShow())
                {
                    targetDlg.ShowSkillProgress(true, (float)sklEssense.pray_time / 1000.0f,
                                                            0, UEGlobal.GetDataMan().GetSkillTextByID(sklEssense.display_name));
                }
            }
            else if (sklPerform.GetEssence().time_display_type == 2 && cmd.stage == 0)
            {
                UEHeadDlgSkill skillProcess = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Skill) as UEHeadDlgSkill;
                skillProcess.Init(false, (float)sklEssense.pray_time / 1000.0f, 0);
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Skill, true);
                if (targetDlg != null && targetDlg.IsShow())
                {
                    targetDlg.ShowSkillProgress(false, (float)sklEssense.pray_time / 1000.0f,
                                                            0, UEGlobal.GetDataMan().GetSkillTextByID(sklEssense.display_name));
                }
            }
        }

        UEObject.PERFORM_PARAM param = new UEObject.PERFORM_PARAM();
        param.skill = sklPerform;
        param.iSklLvl = cmd.level;
        param.nPerform = cmd.stage;
        param.nPerfCycleCount = cmd.cycle_count;
        param.iPerfTime = cmd.perform_time;
        param.wChargeTime = cmd.charge_time;
        param.wChargeMax = cmd.charge_time_max;
        param.target = cmd.target;

        DoPerformStateTrans(param, param.target, pvCastPos, pvMovePos);
    }

    /// <summary>
    /// Instant skills play their action at once against the resolved target model, which stays null
    /// for a missing or unknown target. Other skills go through the FSM: perform parameters are
    /// filled, the move destination snaps to the server position over 100, the skill visual is
    /// shown and EVENT_PERFORM is raised.
    /// </summary>
    private bool DoPerformStateTrans(UEObject.PERFORM_PARAM param,
                                    long idTarget,
                                    Vector3 pvCastPos,
                                    Vector3 pvMovePos)
    {

        if (UESkill.IsInstant(param.skill.GetEssence()))
        {
			BelraVex.UEEntity entity = null;

            if (param.target > 0)
            {
				if (UENetDef.IsNPCID(param.target))
				{
					UENPC target_npc = UEGlobal.GetNPC(param.target, ID_SPACE.ID_SPACE_CURRENT);
					if (target_npc != null)
					{
						entity = target_npc.GetActiveEntity();
					}
				}
				else if (UENetDef.IsPlayerID(param.target))
				{
					UEPlayer player = UEGlobal.GetPlayer(param.target, ID_SPACE.ID_SPACE_CURRENT);
					if (player != null)
					{
						entity = player.GetActiveEntity();
					}
				}
			}
			
			SkillATTParam att = new SkillATTParam(entity,pvCastPos);
            PlaySkillAction(param.skill.GetActName(), true, param.skill.GetActTime(), att);
        }
        else
        {
            EventParamPerform performParam = FSM.Param.Perform;
            performParam.SetParam(idTarget,
                                pvCastPos,
                                param.iSklLvl,
                                param.nPerform,
                                param.iPerfTime,
                                param.wChargeTime,
                                param.wChargeMax,
                                param.nPerfCycleCount,
                                pvMovePos,
                                param.skill);

            if (performParam == null)
                return false;

            //立即让镜头到自己所在位置。不承认惯性，因为npc没有足够的精力去维护这么多东西
            SetDestPos(GetServerPos(), 100);

            this.FSM.skillVisual.ShowSkillVisual(performParam);
            FSM.OnEvent(EVENT_ID.EVENT_PERFORM);
        }
        return true;
    }

    /// <summary>
    /// 用来处理打断技能，简化处理方式，只处理打断尚未攻击的状态的情况
    /// </summary>
    public void OnCmd_InterruptSkill(UEGSS2CInterruptSkill cmd)
    {
        // The FSM receives the interrupt first; the cast bar and target panel are only touched
        // when the host has this NPC selected.
        FSM.OnEvent(EVENT_ID.EVENT_INTERRUPT_SKILL);
        // UI
        if (UEGlobal.GetHostPlayer().GetSelTarget() == NID && HeadDlgMan != null)
        {
            UEHeadDlgSkill skillProcess = HeadDlgMan.TryGet3DTextInstance(UEHeadDlgMan.HeadDlgType.Skill) as UEHeadDlgSkill;
            if (skillProcess != null)
                skillProcess.Interrput();
            DlgTarget targetDlg = UEGlobal.GetCurTargetUI();
            if (targetDlg != null)
                targetDlg.InterruptSkill();
        }
    }

    /// <summary>
    /// 怪物的buff显示
    /// </summary>
    public void SetNewBuffVisualStates(List<byte> newState)
    {
        // Diffs the new id list against BuffVisualStates: ids only in the new list are added, ids
        // only in the old list removed, and ids with no visual config skipped. Before resources
        // are ready the list is only stored, and RefreshBuffVisual replays it after loading.
        // Material effects are set from the whole new list.
        if (newState == null)
            return;

        if (ResReady)
        {
            for (int i = 0; i < newState.Count; i++)
            {
                if (!BuffVisualStates.Contains(newState[i]))
                {
                    UEBuffVisual newVisual = UEBuffVisualConfig.GetBuffVisualById(newState[i]);
                    if (newVisual == null)
                        continue;
                    
                    HandleBuffVisualChange(newVisual, true);
                }
            }
            for (int i = 0; i < BuffVisualStates.Count; i++)
            {
                if (!newState.Contains(BuffVisualStates[i]))
                {
                    UEBuffVisual removeVisual = UEBuffVisualConfig.GetBuffVisualById(BuffVisualStates[i]);
                    if (removeVisual == null)
                        continue;
                    
                    HandleBuffVisualChange(removeVisual, false);
                }
            }
            UEObjectUtil.SetMatEffect(newState, this);
        }

        BuffVisualStates = newState;
    }

    /// <summary>
    /// On add, an existing record for the same id has its effect and action removed before the new
    /// effect is stored, so one id keeps at most one record. An action-only visual gets a record
    /// with gfxID 0. A setScale other than 1 tweens the object scale over 500, and removal tweens
    /// it back to 1.
    /// </summary>
    private void HandleBuffVisualChange(UEBuffVisual buffVisual, bool isAdd)
    {
        if (buffVisual == null)
            return;

        if (isAdd)
        {
            BelraVex.UEActorEntity entity = GetActiveEntity();
            if (entity == null)
                return;



            if (!string.IsNullOrEmpty(buffVisual.effectName))
            {
                BelraVex.EffectParam eParam = new BelraVex.EffectParam();
                eParam.Name = buffVisual.effectName;
                eParam.BindPoint = buffVisual.bindPoint;
                eParam.FollowBindPoint = buffVisual.isFollow;

                long gfxId = UEGlobal.AddEntityEffect(entity, eParam);

                BuffVisualGFX visualGFX = null;
                if (buffVisualDic.TryGetValue(buffVisual.id, out visualGFX))
                {
                    if (visualGFX.entity != null)
                    {
                        visualGFX.entity.RemoveEffect(visualGFX.gfxID);
                    }
                    if (!String.IsNullOrEmpty(buffVisual.actName) && visualGFX.entity != null)
                    {
                        visualGFX.entity.StopActionByName(buffVisual.actName);
                    }
                    buffVisualDic.Remove(buffVisual.id);
                }

                BuffVisualGFX dicValue = new BuffVisualGFX();
                dicValue.entity = entity;
                dicValue.gfxID = gfxId;
                buffVisualDic.Add(buffVisual.id, dicValue);
            }

            if (!string.IsNullOrEmpty(buffVisual.actName))
            {
                PlaySkillAction(buffVisual.actName,true, (int)buffVisual.actDuration);
                if (!buffVisualDic.ContainsKey(buffVisual.id))
                {
                    BuffVisualGFX dicValue = new BuffVisualGFX();
                    dicValue.entity = entity;
                    dicValue.gfxID = 0;
                    buffVisualDic.Add(buffVisual.id, dicValue);
                }
            }

            if (buffVisual.setScale != 1.0f)
            {
                SetDestObjScale(buffVisual.setScale, 500);
            }
        }
        else
        {
            BuffVisualGFX visualGFX = null;
            if(buffVisualDic.TryGetValue(buffVisual.id, out visualGFX))
            {
                if (visualGFX.entity != null)
                {
                    visualGFX.entity.RemoveEffect(visualGFX.gfxID);
                }
                if (!String.IsNullOrEmpty(buffVisual.actName) && visualGFX.entity != null)
                {
                    visualGFX.entity.StopActionByName(buffVisual.actName);
                }
                buffVisualDic.Remove(buffVisual.id);
            }

            if (buffVisual.setScale != 1.0f)
            {
                SetDestObjScale(1.0f, 500);
            }
        }
    }

    /// <summary>
    /// Only monsters have the HP head bar: selecting shows it and marks it selected, unselecting
    /// hides it and clears the mark.
    /// </summary>
    public override void OnSelected()
    {
        if (HeadDlgMan == null)
            return;

        if (IsMonster())
        {
            UEHeadDlgHp dlg = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Hp) as UEHeadDlgHp;
            HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Hp, true);
            dlg.SetSelect(true);
        }
    }

    public override void OnUnSelected()
    {
        if (HeadDlgMan == null)
            return;
        if (IsMonster())
        {
            UEHeadDlgHp dlg = HeadDlgMan.TryGet3DTextInstance(UEHeadDlgMan.HeadDlgType.Hp) as UEHeadDlgHp;
            HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Hp, false);
            if (dlg != null)
            {
                dlg.SetSelect(false);
            }
        }
    }


    #region Inherited
    /// <summary>
    /// Bubble flags from damage flags: NORMAL must equal the whole value, while crit, miss, immune,
    /// invincible and pierce are tested as bits and combined. Example: crit plus pierce sets both
    /// bubble flags but not skill damage.
    /// </summary>
    public void Damaged(long idFrom, int nDamage, UENetDef.GP_DAMAGE_FLAG flags)
    {
        
        UEBubbleDecalList.BUBBLE_TYPE bubbleType = UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN; 
        if (flags == UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_NORMAL)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_SKILL_DAMAGE;
        if((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_CRIT) != 0)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_CRITICAL_STRIKE;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_MISS) != 0)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HITMISSED;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_IMMUNE) != 0)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_IMMUNE;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_INVINCIBLE) != 0)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_INVINCIBLE;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_PIERCE) != 0)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_PIERCE;
        
        AddBubbleText(bubbleType, nDamage.ToString(), idFrom);
    }

    /// <summary>
    /// Without an attacker (idFrom below 0) the text starts at the NAME bind point, or the NPC
    /// position if there is none; with one it starts at the hang point nearest the attacker. An
    /// attacker that cannot be found leaves the NPC position.
    /// </summary>
    public void AddBubbleText(UEBubbleDecalList.BUBBLE_TYPE bubbleType, string content, long idFrom = -1, int debuff = -1)
    {
        Vector3 pos = GetPos();


        BelraVex.UEActorEntity entity = GetActiveEntity();

        if (idFrom < 0)
        {
             if (entity != null)
            {
                Transform nameT = entity.GetModelTransform("NAME");
                if (nameT != null)
                    pos = nameT.position;
            }
        }
        else
        {
            UEObject atkObject = UEGlobal.GetObj(idFrom, ID_SPACE.ID_SPACE_CURRENT);
            if (atkObject != null)
            {
				UnityEngine.Transform t = entity == null ? null : entity.GetNearestBJHangPoint(atkObject.GetPos());
                
                pos = t != null ? t.position : GetPos();
            }
        }

		UEBubbleDecalList.BubbleArg param = new UEBubbleDecalList.BubbleArg();
		param._type = bubbleType;
		param._content = content;
		param._col = Color.white;
		param._pos = pos;
		param._scale = 0.5f;
		param._idFrom = idFrom;
        param.debuff = debuff;
		
        UEBubbleDecalMan.GetInstance().ShowBubbleDecal(param);
    }

    /// <summary>
    /// Selectable only with a config whose can_selected is positive and with neither of the two
    /// state bits tested here set; without a config it cannot be selected.
    /// </summary>
    public override bool CanSelect()
    {
        if (MonDataConf == null)
            return false;

		//判断状态无法选中
		return (MonDataConf.can_selected > 0 && !DoHaveState(2251799813685248ul)
                && !DoHaveState(17179869184ul));
    }

    /// <summary>
    /// Attackable needs a config with can_be_attack positive and the first of those two state bits
    /// clear.
    /// </summary>
    public bool CanBeAttacked()
    {
        return MonDataConf != null && (MonDataConf.can_be_attack > 0 && !DoHaveState(2251799813685248ul));
    }

    /// <summary>
    /// Tab selection additionally requires the NPC not hidden and VisualBan true.
    /// </summary>
    public virtual bool CanSelectByTab()
    {
        if (!CanSelect())
            return false;

        if (IsHide())
            return false;

        if (!VisualBan)
            return false;

        return true;
    }


    public override bool IsDying()
    {
        return DoHaveState(4294967296ul);
    }

    /// <summary>
    /// A player shadow with a portrait id returns the demo player's model, or null while it is
    /// missing; NPCEntity is not used as a fallback. noride is ignored.
    /// </summary>
    public override BelraVex.UEActorEntity GetActiveEntity(bool noride = false)
    {
        if (IsPlayerShadow() && mIDPlayer > 0)
        {
            if (demoPlayer != null)
                return demoPlayer.PlayerEntity;
            return null;
        }

        return NPCEntity;
    }
    #endregion

    #region 状态
    /// <summary>
    /// Leaving combat clears the selected target; a switch in either direction notifies the stand
    /// state if it is current, and entering combat also plays the begin-fight action. A changed
    /// portrait id requests new portrait data or releases the demo player.
    /// </summary>
    public void OnNPCInfoChange(NPCInfoChange2 info)
    {
        NID = info.nid;

        States = info.state;

        bool bLastFighting = Fighting;
        Fighting = (info.incombat == 0) ? false : true;
        if(!Fighting)
        {
            SetSelTarget(0);
        }

        if (bLastFighting != Fighting)
        {
            //战斗开始
            if (Fighting)
            {
                PlayAction(UENPCDef.NPC_ACTION.ACT_BEGIN_FIGHT);
            }

            UENPCStateStand standState = FSM.GetCurStateAs_Stand();
            if(standState != null)
            {
                standState.OnFighingStateChanged();
            }
        }

        //demoplayer
        if (mIDPlayer != info.portrait_roleId)
        {
            mIDPlayer = info.portrait_roleId;

            QueryPlayerShadowInfo();
        }
    }

    #endregion

    /// <summary>
    /// Plays an attack action by name from this NPC's model at target and returns its id, which
    /// SetBuff keeps for later removal; returns -1 with no model, no target or an empty name.
    /// </summary>
    public int PlayAtt(string attPath, BelraVex.UEEntity target)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();

        if (entity == null || target == null || string.IsNullOrEmpty(attPath))
        {
            return -1;
        }

        BelraVex.UEActionParam actionInfo = new BelraVex.UEActionParam(attPath);
        actionInfo.playTime = 0;
        actionInfo.restart = true;
        actionInfo.targetentityid = target.ID;
        actionInfo.shakecamera = false;
        actionInfo.effectlv = GetEffectLvl();
        actionInfo.showeffect = CanShowSkillEffect();
        actionInfo.hidehiteffect = !CanShowHitEffect();

        return entity.PlayAttackActionByName(actionInfo);
    }

    #region Boss
    /// <summary>
    /// 是否是boss
    /// </summary>
    public bool IsBoss()
    {
		// Reads the config without a null check, so callers need MonDataConf set.
		return MonDataConf.boss_type != 0;
	}
	#endregion

    #region Buff
    /// <summary>
    /// for buff
    /// </summary>
    private void TickBuff(uint deltime)
    {
        // Counts down each buff's local timer while it is unpaused; buffs without an end time have
        // no counter.
        for (int i = 0; i < mBuffInfo.Count; i++)
        {
            BuffInfo buff = mBuffInfo[i];
            if (buff.buffCounter != null)
            {
                if (!buff.buffCounter.pause)
                {
                    buff.buffCounter.DecCounter(deltime);
                }
            }
        }
    }

    /// <summary>
    /// 清空buff效果
    /// </summary>
    public void ClearBuffEffect()
    {
        // Clears buff visuals, removes every attack action the buffs started, then empties the
        // list.
        SetNewBuffVisualStates(new List<byte>());
        for (int i = 0; i < mBuffInfo.Count; i++)
        {
            BuffInfo info = mBuffInfo[i];
            BelraVex.BelraVexRoot.UEAttackActionMan.RemoveAttackAction(info.playedAttID);
        }
        mBuffInfo.Clear();
    }

    /// <summary>
    /// Rebuilds the buff list from the notice. A buff matching an old one by id and end time keeps
    /// its attack action id and is not replayed; IsNew is true only when the id was absent
    /// altogether. Old entries with no such match lose their attack actions. The buff dialog is
    /// refreshed only when the host has this NPC selected.
    /// </summary>
    public void SetBuff(UEGSS2CObjectBuffNotify cmd)
    {
        bool bExit = false;
        List<BuffInfo> newBuffInfo = new List<BuffInfo>();

        BelraVex.UEActorEntity entity = GetActiveEntity();

        for (int i = 0; i < cmd.count; i++)
        {
            UEGSS2CObjectBuffNotify.Buff_T buffInfo = cmd.buffList[i];
            BuffInfo newInfo = new BuffInfo();
            newInfo.id = buffInfo.buff;
            newInfo.level = buffInfo.level;

            newInfo.endTime = buffInfo.buffEndTime;

            newInfo.persistTime = buffInfo.persistTime;
            newInfo.sender = buffInfo.sender;

            // Timed buffs get a running counter of persistTime seconds, e.g. persistTime 10 gives
            // a 10000 ms period.
            if (newInfo.endTime > 0)//客户端自己创建一个暂停的计数器
            {
                newInfo.buffCounter = new UECounter();
                newInfo.buffCounter.period = (uint)newInfo.persistTime * 1000;
                newInfo.buffCounter.Reset(true);
                newInfo.buffCounter.pause = false;
            }

            bExit = false;
            bool newbuff = true;

            for (int j = 0; j < mBuffInfo.Count; j++)
            {
                if(mBuffInfo[j].id == buffInfo.buff)
                {
                    newbuff = false;
                }
                // Example: buff 7 refreshed with a new end time has IsNew false, but bExit stays
                // false so its attack action plays again, and the old entry's action is removed in
                // the second loop.
                if (mBuffInfo[j].id == buffInfo.buff 
                    && mBuffInfo[j].endTime == buffInfo.buffEndTime)
                {
                    bExit = true;
                    newInfo.playedAttID = mBuffInfo[j].playedAttID;
                    break;
                }
            }

            newInfo.IsNew = newbuff;

            SkillExpTypes.SKILL_BUFF buffexp = UEBuff.GetBuffById(newInfo.id);
            if (buffexp != null)
            {
                newInfo.icon_id = buffexp.icon;
                newInfo.BuffType = (BuffInfo.BUFF_TYPE)buffexp.debuff;
                newInfo.Desc = UEBuff.GetBuffDesById(newInfo.id);
                // The attack action is played by the sender, player or NPC, on this NPC's model,
                // and its id is kept for removal.
                if (!bExit)
                {
                    String attName = buffexp.GetAttName();

                    if (!string.IsNullOrEmpty(attName))
                    {
                        if (UENetDef.IsPlayerID(buffInfo.sender))
                        {
                            UEPlayer buffsenderplayer = UEGlobal.GetPlayerMan().GetPlayer(buffInfo.sender);
                            if (buffsenderplayer != null)
                                newInfo.playedAttID = buffsenderplayer.PlayAtt(attName, entity);
                        }
                        else if (UENetDef.IsNPCID(buffInfo.sender))
                        {
                            UENPC buffsendernpc = UEGlobal.GetNPC(buffInfo.sender, ID_SPACE.ID_SPACE_CURRENT);
                            if (buffsendernpc != null)
                                newInfo.playedAttID = buffsendernpc.PlayAtt(attName, entity);
                        }
                    }
                }
            }

            newBuffInfo.Add(newInfo);
        }

        for (int i = 0; i < mBuffInfo.Count; i++)
        {
            BuffInfo buff = mBuffInfo[i];
            bool bRemove = true;
            for (int j = 0; j < newBuffInfo.Count; j++)
            {
                if (buff.id == newBuffInfo[j].id
                    && buff.endTime == newBuffInfo[j].endTime)
                {
                    bRemove = false;
                    break;
                }
            }

            if (bRemove)
            {
                BelraVex.BelraVexRoot.UEAttackActionMan.RemoveAttackAction(buff.playedAttID);
            }
        }


        DlgElsePlayerBuff attackdlg = UEGlobal.GetUIMan().GetDialog<DlgElsePlayerBuff>();
        if (attackdlg != null && UEGlobal.GetHostPlayer().GetSelTarget() == NID)
        {
            attackdlg.SetBuffInfo(newBuffInfo);
        }

        mBuffInfo = newBuffInfo;
    }

    public void OnBuffTakeEffect(ushort buffId)
    {
        // Shows the buff's take-effect text only when both the text and the buff data exist,
        // passing the buff's debuff value along.
        string buffDes = UEBuff.GetBuffTakeEffectDesById(buffId);
        SkillExpTypes.SKILL_BUFF buffexp = UEBuff.GetBuffById(buffId);

        if (!String.IsNullOrEmpty(buffDes) && buffexp != null)
            AddBubbleText(UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BUFF, buffDes, -1, buffexp.debuff);
    }

    public void OnFightBubbleNotify(UENetDef.GP_DAMAGE_FLAG flags)
    {
        // Bubble with no text: immune, invincible and miss flags combine, and invincible also
        // plays a 0.3 invincible effect on the model.
        UEBubbleDecalList.BUBBLE_TYPE bubbleType = UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_IMMUNE) != 0)
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_IMMUNE;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_INVINCIBLE) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_INVINCIBLE;
            BelraVex.UEActorEntity entity = GetActiveEntity();
            if (entity != null)
            {
                entity.Invincible(0.3f);
            }
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_MISS) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HITMISSED;
        }
        
        AddBubbleText(bubbleType, string.Empty);
    }
    #endregion

    public void SetBossBreak(UEGSS2CBossBreakNotify cmd)
    {
        // Entering a break starts the timer with dur_sec converted to ms, e.g. 5 gives 5000;
        // leaving pauses it. CurBP is updated in both cases.
        mIsBreak = cmd.isEnter;

        CurBP = cmd.bp;

        if (mIsBreak)
        {
            mCntBossBreak.period = cmd.dur_sec * 1000;
            mCntBossBreak.pause = false;
        }
        else
        {
            mCntBossBreak.pause = true;
        }
    }

    public override void GetHDirToSelTarget(ref Vector3 dir)
    {
        // Writes the horizontal vector to the selected target, not normalized, and leaves dir
        // unchanged when no target object is found.
        UEObject targetObject = UEGlobal.GetObject(GetSelTarget());
        if (targetObject != null)
        {
            Vector3 selfpos = GetPos();
            Vector3 targetpos =  targetObject.GetPos();

            Vector3 hDir = targetpos - selfpos;

            hDir.y = 0;

            dir = hDir;
        }
    }

    protected override void OnObjScaleChanged()
    {
        // Model scale is object scale times strength factor, e.g. 1.2 and 1.5 give 1.8 on each
        // axis.
        base.OnObjScaleChanged();

        var entity = GetActiveEntity();
        if(entity != null)
        {
            entity.Scale = GetObjScale() * mStrongFactor * Vector3.one;
        }
    }

    #region 姓名版

    public string GetShowName()
    {
        // Summoned NPCs whose pack config enables it get an owner-qualified name: the team format
        // when TeamMasterID is set, else the master format, both with the master's player name; a
        // league id then overrides both with the league name. Otherwise Name is returned.
        String name = Name;
        if (SummonPackTID > 0u)
        {//动态显示（召主名字）
            DATA_TYPE dataType;
            SUMMON_MONSTER_NPC_PACK_CONFIG peel = UEGlobal.GetDataMan().GetData(SummonPackTID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SUMMON_MONSTER_NPC_PACK_CONFIG;
            if (peel != null && peel.is_show_master_name > 0u)
            {
                if (MasterID > 0)
                {//召主 Master is XX!
                    if (TeamMasterID > 0)
                    {//召队伍  WWW's XX!(队伍归属情况下召主名字为队名)
                        name = String.Format(UEGlobal.GetString("WHOS_TEAMS_WHOM"), UEGlobal.GetPlayerName(MasterID), Name);
                    }
                    else
                    {
                        name = String.Format(UEGlobal.GetString("WHOS_WHOM"), UEGlobal.GetPlayerName(MasterID), Name);
                    }
                }
                if (LeagueMasterID > 0 && UEGlobal.GetLeagueMan() != null)
                {//召主宗派 WWW(宗派名)'s XX!(宗派归属情况下召主名字为宗派名)
                    name = String.Format(UEGlobal.GetString("WHOS_LEAGUE_WHOM"), UEGlobal.GetLeagueMan().GetLeagueName(LeagueMasterID), Name);
                }
            }
        }

        return name;
    }

    protected override void TickPateText()
    {
        // Refreshes head texts on every call; the name row's visibility depends on Name while its
        // text comes from GetShowName. Every 500 ms of frame time, monsters check whether they are
        // task targets and add or remove the quest icon that IsTaskNpc reads.
        base.TickPateText();

        if(HeadDlgMan != null)
        {
            HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Postfix, NamePostfix);
            HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Name, GetShowName());
            HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Name, !String.IsNullOrEmpty(Name));
            HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Prefix, NamePrefix);
            HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Prefix, !string.IsNullOrEmpty(NamePrefix));
            if (UEGlobal.GetConfig().DebugSet.showID)
            {
                HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.ID, "ID:" + NID + ", tid:" + TID);
            }
            if (UEGlobal.GetConfig().DebugSet.showState)
            {
                HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.State, FSM.curState.idState.ToString());
            }

            if (checkCnt != null && checkCnt.IncCounter((uint)(Time.deltaTime*1000f)))
            {
                checkCnt.Reset(false);
                if (IsMonster() && MonDataConf != null)
                {
                    bool isTaskMonster = false;
                    UEHostTask hTask = UEGlobal.GetHostTaskMan();
                    if(hTask != null)
                        isTaskMonster = hTask.IsTaskMonster(MonDataConf.id);
                    if (isTaskMonster)
                    {
                        if (mQuestSprite == null)
                            mQuestSprite = AddHeadSP("head3d_taskmonster_ico");
                    }
                    else if (mQuestSprite != null)
                    {
                        DeleteHeadSp(mQuestSprite);
                        mQuestSprite = null;
                    }
                }
            }
        }
    }

    protected override void UpdatePateName()
    {
        // Name colour updates are skipped while the head UI is missing or inactive.
        base.UpdatePateName();

        if (HeadDlgMan == null || !HeadDlgMan.gameObject.activeInHierarchy)
            return;

        HeadDlgMan.SetColor(UEHeadDlgMan.HeadDlgType.Name, GetNameColor());
    }
    #endregion

    #region Strong Factor

    public void SetDestStrongFactor(float factor, uint timecnt)
    {
        // timecnt 0 applies the factor now, rescaling only on a real change, and stops any timed
        // change; otherwise UpdateStrongFactor interpolates from the current factor over timecnt
        // ms.
        if (timecnt == 0)
        {
            if (mStrongFactor != factor)
            {
                mStrongFactor = factor;
                OnObjScaleChanged();
            }
            mChangingStrongFactor = false;
        }
        else
        {
            mStartStrongFactor = mStrongFactor;
            mEndStrongFactor = factor;
            mCntStrongFactor.period = timecnt;
            mCntStrongFactor.Reset(false);
            mChangingStrongFactor = true;
        }
    }

    protected void UpdateStrongFactor(uint deltime)
    {
        // Example: from 1.0 to 2.0 over 2000 ms, a counter of 500 gives t 0.25 and factor 1.25;
        // when full the end value is set exactly and the change stops. The model is rescaled on
        // every tick of the change.
        if (mChangingStrongFactor)
        {
            mCntStrongFactor.IncCounter(deltime);
            if (!mCntStrongFactor.IsFull())
            {
                float t = (float)mCntStrongFactor.counter / (float)mCntStrongFactor.period;
                mStrongFactor = mStartStrongFactor + (mEndStrongFactor - mStartStrongFactor) * t;
            }
            else
            {
                mStrongFactor = mEndStrongFactor;
                mChangingStrongFactor = false;
            }

            OnObjScaleChanged();
        }
    }
    #endregion

    #region Play action
    public void PlayStandAction(bool playBornAct = false)
    {
        // The born action's flag is passed as the queue argument, so the stand or fight-stand
        // action is queued behind the born action.
        bool bPlayed = false;
        if (playBornAct)
        {
            SkillATTParam att = new SkillATTParam(GetActiveEntity(), GetPos());
            PlaySkillAction(UEGlobal.GetActionNames().GetNPCActionName(UENPCDef.NPC_ACTION.ACT_BORN), false, 0, att);
            bPlayed = true;
        }

        UENPCDef.NPC_ACTION standAction = Fighting ? UENPCDef.NPC_ACTION.ACT_FIGHT_STAND : UENPCDef.NPC_ACTION.ACT_STAND;
        PlayAction(standAction, bPlayed);
    }

    public void PlayMoveAction(Vector3 movedir, float playspd)
    {
        // Out of combat the run action is used. In combat with face locking the action follows the
        // angle between facing and movement: under 30 degrees forward, over 150 backward,
        // otherwise right or left by the dot product with the right vector; e.g. 90 degrees with
        // positive dot gives right. Without face locking combat uses forward run.
        UENPCDef.NPC_ACTION actname = UENPCDef.NPC_ACTION.ACT_RUN;

        if (Fighting)
        {
            if (LockingFace)
            {
                float angle = Vector3.Angle(GetDir(), movedir);
				if (angle < 30.0f)
				{
					actname = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_F;
				}
				else if (angle > 150.0f)
				{
					actname = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_B;
				}
				else if (Vector3.Dot(GetRight(), movedir) > 0.0f)
				{
					actname = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_R;
				}
				else
				{
					actname = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_L;
				}
            }
            else
            {
                actname = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_F;
            }
        }

        PlayAction(actname, false, false, 0.0f, playspd);
    }

    #endregion

    public override void SetGrayEffect(bool flag)
    {
        BelraVex.UEActorEntity actor = GetActiveEntity();

        if (actor != null)
        {
            actor.ChangeToGray(flag);
        }
    }
	
	
	public void OnGSCmdStopSkill(UEGSS2CStopSkill cmd)
	{
		// Stops the skill visual and, when the host targets this NPC, hides the cast bar and the
		// target panel's progress.
		this.FSM.skillVisual.StopSkill(true);

        if (UEGlobal.GetHostPlayer().GetSelTarget() == NID && HeadDlgMan != null)
        {
            HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Skill, false);
            DlgTarget targetDlg = UEGlobal.GetCurTargetUI();
            if (targetDlg != null)
                targetDlg.HideSkillProgress();
        }
	}
	
	/// <summary>
	/// 是否是任务npc
	/// </summary>
	public bool IsTaskNpc()
    {
		// True only while TickPateText's check has attached the quest icon, so it can trail the
		// task state by up to the 500 ms check interval.
		return mQuestSprite != null;
	}

    #region 模型相关

    /// <summary>
    /// 播放原地旋转动作
    /// </summary>
    public void PlaySpinningAct()
    {
        // Player shadows never spin. A turn of 10 degrees or more while not moving plays the spin
        // action at speed degree/90, at least 1, so 180 degrees plays at 2 and 45 at 1. When not
        // spinning, or while moving, both spin actions are stopped; a spin under 10 degrees does
        // neither.
        if (IsPlayerShadow())
            return;
        SpinningDir nDir = SpinningDir.SPINNING_LEFT;
        float degree = 0;
        if (IsSpinning(ref nDir, ref degree) && this.FSM.GetCurStateAs_Move() == null)//while moving don't play
        {
            if (degree >= 10.0f)
            {
                UENPCDef.NPC_ACTION npcAct = (nDir == SpinningDir.SPINNING_LEFT) ? (UENPCDef.NPC_ACTION.ACT_SPINNING_LEFT) : (UENPCDef.NPC_ACTION.ACT_SPINNING_RIGHT);
                PlayAction(npcAct, false, false, 0.0f, Mathf.Max(1.0f, degree / 90.0f));
            }
        }
        else
        {
            StopActionByName(UEGlobal.GetActionNames().GetNPCActionName(UENPCDef.NPC_ACTION.ACT_SPINNING_LEFT));
            StopActionByName(UEGlobal.GetActionNames().GetNPCActionName(UENPCDef.NPC_ACTION.ACT_SPINNING_RIGHT));
        }
    }
    #endregion

    #region buff icons
    public List<BuffInfo> GetBuffListCopy()
    {
        // The list and each BuffInfo in it are new objects filled by CopyBuffInfo; the result is
        // empty when there is no buff list.
        List<BuffInfo> copyList = new List<BuffInfo>();
        if (mBuffInfo != null)
        {
            for (int i = 0; i < mBuffInfo.Count; i++)
            {
                BuffInfo copyInfo = new BuffInfo();
                copyInfo.CopyBuffInfo(mBuffInfo[i]);
                copyList.Add(copyInfo);
            }
        }

        return copyList;
    }

    public void SetBuffInfo(List<BuffInfo> newBuffInfo)
    {
        // Replaces the buff list reference as given; null is ignored, and no attack actions are
        // started or removed.
        if (newBuffInfo == null)
            return;

        mBuffInfo = newBuffInfo;
    }
    #endregion

    public int GetHpBarNum()
    {
        // Number of extra HP bars from the config, 0 without one.
        if (MonDataConf != null)
            return (int)MonDataConf.show_extra_hp_bar;
        return 0;
    }
	#region demoplayer
    private void QueryPlayerShadowInfo()
    {
        // Requests portrait data for a player shadow with a role id; otherwise releases any demo
        // player.
        if (IsPlayerShadow() && mIDPlayer > 0)
        {
            UEC2SCmd.CmdQueryPortraitInfo(NID);
        }
        else
        {
            ReleasePlayerShadowModel();
        }
    }

    private void ReleasePlayerShadowModel()
    {
        if (demoPlayer != null)
        {
            demoPlayer.Release();
            demoPlayer = null;
        }
    }

    public void SetPlayerShadowInfo(UEGSS2CPlayerPortraitInfo cmd)
    {
        // Rebuilds the demo player from portrait data: the old one is released, a new one is
        // parented at this object's origin with unit scale and no rotation, and its load reports
        // to OnDemoplayerModelLoaded. Ignored for NPCs that are not player shadows.
        if (!IsPlayerShadow())
            return;

        ReleasePlayerShadowModel();

        LoadTime = Time.realtimeSinceStartup;

        demoPlayer = new UEDemoPlayer(null);
        demoPlayer.ObjTransform.parent = ObjTransform;
        demoPlayer.ObjTransform.name = "DemoPlayer";
        demoPlayer.ObjTransform.localPosition = Vector3.zero;
        demoPlayer.ObjTransform.localScale = Vector3.one;
        demoPlayer.ObjTransform.localRotation = Quaternion.identity;

        DemoPlayerInfo info = new DemoPlayerInfo();
        info.profession = cmd.prof;
        info.gender = cmd.gender;
        info.skinId = cmd.skin_id;
        info.weaponId = (uint)(cmd.weapon_tid >= 0 ? cmd.weapon_tid : 0);//weapon_tid为负数表示无装备
        info.loadedCallBack = OnDemoplayerModelLoaded;
		
		playerScale = cmd.scale;
        demoPlayer.Init(info);       
    }
    #endregion

    public override bool IsHide()
    {
        return base.IsHide();
    }

    public bool IsDiappearing()
    {
        // True once Disappear has armed the timer, since it leaves counter nonzero.
        return mCntDisappear.counter != 0;
    }

    protected override void OnHideCounterFull()
    {
        // When the hide timer fills with simplify scheme 2 on, a ready NPC with a default skin
        // drops its skin and attachments, clears the SKIN ready flag and ResReady, and sets
        // mLaterLoadSkin so Tick reloads them when it is visible again.
        base.OnHideCounterFull();

        if (NPCEntity == null || !ResReady)
            return;

        if (!UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_SIMPLIFY_SKEME_2))
            return;

        if (NPCEntity.HasDefaultSkinInModel())
        {
            NPCEntity.RemoveDefaultSkin();
            NPCEntity.RemoveDefaultAttacher();

			RemoveResReadyFlag(BelraVex.UEMODEL_TYPE.SKIN);
			
            ResReady = false;

            mLaterLoadSkin = true;
        }
    }

    public bool ShowDetailTarget()
    {
        // Without a config the detailed target view is shown.
        return MonDataConf == null || MonDataConf.show_detail_target == 1;
    }

    private void TransparentAlpha()
    {
        // Run through SetLoadSkinAction so the configured transparency is set after the skin
        // loads.
        if (MonDataConf != null && MonDataConf.is_transparent)
        {
            NPCEntity.TransparentAlpha(true, false, MonDataConf.transparent_alpha);
        }
    }

    private void DoFadeIn()
    {
        // Resets the inverse transparency to 1, then fades in over fade_in_time toward
        // transparent_alpha, or shows the model at once for info-change spawns, in-sight spawns
        // whose fade_in_out is 0, and NPCs with no config.
        NPCEntity.TransparentOneMinusAlpha(false, false, 1.0f);

        if (MonDataConf != null && !InfoChange && (!BornInSight || MonDataConf.fade_in_out > 0))
        {
            uint fadeinTime = MonDataConf.fade_in_time;
            NPCEntity.Fade(fadeinTime, true, false, true, MonDataConf.transparent_alpha);
        }
        else
        {
            NPCEntity.Visible = true;
        }
    }
}
