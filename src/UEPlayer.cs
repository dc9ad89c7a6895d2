/*
 * Client-side player object that owns a character's scene entities (body, mount, shape-change
 * model, path-move vehicle, wing) and drives them each frame. Setters called from outside mostly
 * record pending values: new skin, new-equip mask, candidate mount, wing, servant, hug partner and
 * shape tid. Tick applies each one only once the body entity reports the resource readiness it
 * needs, so the order is body, then skin, then equipment, mount, wing and servant. Asynchronous
 * load callbacks attach child entities to hangers and call UpdateShowEntity and RefreshBuffVisual.
 * Action, position and direction requests are routed to the active entity and passed on to hug or
 * multi-rider partners; Release tears all of this down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEPlayer : UEObject
{
    /// <summary>
    /// Backing field for IsInRageState; written only through that property's setter, which also
    /// toggles the entity's Voilent effect on each transition.
    /// </summary>
    bool mIsInRageState;
    /// <summary>
    /// Icon sprites added to the name head dialog by UpdateHeadTeamFlag; kept here so the right one
    /// can be deleted when the player's team role changes.
    /// </summary>
    protected UISprite mTeamLeaderFlag;
    protected UISprite mTeamMemberFlag;
    /// <summary>
    /// Indexed by EquipmentSolt; holds the equipment ids last applied by ShowEquipments, which
    /// copies every slot from its argument after choosing the weapon to show.
    /// </summary>
    public uint[] Equips = new uint[(int)EquipmentSolt.ES_MAX];
    /// <summary>
    /// Indexed by UEHostDef.ReputationIndex and read through GetReputaionByIndex; the array length
    /// is PLAYER_REPU_MAX, so any index at or above it throws.
    /// </summary>
    public int[] Reputation = new int[(int)UEHostDef.ReputationIndex.PLAYER_REPU_MAX];
    public byte[] ReputationFlag = new byte[8];
    /// <summary>
    /// Read by ShouldPlayFightingAction to pick fight stand and run poses, by TickRageState to
    /// decide when rage decays, and by the wing cycle, which runs three times slower while it is
    /// true.
    /// </summary>
    public bool Fighting;
    LEAGUE_CASTES mLeagueCaste;

    /// <summary>
    /// Buff list counted down by TickBuff, searched linearly by DoHaveBuff and GetBuffInfo, and
    /// scanned by RefreshBuffVisual to pick the control buff shown over the head.
    /// </summary>
    protected List<BuffInfo> mLstBuffInfo;

    // 变身处理
    protected uint mShapeTidToChange;

    // 装备处理
    protected uint mEquipCRC;
    /// <summary>
    /// Nonzero means mNewEquips holds equipment waiting to be shown; Tick passes them to
    /// ShowEquipments once the skin is ready and then zeroes this. Only zero versus nonzero is
    /// tested: SimpleChangeShape sets every bit and the HorcruxId setter ORs in bit 1.
    /// </summary>
    protected uint mNewEquipMask;
    /// <summary>
    /// Pending equipment ids, indexed by EquipmentSolt, that Tick applies while mNewEquipMask is
    /// nonzero.
    /// </summary>
    protected uint[] mNewEquips = new uint[(int)EquipmentSolt.ES_MAX];
    /// <summary>
    /// Pending skin id; Tick shows it through ShowSkin once the body entity is ready and then
    /// resets it to 0, so 0 means nothing pending.
    /// </summary>
    protected uint mNewSkinID;
    /// <summary>
    /// Skin currently shown because of a simple shape transform, or 0 when the player's own skin is
    /// shown; ShowSkin compares against it to avoid reloading the same skin.
    /// </summary>
    protected uint mSimpleChangeShowSkin;

    // 用于玩家选取武器时将attacher用武器id显示(主要用于雷剑配置中)
    protected uint mHorcruxId;
    /// <summary>
    /// Weapon id attached by ShowEquipments; ShowEquipments keeps at most one of this and
    /// mCurShowHorcrux nonzero and skips re-attaching when the wanted model is already shown.
    /// </summary>
    protected uint mCurShowWeapon;
    protected uint mCurShowHorcrux;

    // 路线移动
    protected int mPathMoveModelType;
    /// <summary>
    /// Together with mPathMoveModelType, forms the key SetPathMoveModel compares to skip repeat
    /// calls; type 1 loads this path as ChangedEntity, type 2 as PathMoveEntity, and type 0 means
    /// no path-move model.
    /// </summary>
    protected string mPathMoveModelPath;
    /// <summary>
    /// Set when the path-move model was loaded as ChangedEntity, and cleared when SetPathMoveModel
    /// deletes it.
    /// </summary>
    protected bool mPathMoveChangeShape;
    /// <summary>
    /// Last special move whose action was played; PlaySpecialPathMoveAction returns early when
    /// asked for the same value, so an action plays only when the special move changes.
    /// </summary>
    protected BelraVex.SPECIAL_MOVE mSpeicalPathMoveFlag;
    /// <summary>
    /// Counter with a 3000 ms period, set up in the constructor.
    /// </summary>
    protected UECounter mCntPathMoveFlyAct;
    /// <summary>
    /// StartPathMoveActions returns early unless this is ACT_INVALID; SetPathMoveModel resets it to
    /// ACT_INVALID whenever the path-move model changes.
    /// </summary>
    protected UEPlayerDef.PLAYER_ACTION mLastPathMoveAct;

    /// <summary>
    /// Written only through SetCampMask, which is virtual, so a subclass override runs on every
    /// CampMask assignment, including the one in this constructor.
    /// </summary>
    protected uint mCampMask;

    // 联盟相关
    protected UELeague mLeague;

    // 琴瑟相关
    protected UEPlayerDef.BIND_MODE mCandBindMode;
    /// <summary>
    /// Pending hug partner id set by StartHug; Tick calls BindBuddy with it each frame until
    /// BindBuddy returns true, then clears it and mCandBindMode.
    /// </summary>
    protected long mCandBindBuddyID;


    // 可能会显示的宠物
    protected uint mCandServantShapeID;
    /// <summary>
    /// Shape id last given to SetServant; unlike mCandServantShapeID it is not cleared when Tick
    /// creates the servant, so GetServServantShapeID still reports it.
    /// </summary>
    protected uint mServServantShapeID;

    /// <summary>
    /// When true, a newly loaded mount fades in over 1000 ms and PlayMountAction plays the ride-up
    /// or seat action before standing.
    /// </summary>
    public bool mRideOnInSight;
    /// <summary>
    /// Mount template waiting to load; Tick calls LoadMountModel once the skin is ready and then
    /// clears it.
    /// </summary>
    uint mCandidateMountID;
    /// <summary>
    /// CID of the player whose multi-rider mount this player sits on, or 0 when none; on the leader
    /// itself it equals its own CID, which is how isMultiMountLeader and isMultiMountTaker tell the
    /// roles apart.
    /// </summary>
    public long MultiMountLeader;
    /// <summary>
    /// Seat index used with the hanger tables in UEModelBoneDef and with the host mount's per-seat
    /// queries; the leader's seat is 0.
    /// </summary>
    public int MultiMountPos;
    /// <summary>
    /// Set by RideMountTaker; Tick retries attaching this player to the leader's mount each frame
    /// until the leader's mount entity is loaded, then clears it.
    /// </summary>
    bool mCandidateMultiMount;
    /// <summary>
    /// Filled only on the leader: seat index to CID of the player in that seat; takers write their
    /// own entry when they attach and remove it when they get off.
    /// </summary>
    public Dictionary<int, long> MultiMountTakers = new Dictionary<int, long>();

    /// <summary>
    /// Wing template waiting to load; Tick loads it once the skin is ready, after SetWing has
    /// removed any previous wing entity.
    /// </summary>
    public uint mCandidateWingID;
    /// <summary>
    /// Cycle timer for showing and hiding the wing; its period is (show_time + hide_time) seconds
    /// in milliseconds, tripled while fighting.
    /// </summary>
    public UECounter WingCounter;
    /// <summary>
    /// True while the wing is in its shown phase; UpdateShowEntity only makes the wing visible when
    /// this is set.
    /// </summary>
    public bool WingFadeIn;
    public bool WingFadeOut;

    /// <summary>
    /// Set when weapons or the effect level change; Tick builds the weapon enhance effects once the
    /// weapons and their attachers are loaded, then clears it.
    /// </summary>
    bool isLoadingEffect;
    protected BelraVex.UEEffect weaponEnhanceEffectL;
    protected BelraVex.UEEffect weaponEnhanceEffectR;
    /// <summary>
    /// The four textures below are filled asynchronously by the GetWeapon...CallBack methods and
    /// stay null until their loads finish.
    /// </summary>
    protected Texture weaponEffectTexL;
    protected Texture weaponEffectTexR;
    protected Texture weaponDistortTexL;
    protected Texture weaponDistortTexR;
    /// <summary>
    /// Resource names last requested for the enhance textures, or empty when none; ShowWeaponEffect
    /// reloads a texture only when its newly built name differs, and Release unregisters the
    /// callbacks under these names.
    /// </summary>
    protected string weaponEffectTexResNameL = string.Empty;
    protected string weaponEffectTexResNameR = string.Empty;
    protected string weaponDistortTexResNameL = string.Empty;
    protected string weaponDistortTexResNameR = string.Empty;
    /// <summary>
    /// Hand load flags, cleared together by SetWeaponFinished(null, true) before attaching and set
    /// per hand when an ATTACH load reports; IsWeaponLoaded reads them.
    /// </summary>
    protected bool LeftWeaponLoaded;
    protected bool RightweaponLoaded;

    /// <summary>
    /// Starts paused; the first PlaySkillAction unpauses it and Tick advances it until full. On
    /// low-level devices another player's skill effects show only after it is full.
    /// </summary>
    protected UECounter effectCnt;

    /// <summary>
    /// Builds the per-player helper objects and counters; no entity is created here,
    /// LoadPlayerModel does that.
    /// </summary>
    public UEPlayer(UEPlayerMan manager)
    {
        ClassID = OBJECT_CLASS.OCID_PLAYER;
        PlayerMan = manager;
        DictBuffVisual = new Dictionary<int, BuffVisualGFX>();
        CureParam = new CURE_RELATE_PARAM();
        GatherParam = new GATHER_PARAM();
        mLstBuffInfo = new List<BuffInfo>();
        BuffVisualStates = new List<byte>();
        PlayerAABB = new BelraVex.AABB();
        PlayerAABB.Center = Vector3.zero;
        // Half-sizes of the selection box: 0.2 wide and deep and 0.9 high, giving a 1.8-tall box
        // that SetPos centres 0.9 above the feet.
        PlayerAABB.Extents = new Vector3(0.2f, 0.9f, 0.2f);
        DieInSight = false;
        PathMoveWalker = new UEBezierWalker();
        mCntPathMoveFlyAct = new UECounter();
        mCntPathMoveFlyAct.period = 3000;
        mCntPathMoveFlyAct.Reset(false);
        mLastPathMoveAct = UEPlayerDef.PLAYER_ACTION.ACT_INVALID;
        // Goes through SetCampMask, so a subclass override sees this initial value.
        CampMask = 3u;
        BattleCamp = UENetDef.BATTLE_CAMP.NONE;
        isFirstAchievementSyn = true;
        mSpeicalPathMoveFlag = BelraVex.SPECIAL_MOVE.SPECIAL_PM_NONE;

        // 翅膀
        WingCounter = new UECounter();

        // Default check period in milliseconds, used when the system setting config cannot be
        // found.
        uint effectperiod = 5000;
        UESystemSettingConfig lowLevelSetting = UEXmlConfigMan.GetInstance().GetConfig<UESystemSettingConfig>(UEXmlConfigMan.ConfigType.SystemSetting);
        if (lowLevelSetting != null)
        {
            effectperiod = (uint)lowLevelSetting.mLowLevelSetting.playerEffectCheckPeriod;
        }
        effectCnt = new UECounter();
        effectCnt.period = effectperiod;
        // Paused until the first skill is played; see PlaySkillAction and CanShowSkillEffect.
        effectCnt.pause = true;
        effectCnt.Reset(false);

        CntRageUpdate = new UECounter();
        // Rage decays in steps of 100 ms; TickRageState converts this period to seconds to size
        // each step.
        CntRageUpdate.period = 100;
        CntRageUpdate.Reset(false);
        // Left paused; TickRageState unpauses it when decay must run.
        CntRageUpdate.pause = true;

        CntOutOfFighting = new UECounter();
        // A 7000 ms counter, created paused; this class's Tick does not advance it.
        CntOutOfFighting.period = 7000;
        CntOutOfFighting.Reset(false);
        CntOutOfFighting.pause = true;

        IsPlayerEntitySet = false;

        MarriageState = UEPlayerDef.MARRIAGE_STATE.SINGLE;
        SpouseId = 0;

        DuelInfo = new DUEL_INFO();

        furnitureInteract = new FurnitureInteract();
        // Required because the FurnitureInteract constructor leaves both ids at 0, which
        // isInFurnitureInteraction would report as an active interaction; Reset sets them to -1.
        furnitureInteract.Reset();
    }

    public UEPlayerMan PlayerMan { get; set; }
    public long CID { get; set; }
    public string Name { get; set; }
    public int RenameTime { get; set; }
    public int Gender { get; set; }
    public int Profession { get; set; }
    public int Branch { get; set; }
    /// <summary>
    /// Player's own skin as last passed to ShowSkin; it keeps the own skin even while a simple
    /// transform shows another one.
    /// </summary>
    public uint SkinID { get; protected set; }
    public int CurShownEffectLvl { get; protected set; }    // 客户端当前最佳的特效等级
    public int ServerEffectLvl { get; protected set; }      // 服务器提供的特效等级

    /// <summary>
    /// Bitmask of gp_object_state flags sent for this object; DoHaveState, IsDead, IsDying and
    /// similar checks read it.
    /// </summary>
    public ulong States { get; set; }
    public uint CampMask { get { return mCampMask; } set { SetCampMask(value); } }
    public bool isInvader() { return DoHaveState(gp_object_state.G_STATE_INVADER); }
    /// <summary>
    /// True when any bit of objState is set in States, so passing several flags ORed together tests
    /// whether any one of them is set.
    /// </summary>
    public bool DoHaveState(ulong objState)
    {
        return (States & objState) != 0;
    }

    public UENetDef.BATTLE_CAMP BattleCamp { get; set; }
    public int Level { get; set; }
    public int PKLevel { get; set; }
    public int PKValue { get; set; }
    public int CurHP { get; set; }
    public int CurMP { get; set; }
    public int CurRage { get; set; }           // 怒气
    public int MaxHP { get; set; }
    public int MaxMP { get; set; }
    public int MaxRage { get; set; }           // 怒气池最大值
    /// <summary>
    /// Acts only on a real change; entering rage turns on the entity's Voilent effect only once
    /// IsPlayerEntitySet is true, while leaving turns it off whenever an entity exists. The field
    /// is updated even when no entity is there.
    /// </summary>
    public bool IsInRageState
    {
        get { return mIsInRageState; }
        set
        {
            if (value != mIsInRageState)
            {
                if (value == true)
                {
                    BelraVex.UEActorEntity Entity = PlayerEntity;
                    if (Entity != null && IsPlayerEntitySet)
                    {
                        Entity.Voilent(true);
                    }
                }
                else
                {
                    BelraVex.UEActorEntity Entity = PlayerEntity;
                    if (Entity != null)
                    {
                        Entity.Voilent(false);
                    }
                }
                mIsInRageState = value;
            }
        }
    }
    public int AtkType { get; set; }
    public int CombatVal { get; set; }
    public int FightPower { get; set; }
    public bool InSanctuary { get; set; }
    public bool InFreePVP { get; set; }
    public int Achievement { get; set; }
    public UEPlayerDef.MARRIAGE_STATE MarriageState { get; set; }
    public long SpouseId { get; set; }

    /// <summary>
    /// Main body entity; created by LoadPlayerModel, parented under ObjTransform once loaded, and
    /// host to the weapon, wing and hug attachers.
    /// </summary>
    public BelraVex.UEActorEntity PlayerEntity { get; set; }
    /// <summary>
    /// Set once the body entity has loaded and been parented; IsInRageState requires it before
    /// turning on the rage effect.
    /// </summary>
    public bool IsPlayerEntitySet { get; set; }
    public BelraVex.UEActorEntity MountEntity { get; set; }
    /// <summary>
    /// Model for a wholesale shape change or a type-1 path-move model; while it is loaded it
    /// replaces the body for actions and visibility.
    /// </summary>
    public BelraVex.UEActorEntity ChangedEntity { get; set; }
    public BelraVex.UEActorEntity PathMoveEntity { get; set; }
    public BelraVex.UEActorEntity WingEntity { get; set; }
    public UETeam Team { get; set; }

    /// <summary>
    /// Calls OnPlayerLeagueCasteChanged only when the value actually changes.
    /// </summary>
    public LEAGUE_CASTES LeagueCaste
    {
        get { return mLeagueCaste; }
        set
        {
            if (mLeagueCaste != value)
            {
                mLeagueCaste = value;
                OnPlayerLeagueCasteChanged();
            }
        }
    }

    // 变身相关
    public BODY_TRANSFORM_CONFIG ChangedShapeConf { get; private set; }
    /// <summary>
    /// Buff visual ids currently applied to the entity; SetNewBuffVisualStates compares a new list
    /// against it to add and remove effects.
    /// </summary>
    public List<byte> BuffVisualStates { get; set; }
    /// <summary>
    /// Buff visual id to the entity and effect handle created for it, so removing the buff can take
    /// off exactly that effect and action.
    /// </summary>
    public Dictionary<int, BuffVisualGFX> DictBuffVisual { get; set; }

    public CURE_RELATE_PARAM CureParam { get; set; }

    public GATHER_PARAM GatherParam { get; set; }

    public BelraVex.AABB PlayerAABB { get; set; }

    // 路线移动
    public uint PathMoveTID { get; set; }
    /// <summary>
    /// Check-point index inside the path-move config; -1 after OnEndPathMove, and callbacks treat
    /// -1 as a finished path move.
    /// </summary>
    public int PathMoveIndex { get; set; }
    /// <summary>
    /// Forward tilt in radians, kept within plus or minus 45 degrees by StartPathMovePose and
    /// TickPathMoveFlyPose.
    /// </summary>
    public float PathMoveLean { get; set; }
    /// <summary>
    /// Sideways roll in radians applied to the up vector while flying a path; clamped to plus or
    /// minus 40 degrees.
    /// </summary>
    public float PathMovePushPitch { get; set; }
    /// <summary>
    /// move_env of the current check point; 1 attaches the body to the vehicle's Stander hanger,
    /// any other value to its Rider hanger.
    /// </summary>
    public int PathMoveType { get; protected set; }
    public List<BuffInfo> LstBuffInfo { get { return mLstBuffInfo; } }

    public UEBezierWalker PathMoveWalker { get; private set; }

    public UEServant Servant { get; protected set; }
    public UEFollowing Following { get; protected set; }

    // 琴瑟相关
    public UEPlayerDef.BIND_MODE BindMode { get; set; }
    /// <summary>
    /// CID of the hug partner, or 0; with BindMode it decides whether positions, directions and
    /// actions are passed on to the partner.
    /// </summary>
    public long BindBuddyID { get; set; }

    public bool isFirstAchievementSyn { get; set; }
    /// <summary>
    /// Set as soon as riding is requested, before the mount entity exists; 0 means not mounted.
    /// </summary>
    public uint MountID { get; private set; }
    /// <summary>
    /// Wing actually shown, which can come from a simple transform; WingID keeps the player's own
    /// wing.
    /// </summary>
    public uint CurShowWingID { get; set; }
    public uint WingID { get; set; }
    public UETitleInfo mTitleInfo { get; set; }
    public uint Flowers { get; set; }
    public byte HelpSacrificeTime { get; set; }
    public FurnitureInteract furnitureInteract { get; set; }

    /// <summary>
    /// Asynchronous texture callback; a null result keeps the previous value. The same delegate is
    /// passed to ReleaseAssetCallback so the request can be withdrawn.
    /// </summary>
    void GetWeaponEffectTexCallBackL(string resName, object res)
    {
        if(null != res)
		{
			weaponEffectTexL = res as Texture;
		}
    }

    /// <summary>
    /// Profession 2 waits for both hands; every other profession only needs the right hand to
    /// report loaded.
    /// </summary>
    bool IsWeaponLoaded()
    {
        if (Profession != 2)
        {
            return RightweaponLoaded;
        }
        return RightweaponLoaded && LeftWeaponLoaded;
    }

    /// <summary>
    /// weaponHanger: RightHand/LeftHand
    /// reset: 强制重置加载状态(用于重新加载武器时)
    /// </summary>
    void SetWeaponFinished(string weaponHanger, bool reset = false)
    {
        // Used before attaching new weapons, so only ATTACH load reports that arrive afterwards
        // mark the hands loaded again.
        if (reset)
        {
            RightweaponLoaded = false;
            LeftWeaponLoaded = false;
            return;
        }

        if (string.IsNullOrEmpty(weaponHanger))
        {
            return;
        }

        // Only the exact hanger names RightHand and LeftHand set a flag; any other name leaves
        // both flags unchanged.
        if (weaponHanger.Equals("RightHand"))
        {
            RightweaponLoaded = true;
        }

        if (weaponHanger.Equals("LeftHand"))
        {
            LeftWeaponLoaded = true;
        }
    }

    /// <summary>
    /// if failed , return false . 
    /// </summary>
    public bool GetWeaponAttacher(out GameObject left, out GameObject right)
    {
        left = null;
        right = null;

        if (null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return false;
        }

        switch (Profession)
        {
            case 1:
            case 3:
            case 4:
            case 5:
                right = PlayerEntity.GetModelAttacher("RightHand") as GameObject;
                left = null;
                return null != right;
            case 2:
            case 6:
                right = PlayerEntity.GetModelAttacher("RightHand") as GameObject;
                left = PlayerEntity.GetModelAttacher("LeftHand") as GameObject;
                return null != left && null != right;
            default:
                return false;
        }
    }
    /// <summary>
    /// Base players never report moving; subclasses override.
    /// </summary>
    public virtual bool IsMoving() { return false; }
    public virtual bool ShouldPlayFightingAction()
    {
        return Fighting;
    }
    public bool IsPathMoving() { return DoHaveState(gp_object_state.G_STATE_PATHMOVING); }
    /// <summary>
    /// Detaches the player from the furniture's hang point, turns them to face along the hang
    /// transform's right axis (or its opposite when end_face_to is nonzero), frees the point, plays
    /// the ending action, reparents the body and stops the move layer.
    /// </summary>
    public void EndFurnitureInteraction()
    {
        UEHomeFurnitureMan furniturMan = UEGlobal.GetFurnitureMan();
        if (furniturMan != null)
        {
            UEHomeFurnitureObjBase furnitureObj = furniturMan.GetFurnitureObj(furnitureInteract.furnitureId);
            if (furnitureObj != null && furnitureObj.InteractOperate != null && furnitureObj.GetActiveEntity() != null)
            {
                furnitureObj.GetActiveEntity().DettachEntityHanger(BelraVex.UEModelBoneDef.HomeFurnitureHanger[furnitureInteract.hangInteractId]);

                UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT interactHang = furnitureObj.InteractOperate.GetFurnitureHang(furnitureInteract.hangInteractId) as UEInteractFurnitureActionOperate.FURNITTURE_HANG_POINT_INTERACT;
                if (interactHang != null && interactHang.interactTransform != null)
                {
                    if (interactHang.end_face_to == 0)
                    {
                        SetDir(interactHang.interactTransform.right);
                    }
                    else
                    {
                        SetDir(-interactHang.interactTransform.right);
                    }

                    interactHang.isUsingPlayerId = 0;

                    // 播放结束动作
                    furnitureObj.PlayAction(interactHang.ending_operation, false, false, 0.0f, 1.0f);
                }

                // Resets the player's interaction ids and reopens the furniture's events only when
                // the furniture object and its interaction data were found.
                furnitureInteract.Reset();
                furnitureObj.InteractOperate.isEventActive = true;
                if (PlayerEntity != null)
                {
                    PlayerEntity.Parent = ObjTransform;
                }

                StopLayerAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
            }
        }

        // Runs even when the furniture could not be found, so the standby layer is recovered in
        // every case.
        if (PlayerEntity != null)
        {
            PlayerEntity.RecoverChannelActionForce(BelraVex.UEACTIONLAYER.STANDBY_LAYER);
        }
    }

    /// <summary>
    /// Looks up the leader recorded in MultiMountLeader, which may be this player. True only when
    /// that leader has a mount id, a loaded mount entity, at least one entry in MultiMountTakers
    /// and a mount the host mount data marks as multi-rider.
    /// </summary>
    public bool isRidingMultiMountWithOther()
    {
        UEPlayer leader = UEGlobal.GetPlayer(MultiMountLeader,0);
        if (leader != null && leader.MountID > 0 && leader.MountEntity != null && leader.MountEntity.IsLoaded() && leader.MultiMountTakers.Count > 0)
        {
            UEHostMount hostMount = UEGlobal.GetHostMount();
            if (hostMount != null && hostMount.isMountMulti(leader.MountID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both checks must hold: a shared multi-rider mount is in use and this player's CID is the
    /// recorded leader.
    /// </summary>
    public bool isMultiMountLeader()
    {
        if (isRidingMultiMountWithOther() && MultiMountLeader == CID)
        {
            return true;
        }
        return false;
    }

    public bool isMultiMountTaker()
    {
        if (isRidingMultiMountWithOther() && MultiMountLeader != CID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty for anyone but the leader. Resolves each CID in MultiMountTakers through PlayerMan,
    /// silently dropping players not found; with withLeader false an entry holding the leader's own
    /// CID is skipped.
    /// </summary>
    public List<UEPlayer> GetMultiMountPlayerList(bool withLeader = true)
    {
        List<UEPlayer> arr = new List<UEPlayer>();
        if (isMultiMountLeader())
        {
            foreach (KeyValuePair<int, long> pos in MultiMountTakers)
            {
                if (pos.Value == CID && !withLeader)
                {
                    continue;
                }

                UEPlayer player = PlayerMan == null ? null : PlayerMan.GetPlayer(pos.Value);
                if (player != null)
                {
                    arr.Add(player);
                }
            }
        }
        return arr;
    }

    public void LeaderRemoveBind()
    {
        // The list is built first because each taker's dismount removes its own seat from
        // MultiMountTakers, which cannot change while being enumerated.
        List<UEPlayer> arr = GetMultiMountPlayerList(false);
        for (int idx = 0; idx < arr.Count; ++idx)
        {
            arr[idx].MountPetForTaker(false);
        }
        // After the takers are off, the leader's own multi-mount state is cleared.
        MultiMountLeader = 0;
        MultiMountPos = 0;
        MultiMountTakers.Clear();
    }

    public virtual Vector3 GetMoveDir() { return GetDir(); }
    /// <summary>
    /// Only records the skin; Tick shows it once the body entity is ready.
    /// </summary>
    public void SetNewSkin(uint skin) { mNewSkinID = skin; }

    /// <summary>
    /// Returns false when no model path exists for this gender and profession. Reuses the existing
    /// body entity by changing its path, so attachers referring to it stay valid.
    /// </summary>
    public bool LoadPlayerModel()
    {
        string PathName = UEPlayerUtil.GetPlayerModelPath(Gender, Profession);
        if (string.IsNullOrEmpty(PathName))
        {
            return false;
        }

        if (PlayerEntity == null)
        {
            PlayerEntity = BelraVex.BelraVexRoot.Scene.AddActor(PathName);
        }
        else
        {
            PlayerEntity.PathName = PathName;
        }

        // Clears every ready flag, so Tick holds back skin, equipment, mount and wing work until
        // the reloaded body reports again.
        ClearResReadyFlag();
        LoadTime = Time.realtimeSinceStartup;

        // The host player loads first and keeps its assets for the game's lifetime; other players
        // load at lower priority and keep assets only for the scene.
        if (IsHostPlayer())
        {
            PlayerEntity.Priority = BelraVex.LOADPRIORITY.HIGHEST;
            PlayerEntity.StayType = BelraVex.ASSET_STAY_TYPE.GAME_LIFE;
            PlayerEntity.EntityType = (int)BelraVex.ENTTTY_ARTIST_TYPE.UEENTITY_HOST_ARTIST;
        }
        else
        {
            PlayerEntity.Priority = BelraVex.LOADPRIORITY.HIGH;
            PlayerEntity.StayType = BelraVex.ASSET_STAY_TYPE.SCENE_LIEF;
            PlayerEntity.EntityType = (int)BelraVex.ENTTTY_ARTIST_TYPE.UEENTITY_PLAYER_ARTIST;
        }

        PlayerEntity.OnLoadResource = OnPlayerModelLoaded;
        // Skin and attachments are skipped during the body load; Tick applies them later through
        // ShowSkin and ShowEquipments once the body is ready.
        PlayerEntity.AddModelSkipFlag(BelraVex.UEMODEL_TYPE.SKIN);
        PlayerEntity.AddModelSkipFlag(BelraVex.UEMODEL_TYPE.ATTACH);
        PlayerEntity.UpdateHeadName = true;
        PlayerEntity.HasShadow = true;
        PlayerEntity.Load();


        return true;
    }

    /// <summary>
    /// Always deletes any previous changed-shape entity and creates a new one, so calling it twice
    /// with the same path loads twice.
    /// </summary>
    public bool LoadChangedModel(string modelpath)
    {
        if (string.IsNullOrEmpty(modelpath))
        {
            return false;
        }

        if (ChangedEntity != null)
        {
            BelraVex.BelraVexRoot.Scene.DelEntity(ChangedEntity);
        }

        ChangedEntity = BelraVex.BelraVexRoot.Scene.AddActor("PlayerChangedEntity");
        ChangedEntity.OnLoadResource = OnChangedModelLoaded;
        ChangedEntity.PathName = modelpath;
        ChangedEntity.StayType = BelraVex.ASSET_STAY_TYPE.SCENE_LIEF;
        if (IsHostPlayer())
        {
            ChangedEntity.Priority = BelraVex.LOADPRIORITY.HIGHEST;
        }
        else
        {
            ChangedEntity.Priority = BelraVex.LOADPRIORITY.HIGH;
        }
        ChangedEntity.Load();
        return true;
    }

    /// <summary>
    /// Returns true only when a new mount entity was created and loading started; it returns false
    /// when the config or path is missing or when the existing mount already uses the same model.
    /// </summary>
    public bool LoadMountModel(uint tid)
    {
        MOUNT_CONFIG mountconf = UEDataUtil.GetMountConfig(tid);
        if (mountconf == null)
        {
            return false;
        }

        string PathName = UEGlobal.GetDataMan().GetPathByID(mountconf.file_model);
        if (string.IsNullOrEmpty(PathName))
        {
            return false;
        }

        // A mount with another model is detached from the body and deleted before the new one is
        // created.
        if (MountEntity != null && MountEntity.PathName != PathName)
        {
            MountEntity.DettachEntityHanger("Rider");
            BelraVex.BelraVexRoot.Scene.DelEntity(MountEntity);
            MountEntity = null;
        }

        if (MountEntity == null)
        {
            MountEntity = BelraVex.BelraVexRoot.Scene.AddActor(PathName);
            MountEntity.OnLoadResource = OnMountModelLoaded;
            MountEntity.StayType = BelraVex.ASSET_STAY_TYPE.SCENE_LIEF;
            // Mounts with a link_limit above 1 load at the host's priority even for other players.
            if (IsHostPlayer() || mountconf.link_limit > 1)
            {
                MountEntity.Priority = BelraVex.LOADPRIORITY.HIGHEST;
            }
            else
            {
                MountEntity.Priority = BelraVex.LOADPRIORITY.HIGH;
            }
            MountEntity.Load();
            MountEntity.HasShadow = true;

            return true;            
        }
        return false;
    }

    /// <summary>
    /// Needs a loaded or loading body to hang the wing on; returns false without a body, a config,
    /// a path, or when the current wing already uses this model.
    /// </summary>
    public bool LoadWingModel(uint tid)
    {        
        WING_CONFIG config = UEDataUtil.GetWingConfig(tid);
        if (PlayerEntity == null || config == null)
        {
            return false;
        }

        string path = UEGlobal.GetDataMan().GetPathByID(config.file_model);
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }

        if (WingEntity != null && WingEntity.PathName != path)
        {
            PlayerEntity.DettachEntityHanger("Wing");
            BelraVex.BelraVexRoot.Scene.DelEntity(WingEntity);
            WingEntity = null;
        }

        if (WingEntity == null)
        {
            WingEntity = BelraVex.BelraVexRoot.Scene.AddActor(path);
            WingEntity.OnLoadResource = OnWingModelLoaded;
            // NO_WAITING load type, unlike the other entities loaded by this class.
            WingEntity.LoadType = BelraVex.UEENTITY_LOAD_TYPE.NO_WAITING;
            WingEntity.StayType = BelraVex.ASSET_STAY_TYPE.SCENE_LIEF;
            if (IsHostPlayer())
            {
                WingEntity.Priority = BelraVex.LOADPRIORITY.HIGHEST;
            }
            else
            {
                WingEntity.Priority = BelraVex.LOADPRIORITY.HIGH;
            }
            WingEntity.Load();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing until the body model is loaded. A simple transform with its own skin shows that
    /// skin; dropping or replacing such a transform shows tidSkin again. Example: transform skin
    /// 500 shown, then transinfo null with tidSkin 200: 500 differs from 200, so skin 200 loads and
    /// mSimpleChangeShowSkin becomes 0.
    /// </summary>
    public void ShowSkin(uint tidSkin, BODY_TRANSFORM_CONFIG transinfo)
    {
        if (null == PlayerEntity || null == PlayerEntity.Model || !PlayerEntity.IsLoaded())
        {
            return;
        }

        if (transinfo != null && transinfo.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_SIMPLE)
        {
            if (transinfo.skin_id > 0)
            {
                if (transinfo.skin_id != mSimpleChangeShowSkin)
                {
                    mSimpleChangeShowSkin = transinfo.skin_id;
                    SetModelSkin(mSimpleChangeShowSkin);
                }
            }
            else
            {
                // Transform without a skin: reload the own skin if a transform skin was showing,
                // or if the own skin itself changed.
                if ((mSimpleChangeShowSkin > 0 && mSimpleChangeShowSkin != tidSkin) || SkinID != tidSkin)
                {
                    SetModelSkin(tidSkin);
                }
                mSimpleChangeShowSkin = 0;
            }
        }
        else if (mSimpleChangeShowSkin > 0)
        {
            if (mSimpleChangeShowSkin != tidSkin)
            {
                SetModelSkin(tidSkin);
            }
            mSimpleChangeShowSkin = 0;
        }
        else if (SkinID != tidSkin)
        {
            SetModelSkin(tidSkin);
        }

        // Recorded in every branch so SkinID always holds the player's own skin.
        SkinID = tidSkin;

        if (IsHostPlayer() && UEGlobal.GetDemoPlayerMan() != null)
        {
            UEGlobal.GetDemoPlayerMan().HostSkinDirty = true;
        }
    }

    /// <summary>
    /// Picks the female model ids when Gender is nonzero and the male ids otherwise; an unknown
    /// weapon or tidweapon 0 leaves both paths empty, which removes both hand attachers.
    /// </summary>
    public void AttachWeapon(uint tidweapon)
    {
        string weaponPathL = string.Empty;
        string weaponPathR = string.Empty;
        EQUIPMENT_ESSENCE conf = UEDataUtil.GetEquipEssence(tidweapon);
        if (null != conf)
        {
            uint idModelR = (0 != Gender) ? conf.file_model_female : conf.file_model_male;
            weaponPathR = UEGlobal.GetDataMan().GetPathByID(idModelR);

            uint idModelL = (0 != Gender) ? conf.file_model_female_l : conf.file_model_male_l;
            weaponPathL = UEGlobal.GetDataMan().GetPathByID(idModelL);
        }

        AttachWeaponByModelPath(weaponPathL, weaponPathR);
    }

    //  AttachWeapon worked with model path once called . 
    //  empty or unset param means to remove weapon of that hand .
    void AttachWeaponByModelPath(string weaponPathL, string weaponPahtR)
    {
        // Flags are reset and effect rebuilding requested before the entity check, so an unloaded
        // body still keeps effects pending.
        SetWeaponFinished(null, true);      // 武器已卸除
        isLoadingEffect = true;

        if (null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        // Clearing the ATTACH ready flag makes the new attachments report again through
        // OnPlayerModelLoaded.
        RemoveResReadyFlag(BelraVex.UEMODEL_TYPE.ATTACH);
        if (string.IsNullOrEmpty(weaponPathL) && string.IsNullOrEmpty(weaponPahtR))               // 没有武器
        {
            PlayerEntity.RemoveAttacher("RightHand");
            PlayerEntity.RemoveAttacher("LeftHand");

            // With no weapon nothing will load, so the effect level is refreshed directly here.
            ShowWeaponEffect(ChangedShapeConf);
            return;
        }

        // Each hand is handled separately: an empty path removes that hand's attacher, a path
        // equips it on the hand's weapon hanger.
        if (string.IsNullOrEmpty(weaponPahtR))
        {
            PlayerEntity.RemoveAttacher("RightHand");
        }
        else
        {
            PlayerEntity.EquipAttacher("RightHand", weaponPahtR, "HH_RightHandWeapon", "CC_Weapon");
        }

        if (string.IsNullOrEmpty(weaponPathL))
        {
            PlayerEntity.RemoveAttacher("LeftHand");
        }
        else
        {
            PlayerEntity.EquipAttacher("LeftHand", weaponPathL, "HH_LeftHandWeapon", "CC_Weapon");
        }
    }

    /// <summary>
    /// Every failure (wrong data type, missing config, empty model path) clears the skin instead of
    /// keeping the old one; the model id is chosen by Gender as in AttachWeapon.
    /// </summary>
    public void SetModelSkin(uint tidSkin)
    {
        if (null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        // Clearing the SKIN ready flag holds back Tick's equipment, mount, wing and servant steps
        // until the new skin reports loaded.
        RemoveResReadyFlag(BelraVex.UEMODEL_TYPE.SKIN);

        DATA_TYPE datatype;
        System.Object data = UEGlobal.GetDataMan().GetData(tidSkin, ID_SPACE.ID_SPACE_CONFIG, out datatype);
        SKIN_CONFIG skin_conf = data as SKIN_CONFIG;
        if (datatype != DATA_TYPE.DT_SKIN_CONFIG)
        {
            PlayerEntity.SetModelSkin(null);
            return;
        }
        if (null == skin_conf)
        {
            PlayerEntity.SetModelSkin(null);
            return;
        }

        uint tidSkinModel = (0 != Gender) ? skin_conf.female_model : skin_conf.male_model;
        string modelPath = UEGlobal.GetDataMan().GetPathByID(tidSkinModel);
        if (string.IsNullOrEmpty(modelPath))
        {
            PlayerEntity.SetModelSkin(null);
            return;
        }
        PlayerEntity.SetModelSkin(modelPath);
    }

    /// <summary>
    /// Chooses what to attach: a simple transform with its own skin shows the transform's weapon;
    /// otherwise an equipped weapon shows the horcrux models when mHorcruxId is set, or the weapon
    /// itself; with no weapon both hands are cleared. Then every slot is copied into Equips; equips
    /// needs ES_MAX entries.
    /// </summary>
    public bool ShowEquipments(uint[] equips, BODY_TRANSFORM_CONFIG transinfo)
    {
        if (null == PlayerEntity || null == PlayerEntity.Model || !PlayerEntity.IsLoaded())
        {
            return false;
        }

        int solt = (int)EquipmentSolt.ES_WEAPON;
        bool changed = false;
        // 泡泡,宠物,poi显示使用变身的武器信息
        if (transinfo != null && transinfo.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_SIMPLE && transinfo.skin_id > 0)
        {
            // The horcrux marker is reset so a later return to the horcrux re-attaches it.
            if (transinfo.weapon_id != mCurShowWeapon)
            {
                mCurShowWeapon = transinfo.weapon_id;
                mCurShowHorcrux = 0;
                changed = true;
                AttachWeapon(mCurShowWeapon);
            }
        }
        else if (equips[solt] > 0)
        {
            if (mHorcruxId > 0)
            {
                if (mCurShowHorcrux != mHorcruxId)
                {
                    mCurShowHorcrux = mHorcruxId;
                    mCurShowWeapon = 0;

                    string weaponPathL = string.Empty;
                    string weaponPahtR = string.Empty;
                    // Horcrux model paths depend on profession and gender and are filled by
                    // reference before both hands are attached.
                    UEHostHorcrux.GetModelPath(mHorcruxId, Profession, Gender, ref weaponPathL, ref weaponPahtR);
                    AttachWeaponByModelPath(weaponPathL, weaponPahtR);
                    changed = true;
                }
            }
            else if (mCurShowWeapon != equips[solt])
            {
                mCurShowWeapon = equips[solt];
                mCurShowHorcrux = 0;
                changed = true;
                AttachWeapon(equips[solt]);
            }
        }
        else
        {
            // Unlike the other branches this always re-attaches, even when no weapon was shown
            // before.
            mCurShowWeapon = 0;
            mCurShowHorcrux = 0;
            changed = true;
            AttachWeapon(0);
        }

        // The demo player manager is told to refresh only for the host and only when the shown
        // weapon changed.
        if (IsHostPlayer() && UEGlobal.GetDemoPlayerMan() != null)
        {
            if (changed)
            {
                UEGlobal.GetDemoPlayerMan().HostEquipDirty = true;
            }
        }

        for (int j = 0; j < (int)EquipmentSolt.ES_MAX; ++j)
        {
            if (equips[j] != Equips[j])
            {
                Equips[j] = equips[j];
            }
        }
        return true;
    }

    /// <summary>
    /// Effect level comes from the server unless a simple transform supplies a positive effect_lvl.
    /// Nothing happens when the level is unchanged; otherwise old effects are destroyed and
    /// textures re-requested, and Tick builds the new effects once weapons are attached.
    /// </summary>
    protected void ShowWeaponEffect(BODY_TRANSFORM_CONFIG transinfo)
    {
        int newNhanceLvl = ServerEffectLvl;
        // 泡泡,宠物,poi显示使用变身的武器特效信息
        if (transinfo != null && transinfo.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_SIMPLE && transinfo.effect_lvl > 0)
        {
            newNhanceLvl = (int)transinfo.effect_lvl;
        }

        if (newNhanceLvl != CurShownEffectLvl)
        {
            CurShownEffectLvl = newNhanceLvl;
            isLoadingEffect = true;

            // 首先卸载已有的武器特效
            if (null != weaponEnhanceEffectL)
            {
                weaponEnhanceEffectL.Destroy();
                weaponEnhanceEffectL = null;
            }

            if (null != weaponEnhanceEffectR)
            {
                weaponEnhanceEffectR.Destroy();
                weaponEnhanceEffectR = null;
            }

            // 根据最佳的特效等级，删掉原来的贴图资源，重新加载对应的贴图资源
            UEWeaponEnhanceConf.WeaponEnhanceSetting setting = UEGlobal.GetWeaponEnhanceSetting(Profession, CurShownEffectLvl);

            if (null != setting)
            {
                if (null != setting.LeftWeapon)
                {
                    // Resource names are a fixed prefix plus the configured texture name; an empty
                    // configured name yields the bare prefix, which IsWeaponEnhanceTexResReady
                    // treats as nothing to wait for.
                    string effectTexResName = "Texture&TexForWeapon&" + setting.LeftWeapon.effectTex;
                    string distortTexResName = "Texture&TexForWeapon&" + setting.LeftWeapon.distortTex;

                    // Only a changed name unregisters the old callback, clears the texture and
                    // starts a new asynchronous load, so the same texture is not fetched twice.
                    if (!weaponEffectTexResNameL.Equals(effectTexResName))
                    {
                        BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponEffectTexResNameL, GetWeaponEffectTexCallBackL);
                        weaponEffectTexL = null;

                        weaponEffectTexResNameL = effectTexResName;
						BelraVex.BelraVexRoot.ResMgr.GetAsset(weaponEffectTexResNameL, GetWeaponEffectTexCallBackL, BelraVex.LOADPRIORITY.NORMAL, BelraVex.ASSET_STAY_TYPE.USE_LIFE, BelraVex.LOAD_ASYNC.ASYNC);
                    }

                    if (!weaponDistortTexResNameL.Equals(distortTexResName))
                    {
                        BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponDistortTexResNameL, GetWeaponDistortTexCallBackL);
                        weaponDistortTexL = null;

                        weaponDistortTexResNameL = distortTexResName;
						BelraVex.BelraVexRoot.ResMgr.GetAsset(weaponDistortTexResNameL, GetWeaponDistortTexCallBackL, BelraVex.LOADPRIORITY.NORMAL, BelraVex.ASSET_STAY_TYPE.USE_LIFE, BelraVex.LOAD_ASYNC.ASYNC);
                    }
                }

                if (null != setting.RightWeapon)
                {
                    string effectTexResName = "Texture&TexForWeapon&" + setting.RightWeapon.effectTex;
                    string distortTexResName = "Texture&TexForWeapon&" + setting.RightWeapon.distortTex;

                    if (!weaponEffectTexResNameR.Equals(effectTexResName))
                    {
                        BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponEffectTexResNameR, GetWeaponEffectTexCallBackR);
                        weaponEffectTexR = null;

                        weaponEffectTexResNameR = effectTexResName;
						BelraVex.BelraVexRoot.ResMgr.GetAsset(weaponEffectTexResNameR, GetWeaponEffectTexCallBackR, BelraVex.LOADPRIORITY.NORMAL, BelraVex.ASSET_STAY_TYPE.USE_LIFE, BelraVex.LOAD_ASYNC.ASYNC);
                    }

                    if (!weaponDistortTexResNameR.Equals(distortTexResName))
                    {
                        BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponDistortTexResNameR, GetWeaponDistortTexCallBackR);
                        weaponDistortTexR = null;

                        weaponDistortTexResNameR = distortTexResName;
						BelraVex.BelraVexRoot.ResMgr.GetAsset(weaponDistortTexResNameR, GetWeaponDistortTexCallBackR, BelraVex.LOADPRIORITY.NORMAL, BelraVex.ASSET_STAY_TYPE.USE_LIFE, BelraVex.LOAD_ASYNC.ASYNC);
                    }
                }
            }

            // Unlike ShowEquipments, this marks the demo manager dirty without checking for the
            // host player.
            if(UEGlobal.GetDemoPlayerMan() != null)
            {
                UEGlobal.GetDemoPlayerMan().HostEquipDirty = true;
            }
        }
    }

    /// <summary>
    /// Asynchronous distortion texture callback for the left hand; a null result keeps the previous
    /// texture.
    /// </summary>
    void GetWeaponDistortTexCallBackL(string resName, object res)
    {
		if(res != null)
		{
        	weaponDistortTexL = res as Texture;
		}
    }

    void GetWeaponEffectTexCallBackR(string resName, object res)
    {
		if(res != null)
		{
        	weaponEffectTexR = res as Texture;
		}
    }

    void GetWeaponDistortTexCallBackR(string resName, object res)
    {
		if(res != null)
		{        
        	weaponDistortTexR = res as Texture;
		}
    }

    /// <summary>
    /// Checks only the left-hand effect and distortion textures; each counts as ready when its name
    /// is empty or the bare prefix, or when its texture has arrived.
    /// </summary>
    bool IsWeaponEnhanceTexResReady()
    {
        bool lTexReady = false;
        bool rTexReady = false;

        if (string.IsNullOrEmpty(weaponEffectTexResNameL) || weaponEffectTexResNameL.Equals("Texture&TexForWeapon&"))
        {
            lTexReady = true;
        }
        else if (weaponEffectTexL != null)
        {
            lTexReady = true;
        }

        if (string.IsNullOrEmpty(weaponDistortTexResNameL) || weaponDistortTexResNameL.Equals("Texture&TexForWeapon&"))
        {
            rTexReady = true;
        }
        else if (weaponDistortTexL != null)
        {
            rTexReady = true;
        }

        return lTexReady && rTexReady;
    }

    /// <summary>
    /// Called by the body entity once per loaded model part. Every call records the part's ready
    /// flag, and ATTACH reports mark the hand loaded; only ENTITY reports continue, to parent the
    /// body, create the head text, restore stealth, re-hang the wing and refresh visibility and
    /// buff visuals.
    /// </summary>
    protected virtual void OnPlayerModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        SetResReadyFlag(param.LoadType);
        if (param.LoadType == BelraVex.UEMODEL_TYPE.ATTACH)
        {
            SetWeaponFinished(param.HangerName);        // 装备已加载
        }

        if (param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY || null == PlayerEntity || null == PlayerEntity.GameObject)
        {
            return;
        }

        // Load time is measured from LoadTime, set when LoadPlayerModel started.
        BelraVex.UEPerformance.GetInstance().AddLoadPlayerTime(Name, Time.realtimeSinceStartup - LoadTime);

        if (param.LoadType == BelraVex.UEMODEL_TYPE.ENTITY)
        {
            PlayerEntity.Parent = ObjTransform;

            Transform ptrans = PlayerEntity.GetModelTransform("NAME");
            CreateTextMan(ptrans);

            IsPlayerEntitySet = true;
            // Stealth set before the body existed is applied now that the entity is there.
            if (DoHaveState(gp_object_state.G_STATE_STEALTH))
            {
                SetSneak(true, 0);
            }
        }
        else if (param.LoadType == BelraVex.UEMODEL_TYPE.ATTACH)
        {
            ShowWeaponEffect(ChangedShapeConf);
        }

        // 处理翅膀
        if (WingEntity != null)
        {
            if (CurShowWingID > 0)
            {                    
                PlayerEntity.AddEntityAttacher("Wing", WingEntity, "HH_shenti", "CC_Spine");
                WING_CONFIG config = UEDataUtil.GetWingConfig(CurShowWingID);
                // Example: show_time 5 and hide_time 10 give a 15000 ms cycle.
                WingCounter.period = (config.show_time + config.hide_time) * 1000;
                WingCounter.Reset(false);
                if (config.fadeIn_time > 0)
                {
                    WingEntity.NoMaterialFade(config.fadeIn_time * 1000, true, true);
                    WingFadeIn = true;
                    WingFadeOut = false;
                }
                PlayWingAction();
            }
        }
        UpdateShowEntity();
        //处理状态图标
        RefreshBuffVisual();
    }

    /// <summary>
    /// Base behaviour only stores the mask; subclasses can override to react.
    /// </summary>
    protected virtual void SetCampMask(uint mask) { mCampMask = mask;}

    /// <summary>
    /// Waits for the whole changed model to load, then puts it at the object's transform, moves the
    /// head text onto it (or drops the head when the transform hides name info) and picks its first
    /// action.
    /// </summary>
    protected virtual void OnChangedModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        if (param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY || null == ChangedEntity || null == ChangedEntity.GameObject)
        {
            return;
        }

        if (!param.IsAllLoaded)
        {
            return;
        }

        ChangedEntity.GameObject.transform.parent = ObjTransform;
        ChangedEntity.GameObject.transform.position = ObjTransform.position;
        ChangedEntity.GameObject.transform.rotation = ObjTransform.rotation;

        if (null != ChangedShapeConf && ChangedShapeConf.is_disable_name_info != 0)
        {
            UEHeadDlgManPool.GetInstance().ReleaseObjHeadRef(this);
            ReleaseHeadDlgMan();
        }
        else
        {
            Transform ptrans = ChangedEntity.GetModelTransform("NAME");
            CreateTextMan(ptrans);
        }

        UpdateShowEntity();

        // A type-1 path-move model can finish loading after the path move ended; then it is torn
        // down at once, otherwise path-move actions start.
        if (mPathMoveModelType == 1)
        {
            if (PathMoveTID == 0 || PathMoveIndex == -1)
            {
                SetPathMoveModel(0, null);
            }
            else
            {
                StartPathMoveActions();
            }
        }
        else
        {
            PlayStandAction();
        }

        //处理状态图标
        RefreshBuffVisual();      
    }

    /// <summary>
    /// In sight, a multi-rider mount plays the seat-specific action and other mounts play ride-up;
    /// in every case the stand action is then played.
    /// </summary>
    public virtual void PlayMountAction(bool rideinsight)
    {
        if (rideinsight)
        {
            UEHostMount hostMount = UEGlobal.GetHostMount();
            if (hostMount == null)
            {
                return;
            }

            if(MountID > 0 && hostMount.isMountMulti(MountID))
            {
                PlayAction(hostMount.GetMountAction(MountID, MultiMountPos));
            }
            else
            {
                PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_RIDE_UP);
            }    
        }

        PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_STAND);
    }

    /// <summary>
    /// restart false keeps an already running fly loop from restarting when this is called again
    /// each wing cycle.
    /// </summary>
    public virtual void PlayWingAction()
    {
        if (WingEntity != null && UEGlobal.GetActionNames() != null)
        {
            BelraVex.UEActionParam param = new BelraVex.UEActionParam(UEGlobal.GetActionNames().GetWingAct(UEPlayerDef.WING_ACTION.WINGACT_FLY));
            param.playTime = 0;
            param.restart = false;
            param.clipTime = 0.0f;
            param.playSpeed = 1.0f;

            WingEntity.PlayAction(param);
        }
    }

    /// <summary>
    /// Needs the mount and a loaded body, a mount config and the host mount data; it then chooses
    /// ground-normal alignment, resets the scale at once, zooms the host camera and hangs the body
    /// on the seat or Rider hanger.
    /// </summary>
    protected virtual void OnMountModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        if (param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY || MountEntity == null || null == MountEntity.GameObject || null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        if (!param.IsAllLoaded)
        {
            return;
        }

        MOUNT_CONFIG mountconf = UEDataUtil.GetMountConfig(MountID);
        if (mountconf == null)
        {
            return;
        }

        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
        {
            return;
        }

        SetUseGroundNormal(null != mountconf && mountconf.stand_type == 1);
        SetDestObjScale(1.0f, 0);

        if (IsHostPlayer())
        {
            hostMount.CameraZoomForMount(MountID);
        }

        // A multi-rider mount uses the per-seat hanger tables indexed by MultiMountPos; other
        // mounts use the single Rider hanger.
        if (MountID > 0 && hostMount.isMountMulti(MountID))
        {
            MountEntity.AddEntityAttacher(BelraVex.UEModelBoneDef.MulitiRideHanger[MultiMountPos], PlayerEntity, BelraVex.UEModelBoneDef.HHMulitiRide[MultiMountPos], hostMount.GetMultiMountPlayerHangStr(MountID,MultiMountPos));
        }
        else
        {
            MountEntity.AddEntityAttacher("Rider", PlayerEntity, "HH_Ride", "CC_Ride");
        }

        MountEntity.Parent = ObjTransform;

        // Only rides started in sight fade the mount in over one second.
        if (mRideOnInSight)
        {
            MountEntity.Fade(1000, true);
        }
        UpdateShowEntity();
        PlayMountAction(mRideOnInSight);
        RefreshBuffVisual();
    }

    /// <summary>
    /// Hangs the loaded wing on the body's spine hanger, restarts the show cycle with an optional
    /// fade-in, refreshes visibility and starts the fly action.
    /// </summary>
    protected virtual void OnWingModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        if (param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY || WingEntity == null || null == WingEntity.GameObject || null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        if (WingEntity == null)
            return;

        PlayerEntity.AddEntityAttacher("Wing", WingEntity, "HH_shenti", "CC_Spine");

        WING_CONFIG config = UEDataUtil.GetWingConfig(CurShowWingID);
        if (config != null)
        {
            WingCounter.period = (config.show_time + config.hide_time) * 1000;
            WingCounter.Reset(false);
            if (config.fadeIn_time > 0)
            {
                WingEntity.NoMaterialFade(config.fadeIn_time * 1000,true,true);
                WingFadeIn = true;
                WingFadeOut = false;
            }
        }
        UpdateShowEntity();

        PlayWingAction();
    }

    /// <summary>
    /// 作为版本，应加载坐骑资源，加载完成后再设置坐骑
    /// </summary>
    protected virtual void OnPathMoveModelLoaded(BelraVex.UEEntityMessageParam param)
    {
        if (param.LoadType != BelraVex.UEMODEL_TYPE.ENTITY || PathMoveEntity == null || null == PathMoveEntity.GameObject || null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        SetDestObjScale(1.0f, 0);

        if (1 == PathMoveType)
        {
            PathMoveEntity.AddEntityAttacher("Stander", PlayerEntity, "HH_Stand", "CC_Stand");
        }
        else
        {
            PathMoveEntity.AddEntityAttacher("Rider", PlayerEntity, "HH_Ride", "CC_Ride");
        }
        PathMoveEntity.Parent = ObjTransform;

        if (0 == PathMoveTID || -1 == PathMoveIndex)
        {
            SetPathMoveModel(0, null);
        }
        else
        {
            StartPathMoveActions();
        }
        UpdateShowEntity();
        RefreshBuffVisual();
    }

    public override bool IsDead() { return DoHaveState(gp_object_state.G_STATE_DEAD); }
    /// <summary>
    /// The TestCheck methods count both values already applied and values still pending in Tick.
    /// </summary>
    public bool TestCheckHaveSkin() { return (SkinID > 0 || mNewSkinID != 0); }
    public bool TestCheckHaveWeapon() { return (Equips[(int)EquipmentSolt.ES_WEAPON] > 0 || (mNewEquipMask > 0 && mNewEquips[(int)EquipmentSolt.ES_WEAPON] != 0)); }
    public bool TestCheckHaveMount() { return (MountID > 0 || mCandidateMountID != 0); }

    /// <summary>
    /// Per-frame driver. Applies pending work in dependency order: skin after the body, equipment
    /// after the skin, shape change after the body, weapon effects after weapons; then hug, mount,
    /// multi-rider seat, wing, servant, following and rage.
    /// </summary>
    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
        CalculateDist();

        if (effectCnt != null && !effectCnt.IsFull())
        {
            effectCnt.IncCounter(deltime);
        }

        TickBuff(deltime);

        // Homeland state is read before the body check because wing hiding and weapon hiding below
        // both use it.
        bool inHomeland = false;
        if (UEGlobal.GetHomelandMan() != null)
        {
            inHomeland = UEGlobal.GetHomelandMan().IsInHomeInstance();
        }

        if (null == PlayerEntity)
        {
            return;
        }
        if (IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
        {
            // With the simplify switch on, an invisible player keeps its new skin pending until it
            // becomes visible again.
            if (Visible || !UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_SIMPLIFY_SKEME_1)) 
            {
                if (mNewSkinID > 0)
                {
                    ShowSkin(mNewSkinID, ChangedShapeConf);
                    mNewSkinID = 0;
                }
            }

        }

        // Equipment waits for the skin, because attaching weapons needs the skinned model.
        if (IsResReady(BelraVex.UEMODEL_TYPE.SKIN) && mNewEquipMask > 0)
        {
            if (IsHostPlayer())
            {
                BelraVex.UELogMan.LogMsg(string.Format("Host Show Equipment, weapon {0}", mNewEquips[(int)EquipmentSolt.ES_WEAPON]));
            }

            ShowEquipments(mNewEquips, ChangedShapeConf);
            mNewEquipMask = 0;
        }

        if (null != PlayerEntity)
        {
            PlayerEntity.SetHideWeapon(inHomeland);
        }

        if (null != weaponEnhanceEffectR)
        {
            weaponEnhanceEffectR.Update();
        }

        if (null != weaponEnhanceEffectL)
        {
            weaponEnhanceEffectL.Update();
        }

        // A pending shape change runs once the body is ready: a wholesale change loads the
        // separate model, a simple change re-queues skin, equipment, effect and wing. The tid is
        // cleared even when no config was found.
        if (mShapeTidToChange > 0 && null != PlayerEntity && IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
        {
            if (null != ChangedShapeConf)
            {
                if (ChangedShapeConf.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_WHOLESALE)
                {
                    string changedmodelpath = UEGlobal.GetDataMan().GetPathByID(ChangedShapeConf.whole_trans_model);
                    LoadChangedModel(changedmodelpath);
                }
                else if (ChangedShapeConf.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_SIMPLE)
                {
                    //客户端直接操纵，模型做了变化，武器没卸
                    SimpleChangeShape(ChangedShapeConf);
                }
            }
            mShapeTidToChange = 0;
        }

        GameObject left, right;
        // 新武器资源已加载完毕，重新添加特效
        if (isLoadingEffect && PlayerEntity != null && !PlayerEntity.MaterialMan.IsInMaterialActive() && IsWeaponLoaded() && GetWeaponAttacher(out left, out right))           // 变化过程中不加载特效
        {
            UEWeaponEnhanceConf.WeaponEnhanceSetting setting = UEGlobal.GetWeaponEnhanceSetting(Profession, CurShownEffectLvl);

            if (null != setting)
            {
                if (null != left)
                {
                    UEPlayerUtil.HandelWeaponEnhanceData(left, Profession, weaponEffectTexL, weaponDistortTexL, setting.LeftWeapon, CurShownEffectLvl, ref weaponEnhanceEffectL, ref weaponEnhanceEffectR);
                }

                if (null != right)
                {
                    UEPlayerUtil.HandelWeaponEnhanceData(right, Profession, weaponEffectTexR, weaponDistortTexR, setting.RightWeapon, CurShownEffectLvl, ref weaponEnhanceEffectR, ref weaponEnhanceEffectL);
                }
            }

            // Cleared only after a successful build, so the attempt repeats every frame until the
            // conditions hold.
            isLoadingEffect = false;
            OnObjScaleChanged();
        }

        // BindBuddy returns false while either body is still loading, so the hug is retried each
        // frame until it attaches.
        if (mCandBindBuddyID > 0L && BindBuddy(mCandBindBuddyID))
        {
            mCandBindBuddyID = 0L;
            mCandBindMode = UEPlayerDef.BIND_MODE.BIND_NONE;
        }

        // Mounts also wait for the skin; LoadMountModel's result is ignored and the candidate is
        // cleared either way.
        if (mCandidateMountID > 0 && IsResReady(BelraVex.UEMODEL_TYPE.SKIN))
        {
            LoadMountModel(mCandidateMountID);
            mCandidateMountID = 0;
        }

        if (mCandidateMultiMount)
        {
            UEPlayer leader = UEGlobal.GetPlayer(MultiMountLeader,0);
            // The seat is taken only once the leader's mount entity has loaded and the leader is
            // another player.
            if (leader != null && leader.MountEntity != null && leader.MountEntity.IsLoaded() && MultiMountLeader != CID)
            {
                leader.MultiMountLeader = MultiMountLeader;
                leader.MultiMountPos = 0;
                // The taker registers itself in the leader's seat table and copies the leader's
                // mount id, which later routes actions through the mount mode.
                leader.MultiMountTakers[MultiMountPos] = CID;
                MountID = leader.MountID;

                MOUNT_CONFIG mountconf = UEDataUtil.GetMountConfig(MountID);
                if (mountconf == null)
                {
                    // These early returns end the whole Tick for this frame, so wing, servant,
                    // following and rage updates also wait until the seat is taken;
                    // mCandidateMultiMount stays set, so the attempt repeats.
                    return;
                }

                SetUseGroundNormal(null != mountconf && mountconf.stand_type == 1);
                SetDestObjScale(1.0f, 0);

                UEHostMount hostMount = UEGlobal.GetHostMount();
                if (hostMount == null)
                {
                    return;
                }

                leader.MountEntity.AddEntityAttacher(BelraVex.UEModelBoneDef.MulitiRideHanger[MultiMountPos], PlayerEntity, BelraVex.UEModelBoneDef.HHMulitiRide[MultiMountPos], hostMount.GetMultiMountPlayerHangStr(MountID, MultiMountPos));
                UpdateShowEntity();
                PlayMountAction(mRideOnInSight);
                RefreshBuffVisual();

                // The taker snaps to the leader's position; afterwards the leader's SetPos keeps
                // it there.
                SetPos(leader.GetPos());

                if (IsHostPlayer())
                {
                    hostMount.CameraZoomForMount(MountID);
                    UEHostPlayer host = this as UEHostPlayer;
                    if (host != null)
                    {
                        host.LeavePrepareFighting();
                    }
                }

                mCandidateMultiMount = false;
            }
        }
      

        // With a candidate the wing loads; otherwise a loaded wing is hidden in homeland or run
        // through its show and hide cycle.
        if (mCandidateWingID > 0 && IsResReady(BelraVex.UEMODEL_TYPE.SKIN))
        {            
            LoadWingModel(mCandidateWingID);
            mCandidateWingID = 0;
        }
        else
        {
            if (WingEntity != null && WingEntity.IsLoaded())
            {                
                if (inHomeland)
                {
                    WingEntity.Visible = false;
                }
                else
                {
                    WING_CONFIG wingConf = UEDataUtil.GetWingConfig(CurShowWingID);
                    if (wingConf != null && WingCounter != null)
                    {
                        // A hide_time of 0 disables the cycle and leaves the wing as it is.
                        if (wingConf.hide_time > 0)
                        {
                            uint showTime = 0;

                            if (Fighting)
                            {
                                // Example: show_time 5 and hide_time 10 while fighting: showTime
                                // is 5000 / 3 = 1666 ms with integer division and the period 45000
                                // ms; out of fight they are 5000 and 15000 ms.
                                showTime = wingConf.show_time * 1000 / 3;
                                WingCounter.period = (wingConf.show_time + wingConf.hide_time) * 1000 * 3;
                            }
                            else
                            {
                                showTime = wingConf.show_time * 1000;
                                WingCounter.period = (wingConf.show_time + wingConf.hide_time) * 1000;
                            }

                            if (!WingCounter.IsFull())
                            {
                                // Advanced by the global tick time rather than deltime.
                                WingCounter.IncCounter(UEGlobal.GetTickTime());
                                // Past the visible part of the cycle the wing fades out once;
                                // WingFadeOut stops repeats.
                                if (WingCounter.counter > showTime && wingConf.fadeOut_time > 0 && !WingFadeOut)
                                {
                                    WingEntity.NoMaterialFade(wingConf.fadeOut_time * 1000, false,true);
                                    WingFadeOut = true;
                                    WingFadeIn = false;
                                }
                            }
                            else
                            {
                                // A full cycle restarts: the wing becomes visible, fades in if
                                // configured and restarts the fly action.
                                WingCounter.Reset(false);
                                WingEntity.Visible = true;
                                if (wingConf.fadeIn_time > 0 && !WingFadeIn)
                                {
                                    WingEntity.NoMaterialFade(wingConf.fadeIn_time * 1000, true, true);
                                    WingFadeIn = true;
                                    WingFadeOut = false;
                                }
                                PlayWingAction();
                            }
                        }
                    }
                }
            }
        }

        // A servant with another shape is released and recreated; one with the same shape is
        // reused and only set up again.
        if (mCandServantShapeID > 0 && IsResReady(BelraVex.UEMODEL_TYPE.SKIN))
        {
            if (Servant != null)
            {
                if (Servant.ShapeConf == null || Servant.ShapeConf.id != mCandServantShapeID)
                {
                    Servant.Release();
                    Servant = null;
                }
            }

            if (null == Servant)
            {
                Servant = new UEServant();
            }

            Servant.SetServant(mCandServantShapeID, this);
            mCandServantShapeID = 0;
        }

        if (null != Servant)
        {
            Servant.Tick(deltime);
        }

        if (null != Following)
        {
            Following.Tick(deltime);
        }

        TickRageState(deltime);
    }

    public int GetRageDecRate()
    {
        // Rage decay per second; config dec_rage when present, otherwise 20.
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config != null)
        {
            return config.dec_rage;
        }
        return 20;
    }

    /// <summary>
    /// Uses the counter's pause flag as its on/off state. Rage decays while in rage state or out of
    /// combat, and only above 0. Each 100 ms step removes period/1000 × rate and truncates.
    /// Example: rate 15 gives 1.5 per step: 10 → 8 (8.5 truncated) → 6 → 4 → 2 → 0.
    /// </summary>
    protected void TickRageState(uint deltime)
    {
		if(CntRageUpdate != null)
		{
			bool mustTick = (IsInRageState || !Fighting) && CurRage > 0;
			bool canTick = !CntRageUpdate.pause;
			if(mustTick != canTick)
			{
				if(mustTick == true)
				{
					if(CntRageUpdate.pause == true)
					{
						// Restarting the counter on resume makes the first decrement come a full
						// period later.
						CntRageUpdate.Reset();
						CntRageUpdate.pause = false;
					}
				}
				else
				{
					if(CntRageUpdate.pause == false)
					{
						CntRageUpdate.pause = true;
					}				
					return;
				}
			}
			if(CntRageUpdate.pause == false)
			{
                if (CntRageUpdate.IncCounter(deltime))
				{
					
					float dTime = (float)CntRageUpdate.period/1000.0f;
					float nRage = CurRage;
					
					nRage -= dTime * GetRageDecRate();
					
					// Results at or below zero stop at 0, so rage never goes negative.
					if(nRage <= 0)
					{
						CurRage = 0;
					}
					else
					{
						CurRage = (int)nRage;
					}
					CntRageUpdate.Reset(false);
				}
			}
		}
		
    }

    /// <summary>
    /// A changed-shape entity, even one still loading, hides the body, mount, path-move vehicle and
    /// wing; otherwise they follow the object's visibility, and the wing shows only during its
    /// fade-in phase.
    /// </summary>
    protected override void UpdateShowEntity()
    {
        base.UpdateShowEntity();
        bool rideOn = true;
        bool hostVisible = Visible;

        if (null != ChangedEntity)
        {
            ChangedEntity.Visible = hostVisible;
            rideOn = false;
        }

        rideOn = rideOn ? hostVisible : false;

        bool inHomeland = false;
        if (UEGlobal.GetHomelandMan() != null)
        {
            inHomeland = UEGlobal.GetHomelandMan().IsInHomeInstance();
        }

        if (null != PlayerEntity)
        {
            PlayerEntity.SetHideWeapon(inHomeland);
            PlayerEntity.Visible = rideOn;
        }

        if (null != MountEntity)
        {
            MountEntity.Visible = rideOn;
        }

        if (null != PathMoveEntity)
        {
            PathMoveEntity.Visible = rideOn;
        }

        if (null != WingEntity)
        {
            WingEntity.Visible = rideOn && WingFadeIn;
        }
    }

    /// <summary>
    /// A hugging player also moves its hugged partner, and a multi-rider leader moves every taker
    /// to its own position; neither call recurses back, because those partners are not huggers or
    /// leaders. The selection box is re-centred 0.9 above the new position.
    /// </summary>
    public override void SetPos(Vector3 pos)
    {
        base.SetPos(pos);
        if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
        {
            UEPlayer buddy = PlayerMan == null ? null : PlayerMan.GetPlayer(BindBuddyID);
            if (null != buddy)
            {
                buddy.SetPos(pos);
            }
        }

        if (isMultiMountLeader())
        {
            List<UEPlayer> arr = GetMultiMountPlayerList(false);
            for (int idx = 0; idx < arr.Count; ++idx)
            {
                arr[idx].SetPos(GetPos());
            }
        }

        PlayerAABB.Center = pos + PlayerAABB.Extents.y * Vector3.up;
        PlayerAABB.CompleteMinsMaxs();
    }

    /// <summary>
    /// Same propagation as SetPos for facing: a hugged partner gets both vectors, takers get the
    /// leader's resulting direction.
    /// </summary>
    public override void SetDir(Vector3 dir, Vector3 up)
    {
        base.SetDir(dir, up);
        if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
        {
            UEPlayer buddy = PlayerMan == null ? null : PlayerMan.GetPlayer(BindBuddyID);
            if (null != buddy)
            {
                buddy.SetDir(dir, up);
            }
        }

        if (isMultiMountLeader())
        {
            List<UEPlayer> arr = GetMultiMountPlayerList(false);
            for (int idx = 0; idx < arr.Count; ++idx)
            {
                arr[idx].SetDir(GetDir());
            }
        }
    }

    /// <summary>
    /// The host player is never hit. The body is tested first and the mount only when the body
    /// missed and the mount is not shared with other riders; a hit counts only when nearer than
    /// traceRt.hitDist, so across many objects the nearest is kept.
    /// </summary>
    public override bool RayTrace(BelraVex.UERayTrace traceInfo)
    {
        bool hited = false;
        bool isPlayerTrace = false;
        if (IsHostPlayer())
        {
            return false;
        }

        if (null == PlayerEntity || PlayerEntity.ResStatus != BelraVex.ResStatus.OK)
        {
            return false;
        }

        float maxDist = traceInfo.traceRt.hitDist;
        float dist = 0f;

        if (PlayerEntity.IntersectRay(traceInfo, out dist) && dist < maxDist)
        {
            traceInfo.traceRt.objectID = CID;
            traceInfo.traceRt.hitEntity = 3;
            traceInfo.traceRt.hitDist = dist;

            hited = true;
            isPlayerTrace = true;
        }

        if (null != MountEntity && !isPlayerTrace)
        {
            if(MountEntity.IntersectRay(traceInfo, out dist) && dist < maxDist && !isRidingMultiMountWithOther())
            {
                traceInfo.traceRt.objectID = CID;
                traceInfo.traceRt.hitEntity = 3;
                traceInfo.traceRt.hitDist = dist;

                hited = true;
            }
        }

        return hited;
    }

    /// <summary>
    /// A loaded changed-shape entity takes the mapped NPC action alone and the body plays nothing.
    /// Otherwise a loaded path-move vehicle or mount plays its mapped action too, the body plays
    /// the action named for the current mount and bind mode, and a hugger passes the same call to
    /// its partner.
    /// </summary>
    public void PlayAction(UEPlayerDef.PLAYER_ACTION act, bool queue = false, bool restart = false, float clipsec = 0.0f, float speedratio = 1.0f)
    {
        bool showeffect = true;

        if (null != ChangedEntity && ChangedEntity.IsLoaded())
        {
            UENPCDef.NPC_ACTION npcact = UEGlobal.GetActionNames().GetPlayerToNPCAtcion(act);
            string npcActionName = npcact == UENPCDef.NPC_ACTION.ACT_INVALID ? null : UEGlobal.GetActionNames().GetNPCActionName(npcact);

            if (!string.IsNullOrEmpty(npcActionName))
            {
                // Without restart, an action already playing only has its speed changed, so
                // repeated calls with new speeds do not restart the animation.
                if (!restart && ChangedEntity.IsActionPlaying(npcActionName))
                {
                    ChangedEntity.ResetActionAnimSpeed(npcActionName, speedratio);
                }
                else
                {
                    BelraVex.UEActionParam param = new BelraVex.UEActionParam(npcActionName);
                    param.playTime = 0;
                    param.restart = restart;
                    param.clipTime = clipsec;
                    param.playSpeed = speedratio;
                    param.showeffect = showeffect;
                    UEObjectUtil.EntityPlayQueueAction(ChangedEntity, param, queue);
                }
            }
            return;
        }

        if (null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        if (null != PathMoveEntity && PathMoveEntity.IsLoaded())
        {
            UENPCDef.NPC_ACTION pathmoveact = UEGlobal.GetActionNames().GetPlayerToMountAtcion(act);
            string pathmoveActionName = pathmoveact == UENPCDef.NPC_ACTION.ACT_INVALID ? null : UEGlobal.GetActionNames().GetNPCActionName(pathmoveact);
            if (!string.IsNullOrEmpty(pathmoveActionName))
            {
                BelraVex.UEActionParam param = new BelraVex.UEActionParam(pathmoveActionName);
                param.playTime = 0;
                param.restart = restart;
                param.clipTime = clipsec;
                param.playSpeed = speedratio;
                param.showeffect = showeffect;
                UEObjectUtil.EntityPlayQueueAction(PathMoveEntity, param, queue);
            }
        }
        else if (MountID > 0 && null != MountEntity && MountEntity.IsLoaded())
        {
            UENPCDef.NPC_ACTION mountact = UEGlobal.GetActionNames().GetPlayerToMountAtcion(act);
            string mountActionName = mountact == UENPCDef.NPC_ACTION.ACT_INVALID ? null : UEGlobal.GetActionNames().GetNPCActionName(mountact);
            if (!string.IsNullOrEmpty(mountActionName))
            {
                if (!restart && MountEntity.IsActionPlaying(mountActionName))
                {
                    MountEntity.ResetActionAnimSpeed(mountActionName, speedratio);
                }
                else
                {
                    BelraVex.UEActionParam param = new BelraVex.UEActionParam(mountActionName);
                    param.playTime = 0;
                    param.restart = restart;
                    param.clipTime = clipsec;
                    param.playSpeed = speedratio;
                    param.showeffect = showeffect;
                    UEObjectUtil.EntityPlayQueueAction(MountEntity, param, queue);
                }
            }
        }

        // Mount mode picks the body's action variant: seat mode on a shared or multi-rider mount,
        // plain riding on any other loaded mount, none otherwise.
        UEPlayerDef.MOUNT_MODE mMode = UEPlayerDef.MOUNT_MODE.MOUNT_NONE;
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount != null)
        {
            if (isRidingMultiMountWithOther())
            {
                mMode = hostMount.GetMultiMountPlayerMountMode(MountID,MultiMountPos);
            }
            else if (MountEntity != null && MountEntity.IsLoaded())
            {
                if (hostMount.isMountMulti(MountID))
                {
                    mMode = hostMount.GetMultiMountPlayerMountMode(MountID, MultiMountPos);
                }
                else
                {
                    mMode = UEPlayerDef.MOUNT_MODE.MOUNT_RIDE;
                }
            }
        }

        string actionName = UEGlobal.GetActionNames().GetPlayerActionName(act, mMode, BindMode);
        if (!string.IsNullOrEmpty(actionName))
        {
            if (!restart && PlayerEntity.IsActionPlaying(actionName))
            {
                PlayerEntity.ResetActionAnimSpeed(actionName, speedratio);
            }
            else
            {
                BelraVex.UEActionParam param2 = new BelraVex.UEActionParam(actionName);
                param2.playTime = 0;
                param2.restart = restart;
                param2.clipTime = clipsec;
                param2.playSpeed = speedratio;
                param2.showeffect = showeffect;
                // A hugged player's action hides its own role effects.
                if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
                {
                    param2.hideroleeffect = true;
                }
                UEObjectUtil.EntityPlayQueueAction(PlayerEntity, param2, queue);
                SyncWeaponAction(param2, queue);
            }
        }

        if (BindBuddyID != 0 && BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
        {
            UEPlayer buddy = PlayerMan == null ? null : PlayerMan.GetPlayer(BindBuddyID);
            if (null == buddy)
            {
                return;
            }

            // The partner's move layer is stopped first, so the hugged partner does not keep a
            // separate move animation.
            if (act == UEPlayerDef.PLAYER_ACTION.ACT_MOVE)
            {
                buddy.StopLayerAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
            }
            buddy.PlayAction(act, queue, restart, clipsec, speedratio);
        }
    }

    /// <summary>
    /// Mirrors PlayAction's routing to stop the action by name: only on the changed-shape entity
    /// when it is loaded, otherwise on the mount and the body.
    /// </summary>
    public void StopAction(UEPlayerDef.PLAYER_ACTION act)
    {
        if (null != ChangedEntity && ChangedEntity.IsLoaded())
        {
            UENPCDef.NPC_ACTION npcact = UEGlobal.GetActionNames().GetPlayerToNPCAtcion(act);
            string npcActionName = npcact == UENPCDef.NPC_ACTION.ACT_INVALID ? null : UEGlobal.GetActionNames().GetNPCActionName(npcact);
            if (!string.IsNullOrEmpty(npcActionName))
            {
                ChangedEntity.StopActionByName(npcActionName);
            }
            return;
        }

        UEPlayerDef.MOUNT_MODE mMode = UEPlayerDef.MOUNT_MODE.MOUNT_NONE;
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount != null)
        {
            if (isRidingMultiMountWithOther())
            {
                mMode = hostMount.GetMultiMountPlayerMountMode(MountID, MultiMountPos);
            }
            else if (MountEntity != null && MountEntity.IsLoaded())
            {
                if (hostMount.isMountMulti(MountID))
                {
                    mMode = hostMount.GetMultiMountPlayerMountMode(MountID, MultiMountPos);
                }
                else
                {
                    mMode = UEPlayerDef.MOUNT_MODE.MOUNT_RIDE;
                }
            }
        }

        // Any loaded mount forces plain riding mode for the body's action name, replacing the seat
        // mode chosen just above.
        if (MountEntity != null && MountEntity.IsLoaded())
        {
            mMode = UEPlayerDef.MOUNT_MODE.MOUNT_RIDE;
            UENPCDef.NPC_ACTION mountact = UEGlobal.GetActionNames().GetPlayerToMountAtcion(act);
            string mountActionName = mountact == UENPCDef.NPC_ACTION.ACT_INVALID ? null : UEGlobal.GetActionNames().GetNPCActionName(mountact);
            if (!string.IsNullOrEmpty(mountActionName))
            {
                MountEntity.StopActionByName(mountActionName);
            }
        }
        string actionName = UEGlobal.GetActionNames().GetPlayerActionName(act, mMode, BindMode);
        if (!string.IsNullOrEmpty(actionName) && PlayerEntity != null)
        {
            PlayerEntity.StopActionByName(actionName);
        }
    }

    /// <summary>
    /// The three stop methods act on GetActiveEntity, so they reach the changed-shape, path-move or
    /// mount entity in place of the body when one is loaded.
    /// </summary>
    public override void StopLayerAction(BelraVex.UEACTIONLAYER layer)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (null == entity)
        {
            return;
        }

        entity.StopChannelAction(layer);
    }

    public override void StopAllLayerAction()
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (null == entity)
        {
            return;
        }

        entity.StopAllChannelAction();
    }

    public override void StopActionExceptDeath()
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (null == entity)
        {
            return;
        }

        entity.StopChannelExceptDeath();
    }

    /// <summary>
    /// Only profession 4 mirrors actions onto its weapon attachers, which are actor entities with
    /// their own animations. A playSpeed of 0 or less counts as not playing, so the action is
    /// always re-queued instead of only changing its speed.
    /// </summary>
    void SyncWeaponAction(BelraVex.UEActionParam param, bool queue = false)
    {
        if (4 != Profession)
        {
            return;
        }

        if (null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return;
        }

        bool playing = param.playSpeed > 0.0f;

        BelraVex.UEActorEntity rHand = PlayerEntity.GetModelAttacher("RightHand") as BelraVex.UEActorEntity;
        if (null != rHand)
        {
            if (!param.restart && playing && rHand.IsActionPlaying(param.actName))
            {
                rHand.ResetActionAnimSpeed(param.actName, param.playSpeed);
            }
            else
            {
                UEObjectUtil.EntityPlayQueueAction(rHand, param, queue);
            }
        }

        BelraVex.UEActorEntity lHand = PlayerEntity.GetModelAttacher("LeftHand") as BelraVex.UEActorEntity;
        if (null != lHand)
        {
            if (!param.restart && playing && lHand.IsActionPlaying(param.actName))
            {
                lHand.ResetActionAnimSpeed(param.actName, param.playSpeed);
            }
            else
            {
                UEObjectUtil.EntityPlayQueueAction(lHand, param, queue);
            }
        }
    }

    /// <summary>
    /// Returns -1 when the target, the path or an active entity is missing; otherwise returns
    /// whatever the entity's attack playback returns.
    /// </summary>
    public int PlayAtt(string attPath, BelraVex.UEEntity target)
    {
        if (null == target || string.IsNullOrEmpty(attPath))
        {
            return -1;
        }

        BelraVex.UEActorEntity Entity = GetActiveEntity();
        if (null == Entity)
        {
            return -1;
        }

        BelraVex.UEActionParam param = new BelraVex.UEActionParam(attPath);
        param.playTime = 0;
        param.restart = true;
        param.targetentityid = target.ID;
        param.shakecamera = IsHostPlayer();
        param.effectlv = GetEffectLvl();
        param.showeffect = CanShowSkillEffect();
        param.hidehiteffect = !CanShowHitEffect();
        return Entity.PlayAttackActionByName(param);
    }

    /// <summary>
    /// Effects and hit-effect suppression follow the visibility and quality checks below; the host
    /// shakes the camera.
    /// </summary>
    public override void PlaySkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (null == entity)
        {
            return;
        }

        // The first skill unpauses effectCnt; once it has run a full period, CanShowSkillEffect
        // may allow this player's effects on low-level devices.
        if (effectCnt != null && effectCnt.pause)
        {
            effectCnt.pause = false;
        }

        BelraVex.UEActionParam param = new BelraVex.UEActionParam(actname);
        param.playTime = time;
        param.restart = restart;
        param.targetentityid = (null == att ? 0 : att.GetTargetID());
        param.targetPos = (null == att ? Vector3.zero : att.targetPos);
        param.shakecamera = IsHostPlayer();
        param.effectlv = GetEffectLvl();
        param.showeffect = CanShowSkillEffect();
        param.hidehiteffect = !CanShowHitEffect();

        UEObjectUtil.EntityPlayQueueAction(entity, param);
        SyncWeaponAction(param);
    }

    /// <summary>
    /// The host maps general level 0 to LESS and levels 1 and 2 to NORMAL, any other level to LESS;
    /// other players and a missing config always get LESS.
    /// </summary>
    private BelraVex.EffectLV GetEffectLvl()
    {
        UEConfig config = UEGlobal.GetConfig();
        if (config == null)
        {
            return BelraVex.EffectLV.LESS;
        }
        if (IsHostPlayer())
        {
            switch (config.SysSet.GeneralLevel)
            {
                case 0:
                    return BelraVex.EffectLV.LESS;
                case 1:
                    return BelraVex.EffectLV.NORMAL;
                case 2:
                    return BelraVex.EffectLV.NORMAL;
            }
        }
        else
        {
            return BelraVex.EffectLV.LESS;
        }

        return BelraVex.EffectLV.LESS;
    }
    // 是否可以显示受击者特效
    private bool CanShowHitEffect()
    {
        // 不可见特效不显示
        if (!Visible)
        {
            return false;
        }

        // Hit effects need a visible player, a config and fast mode off; other players also need
        // general level 2 or higher.
        UEConfig config = UEGlobal.GetConfig();
        if (config == null)
        {
            return false;
        }
        // 开启快速模式,玩家技能不显示,受击特效
        // 配置可调
        if (config.SysSet.FastMode)
        {
            return false;
        }

        if (!IsHostPlayer() && config.SysSet.GeneralLevel < 2)
        {
            return false;
        }

        return true;
    }

    //是否可以显示角色技能
    private bool CanShowSkillEffect()
    {
        //特效不可见时,技能特效不显示
        if (!Visible)
        {
            return false;
        }

        // Other players on low-level devices show skill effects only when a player map exists,
        // effectCnt is full and no more than maxShowEffectPlayerNum players (10 by default) are in
        // the map; for example 12 players with the default hide them.
        bool canShowSkill = true;
        if (UEGlobal.IsLowLevelDevice() && IsElsePlayer())
        {
            UEPlayerMan playerMan = UEGlobal.GetPlayerMan();
            int maxShowNum = 10;
            UESystemSettingConfig lowLevelSetting = UEXmlConfigMan.GetInstance().GetConfig<UESystemSettingConfig>(UEXmlConfigMan.ConfigType.SystemSetting);

            if (lowLevelSetting != null)
            {
                maxShowNum = lowLevelSetting.mLowLevelSetting.maxShowEffectPlayerNum;
            }

            if (playerMan == null || playerMan.GetMapPlayer() == null || !effectCnt.IsFull() || playerMan.GetMapPlayer().Count > maxShowNum)
            {
                canShowSkill = false;
            }
        }
        return canShowSkill;
    }

    /// <summary>
    /// Preview playback always uses the PREVIEW effect level and skips the visibility and device
    /// checks.
    /// </summary>
    public void PlayPreviewSkillAction(string actname, bool restart = false, int time = 0, SkillATTParam att = null)
    {
        BelraVex.UEActorEntity entity = GetActiveEntity();
        if (null == entity)
        {
            return;
        }

        BelraVex.UEActionParam param = new BelraVex.UEActionParam(actname);
        param.playTime = time;
        param.restart = restart;
        param.targetentityid = (null == att ? 0 : att.GetTargetID());
        param.targetPos = (null == att ? Vector3.zero : att.targetPos);
        param.shakecamera = IsHostPlayer();
        param.effectlv = BelraVex.EffectLV.PREVIEW;
        UEObjectUtil.EntityPlayQueueAction(entity, param);
        SyncWeaponAction(param);
    }

    /// <summary>
    /// Dying and fighting stands are used only while a weapon is attached; otherwise ACT_STAND
    /// plays. A revive restarts the revive action and queues the stand behind it.
    /// </summary>
    public void PlayStandAction(bool born = false, bool revive = false)
    {
        UEPlayerDef.PLAYER_ACTION act = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
        GameObject left, right;
        if (GetWeaponAttacher(out left, out right))
        {
            if (IsDying())
            {
                act = UEPlayerDef.PLAYER_ACTION.ACT_DYING_STAND;
            }
            else if (ShouldPlayFightingAction())
            {
                act = IsFloating() ? UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_STAND : UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND;
            }
        }

        if (revive)
        {
            PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_REVIVE, false, true);
            PlayAction(act, true);
        }
        else
        {
            PlayAction(act);
        }
    }

    /// <summary>
    /// Mounted players always use ACT_RUN; unarmed players use the common run. With a locked
    /// facing, the angle between facing and movement picks forward (under 30°), back (over 150°) or
    /// a side by the sign against the right vector. Example: moving 90° to the right gives a
    /// positive dot, so the _R variant.
    /// </summary>
    public void PlayMoveAction(Vector3 moveDir, float playSpeed = 1.0f)
    {
        UEPlayerDef.PLAYER_ACTION act = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
        if (0 == MountID)
        {
            GameObject left, right;
            if (!GetWeaponAttacher(out left, out right))
            {
                act = UEPlayerDef.PLAYER_ACTION.ACT_COMMON_RUN;
            }
            else if (LockingFace)
            {
                float angle = Vector3.Angle(GetDir(), moveDir);
                if (IsDying())
                {
                    if (angle < 30)
                    {
                        act = UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_F;
                    }
                    else if (angle > 150)
                    {
                        act = UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_B;
                    }
                    else if (Vector3.Dot(GetRight(), moveDir) > 0)
                    {
                        act = UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_R;
                    }
                    else
                    {
                        act = UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_L;
                    }
                }
                else if (ShouldPlayFightingAction())
                {
                    if (IsFloating())
                    {
                        if (angle < 30)
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_F;
                        }
                        else if (angle > 150)
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_B;
                        }
                        else if (Vector3.Dot(GetRight(), moveDir) > 0)
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_R;
                        }
                        else
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_L;
                        }
                    }
                    else
                    {
                        if (angle < 30)
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_F;
                        }
                        else if (angle > 150)
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_B;
                        }
                        else if (Vector3.Dot(GetRight(), moveDir) > 0)
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_R;
                        }
                        else
                        {
                            act = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_L;
                        }
                    }
                }
            }
            else
            {
                if (IsDying())
                {
                    act = ShouldPlayFightingAction() ? UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN : UEPlayerDef.PLAYER_ACTION.ACT_DYING_RUN;
                }
                else if (ShouldPlayFightingAction())
                {
                    act = IsFloating() ? UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN : UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN;
                }
            }
        }

        // In a homeland instance every move becomes a walk at normal speed, overriding both the
        // chosen action and the speed.
        if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().IsInHomeInstance())
        {
            act = UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK;
            playSpeed = 1.0f;
        }

        PlayAction(act, false, false, 0.0f, playSpeed);
    }

    /// <summary>
    /// Repeating the current special move does nothing, so this can be called every frame.
    /// </summary>
    public void PlaySpecialPathMoveAction(BelraVex.SPECIAL_MOVE spmove)
    {
        if (mSpeicalPathMoveFlag == spmove)
        {
            return;
        }

        UEPlayerDef.PLAYER_ACTION action = UEGlobal.GetActionNames().GetSpecialPathMoveAction(spmove);
        PlayAction(action);
        mSpeicalPathMoveFlag = spmove;
    }

    /// <summary>
    /// Undoes bindings first (furniture, hug, multi-rider leadership) while the entities still
    /// exist, then releases servant, following, texture requests and effects, deletes every entity
    /// and clears the references before the base release.
    /// </summary>
    public override void Release()
    {
        if (furnitureInteract.isInFurnitureInteraction())
        {
            EndFurnitureInteraction();
        }

        if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
        {
            BindBuddy(0L);
        }

        if (isMultiMountLeader())
        {
            LeaderRemoveBind();
        }

        if (null != Servant)
        {
            Servant.Release();
            Servant = null;
        }

        if (null != Following)
        {
            Following.Release();
            Following = null;
        }

        weaponEffectTexL = null;
        weaponEffectTexR = null;
        weaponDistortTexL = null;
        weaponDistortTexR = null;

        // Each texture name that was requested has its callback unregistered and the asset
        // released.
        if (!string.IsNullOrEmpty(weaponEffectTexResNameL))
        {
            BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponEffectTexResNameL, GetWeaponEffectTexCallBackL);
            BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(weaponEffectTexResNameL);
            weaponEffectTexResNameL = string.Empty;
        }

        if (!string.IsNullOrEmpty(weaponEffectTexResNameR))
        {
            BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponEffectTexResNameR, GetWeaponEffectTexCallBackR);
            BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(weaponEffectTexResNameR);
            weaponEffectTexResNameR = string.Empty;
        }

        if (!string.IsNullOrEmpty(weaponDistortTexResNameL))
        {
            BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponDistortTexResNameL, GetWeaponDistortTexCallBackL);
            BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(weaponDistortTexResNameL);
            weaponDistortTexResNameL = string.Empty;
        }

        if (!string.IsNullOrEmpty(weaponDistortTexResNameR))
        {
            BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(weaponDistortTexResNameR, GetWeaponDistortTexCallBackR);
            BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(weaponDistortTexResNameR);
            weaponDistortTexResNameR = string.Empty;
        }

        weaponEffectTexResNameL = string.Empty;
        weaponEffectTexResNameR = string.Empty;
        weaponDistortTexResNameL = string.Empty;
        weaponDistortTexResNameR = string.Empty;

        if (null != weaponEnhanceEffectL)
        {
            weaponEnhanceEffectL.Destroy();
        }

        if (null != weaponEnhanceEffectR)
        {
            weaponEnhanceEffectR.Destroy();
        }

        // Every entity reference is passed to DelEntity, including ones that may be null.
        if (null != BelraVex.BelraVexRoot.Scene)
        {
            BelraVex.BelraVexRoot.Scene.DelEntity(MountEntity);
            BelraVex.BelraVexRoot.Scene.DelEntity(PlayerEntity);
            BelraVex.BelraVexRoot.Scene.DelEntity(ChangedEntity);
            BelraVex.BelraVexRoot.Scene.DelEntity(PathMoveEntity);
            BelraVex.BelraVexRoot.Scene.DelEntity(WingEntity);
        }
        MountEntity = null;
        PlayerEntity = null;
        ChangedEntity = null;
        PathMoveEntity = null;
        WingEntity = null;    

        IsPlayerEntitySet = false;

        base.Release();
    }

    /// <summary>
    /// Only a ready body applies the difference: ids new to the list are added, ids gone from it
    /// removed, then material effects follow the new list. Example: old [1, 2], new [2, 3] adds 3
    /// and removes 1. Otherwise the list is only stored, and RefreshBuffVisual applies it after
    /// loading.
    /// </summary>
    public void SetNewBuffVisualStates(List<byte> newState)
    {
        if (newState == null) return;

        if (IsResReady(BelraVex.UEMODEL_TYPE.ENTITY))
        {
            for (int i = 0; i < newState.Count; ++i)
            {
                if (!BuffVisualStates.Contains(newState[i]))
                {
                    UEBuffVisual buffVisual = UEBuffVisualConfig.GetBuffVisualById(newState[i]);
                    if (null == buffVisual)
                    {
                        continue;
                    }
                    HandleBuffVisualChange(buffVisual, true);
                }
            }

            for (int i = 0; i < BuffVisualStates.Count; ++i)
            {
                if (!newState.Contains(BuffVisualStates[i]))
                {
                    UEBuffVisual buffVisual = UEBuffVisualConfig.GetBuffVisualById(BuffVisualStates[i]);
                    if (null == buffVisual)
                    {
                        continue;
                    }

                    HandleBuffVisualChange(buffVisual, false);
                }
            }

            UEObjectUtil.SetMatEffect(newState, this);
        }
        BuffVisualStates = newState;
    }

    /// <summary>
    /// Adding attaches the effect to the body or changed-shape entity, replacing any earlier record
    /// for the same id, plays the buff action and may rescale; removing takes off the recorded
    /// effect and action and restores scale 1.
    /// </summary>
    void HandleBuffVisualChange(UEBuffVisual buffVisual, bool isAdd)
    {
        if (null == buffVisual)
        {
            return;
        }

        if (isAdd)
        {
            BelraVex.UEActorEntity entity = GetBuffVisualEntity();
            if (entity == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(buffVisual.effectName))
            {
                BelraVex.EffectParam param = new BelraVex.EffectParam();
                param.Name = buffVisual.effectName;
                param.BindPoint = buffVisual.bindPoint;
                param.FollowBindPoint = buffVisual.isFollow;
                long gfxid = entity.AddEffect(param);
                BuffVisualGFX gfx;
                if (DictBuffVisual.TryGetValue(buffVisual.id, out gfx))
                {
                    if (null != gfx.entity)
                    {
                        gfx.entity.RemoveEffect(gfx.gfxID);
                    }
                    if (!string.IsNullOrEmpty(buffVisual.actName) && null != gfx.entity)
                    {
                        gfx.entity.StopActionByName(buffVisual.actName);
                    }
                    DictBuffVisual.Remove(buffVisual.id);
                }
                BuffVisualGFX newBuffGfx = new BuffVisualGFX();
                newBuffGfx.entity = entity;
                newBuffGfx.gfxID = gfxid;
                DictBuffVisual.Add(buffVisual.id, newBuffGfx);
            }

            if (!string.IsNullOrEmpty(buffVisual.actName))
            {
                PlaySkillAction(buffVisual.actName, true, buffVisual.actDuration);
                // Action-only visuals also get a record with effect id 0, so removal can still
                // stop the action.
                if (!DictBuffVisual.ContainsKey(buffVisual.id))
                {
                    BuffVisualGFX newBuffGfx = new BuffVisualGFX();
                    newBuffGfx.entity = entity;
                    newBuffGfx.gfxID = 0;
                    DictBuffVisual.Add(buffVisual.id, newBuffGfx);
                }
            }

            // Scale is changed only when the player is not hug-bound, not mounted and not path
            // moving, with a 500 ms transition.
            if (1.0f != buffVisual.setScale && (UEPlayerDef.BIND_MODE.BIND_NONE == BindMode) && 0 == MountID && 0 == PathMoveTID)
            {
                SetDestObjScale(buffVisual.setScale, 500);
            }
        }
        else
        {
            BuffVisualGFX gfx;
            if (DictBuffVisual.TryGetValue(buffVisual.id, out gfx))
            {
                if (null != gfx.entity)
                {
                    gfx.entity.RemoveEffect(gfx.gfxID);
                }
                if (!string.IsNullOrEmpty(buffVisual.actName) && null != gfx.entity)
                {
                    gfx.entity.StopActionByName(buffVisual.actName);
                }
                DictBuffVisual.Remove(buffVisual.id);
            }

            // Any visual that rescaled restores scale 1.0 on removal, whatever bind or mount state
            // the player is in now.
            if (1.0f != buffVisual.setScale)
            {
                SetDestObjScale(1.0f, 500);
            }
        }
    }

    /// <summary>
    /// Flags 0 mean plain skill damage; each set flag bit adds its bubble type, so a critical block
    /// shows both.
    /// </summary>
    public virtual void Damaged(long idFrom, int nDamage, UENetDef.GP_DAMAGE_FLAG flags)
    {
        UEBubbleDecalList.BUBBLE_TYPE bubbleType = UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN;
        if (0 == (int)flags)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_SKILL_DAMAGE;
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_CRIT) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_CRITICAL_STRIKE;
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_MISS) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HITMISSED;
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_IMMUNE) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_IMMUNE;
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_INVINCIBLE) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_INVINCIBLE;
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_PIERCE) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_PIERCE;
        }
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_BLOCK) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BLOCK;
        }

        AddBubbleText(bubbleType, nDamage.ToString(), idFrom);
    }

    /// <summary>
    /// Zero or negative heals show nothing; the bubble appears at the name bone with debuff 0.
    /// </summary>
    public virtual void Healed(long idFrom, int healLife)
    {
        if (healLife <= 0)
        {
            return;
        }
        UEBubbleDecalList.BUBBLE_TYPE bubbleType = UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_HEAL;
        AddBubbleText(bubbleType, healLife.ToString(), -1, 0);
    }

    /// <summary>
    /// idFrom -2 places the bubble at the feet, other negative values at the name bone, and a
    /// non-negative source id at the body hang point nearest that object; without a body or point
    /// it falls back to the player's position.
    /// </summary>
    public void AddBubbleText(UEBubbleDecalList.BUBBLE_TYPE bubbleType, string content, long idFrom = -1, int debuff = -1)
    {
        Vector3 SrcPos = GetPos();
        if(idFrom < 0)
        {
            if(null != PlayerEntity)
            {
                Transform trans;
                if (idFrom == -2)
                {
                    trans = PlayerEntity.GetModelTransform("Bip001 Footsteps");
                }
                else
                {
                    trans = PlayerEntity.GetModelTransform("NAME");
                }

                if(null != trans)
                {
                    SrcPos = trans.position;
                }
            }
        }
        else
        {
            UEObject obj = UEGlobal.GetObj(idFrom);
            if(null!= obj)
            {                
                Transform vtrans = null == PlayerEntity ? null : PlayerEntity.GetNearestBJHangPoint(obj.GetPos());
                SrcPos = null == vtrans ? GetPos() : vtrans.position;
            }
        }

        UEBubbleDecalList.BubbleArg arg = new UEBubbleDecalList.BubbleArg();
        arg._type = bubbleType;
        arg._content = content;
        arg._col = GetBubbleTextColor(bubbleType);
        arg._pos = SrcPos;
        arg._scale = 0.5f;
        arg._idFrom = idFrom;
        arg.debuff = debuff;

        UEBubbleDecalMan.GetInstance().ShowBubbleDecal(arg);

    }

    /// <summary>
    /// Every bubble is red here; subclasses can override per type.
    /// </summary>
    protected virtual Color GetBubbleTextColor(UEBubbleDecalList.BUBBLE_TYPE type)
    {
        return Color.red;
    }

    public override bool IsDying()
    {
        return DoHaveState(gp_object_state.G_STATE_DYING);
    }

    public bool IsFloating()
    {
        return DoHaveState(gp_object_state.G_STATE_FLOATTING);
    }
    public bool IsInLeagueWarState()
    {
        return DoHaveState(gp_object_state.G_STATE_LEAGUE_WAR);
    }

    /// <summary>
    /// Advances the cure counter and drops it once full, so a null cureCnt means no cure timing is
    /// running.
    /// </summary>
    public void UpdateCureCounter(uint deltime)
    {
        if (null != CureParam && null != CureParam.cureCnt)
        {
            CureParam.cureCnt.IncCounter(deltime);
            if (CureParam.cureCnt.IsFull())
            {
                CureParam.cureCnt = null;
            }
        }
    }

    public virtual void SetBeingCured(long idDoctor, uint time = 4000)
    {
        CureParam.isBeingCured = true;
        CureParam.idDoctorPlayer = idDoctor;
    }

    /// <summary>
    /// Faces the dying player for time milliseconds and starts the curing action.
    /// </summary>
    public virtual void SetCuringDying(long idDying, uint time = 4000)
    {
        CureParam.isCuringOther = true;
        CureParam.idDyingPlayer = idDying;

        LockFaceTo(idDying, time);
        PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_CURING);
    }
    public virtual void StopBeingCured()
    {
        // Ending being cured also clears the dying state bit locally.
        States &= ~gp_object_state.G_STATE_DYING;
        CureParam.Reset();
    }

    public virtual void StopCuringDying()
    {
        LockFaceTo(0);
        CureParam.Reset();
        StopAction(UEPlayerDef.PLAYER_ACTION.ACT_CURING);
    }

    /// <summary>
    /// A loaded changed-shape entity always wins; otherwise, unless excluderide is set, a loaded
    /// path-move vehicle and then a loaded mount come before the body.
    /// </summary>
    public override BelraVex.UEActorEntity GetActiveEntity(bool excluderide = false)
    {
        BelraVex.UEActorEntity pentity = PlayerEntity;
        if (null != ChangedEntity && ChangedEntity.IsLoaded())
        {
            pentity = ChangedEntity;
        }
        else if (!excluderide)
        {
            if (null != PathMoveEntity && PathMoveEntity.IsLoaded())
            {
                pentity = PathMoveEntity;
            }
            else if (null != MountEntity && MountEntity.IsLoaded())
            {
                pentity = MountEntity;
            }
        }

        return pentity;
    }

    /// <summary>
    /// Buff visuals go only on the body or a loaded changed-shape entity, never on a mount or
    /// path-move vehicle.
    /// </summary>
    public BelraVex.UEActorEntity GetBuffVisualEntity()
    {
        BelraVex.UEActorEntity pentity = PlayerEntity;
        if (null != ChangedEntity && ChangedEntity.IsLoaded())
        {
            pentity = ChangedEntity;
        }

        return pentity;
    }

    public virtual void StartGatherOperation(long mid, uint time = 2000, string actionSkill = "")
    {
        GatherParam.GatherActionName = actionSkill;
        GatherParam.isGathering = true;
        GatherParam.midGathering = mid;
        // Clears the pending target, since the object being gathered may itself gather further.
        GatherParam.midToGather = 0L;	// 采集目标也有可能继续采集 那么这里应该置空

        LockFaceTo(mid, time);

        // Mounted players face the target but play no gather action.
        if (0 == MountID)
        {
            if (GatherParam.GatherActionName == string.Empty || GatherParam.GatherActionName == null)
            {
                PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_GATHER);
            }
            else
            {
                PlaySkillAction(actionSkill);
            }
        }
    }

    public virtual void StopGatherOperation()
    {
        if (null == PlayerEntity)
        {
            return;
        }

        // A named gather action is stopped by name; otherwise the generic gather action is stopped
        // through StopAction.
        if (GatherParam.GatherActionName != string.Empty && GatherParam.GatherActionName != null)
        {
            PlayerEntity.StopActionByName(GatherParam.GatherActionName);
        }
        else
        {
            StopAction(UEPlayerDef.PLAYER_ACTION.ACT_GATHER);
        }
        GatherParam.Reset();
    }
    public virtual void EndGatherOperation()
    {
        if (null == PlayerEntity)
        {
            return;
        }

        // Same stopping as StopGatherOperation.
        if (GatherParam.GatherActionName != string.Empty && GatherParam.GatherActionName != null)
        {
            PlayerEntity.StopActionByName(GatherParam.GatherActionName);
        }
        else
        {
            StopAction(UEPlayerDef.PLAYER_ACTION.ACT_GATHER);
        }
        GatherParam.Reset();
    }

    void TickBuff(uint deltime)
    {
        if (null != mLstBuffInfo)
        {
            for (int i = 0; i < mLstBuffInfo.Count; ++i)
            {
                BuffInfo buffinfo = mLstBuffInfo[i];
                // Null entries, buffs without a counter and paused counters are skipped.
                if (null == buffinfo || null == buffinfo.buffCounter || buffinfo.buffCounter.pause)
                {
                    continue;
                }
                buffinfo.buffCounter.DecCounter(deltime);
            }
        }
    }

    /// <summary>
    /// A bubble shows only when the buff has both take-effect text and buff data; the data's debuff
    /// value is passed through to the bubble.
    /// </summary>
    public void OnBuffTakeEffect(ushort buffId)
    {
        string content = UEBuff.GetBuffTakeEffectDesById(buffId);
		SkillExpTypes.SKILL_BUFF buffData = UEBuff.GetBuffById(buffId);
        if (!string.IsNullOrEmpty(content) && null != buffData)
        {
            AddBubbleText(UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_BUFF, content, -1,buffData.debuff);
        }
    }

    /// <summary>
    /// Invincible also makes the active entity flash its invincible effect for 0.3.
    /// </summary>
    public void OnFightBubbleNotify(UENetDef.GP_DAMAGE_FLAG flags)
    {
        UEBubbleDecalList.BUBBLE_TYPE bubbleType = UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_UNKNOWN;
        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_IMMUNE) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_IMMUNE;
        }

        if ((flags & UENetDef.GP_DAMAGE_FLAG.GP_DAMAGE_INVINCIBLE) != 0)
        {
            bubbleType |= UEBubbleDecalList.BUBBLE_TYPE.BUBBLE_INVINCIBLE;

            BelraVex.UEActorEntity entity = GetActiveEntity();
            if (null != entity)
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

    /// <summary>
    /// Linear search of the buff list by id.
    /// </summary>
    public bool DoHaveBuff(uint buffId)
    {
        if (null == mLstBuffInfo)
        {
            return false;
        }
        for (int i = 0; i < mLstBuffInfo.Count; i++)
        {
            if (mLstBuffInfo[i].id == buffId)
            {
                return true;
            }
        }
        return false;
    }

    public BuffInfo GetBuffInfo(uint buffId)
    {
        if (null == mLstBuffInfo)
        {
            return null;
        }
        for (int i = 0; i < mLstBuffInfo.Count; i++)
        {
            if (mLstBuffInfo[i].id == buffId)
            {
                return mLstBuffInfo[i];
            }
        }
        return null;
    } 

    /// <summary>
    /// Writes the horizontal vector toward the selected target, not normalized; dir stays unchanged
    /// when there is no target.
    /// </summary>
    public override void GetHDirToSelTarget(ref Vector3 dir)
    {
        UEObject obj = UEGlobal.GetObject(GetSelTarget());
        if (null != obj)
        {
            Vector3 odir = obj.GetPos() - GetPos();
            odir.y = 0;
            dir = odir;
        }
    }

    /// <summary>
    /// Applies the object scale uniformly to the body entity after the base handling.
    /// </summary>
    protected override void OnObjScaleChanged()
    {
        base.OnObjScaleChanged();
        if (null == PlayerEntity)
        {
            return;
        }

        Vector3 scale = GetObjScale() * Vector3.one;
        PlayerEntity.Scale = scale;
    }


    // 强制变身
    public override void ChangeShape(uint tid)
    {
        base.ChangeShape(tid);

        // Re-sending the current shape does nothing.
        if (null != ChangedShapeConf && ChangedShapeConf.id == tid)
        {
            return;
        }

        // Reverting from a shape restores the head text on the body, turns off ground normals,
        // deletes a wholesale model and plays a stand, or undoes a simple change through
        // SimpleChangeShape(null).
        if (null != ChangedShapeConf && tid == 0)
        {
            Transform nametrans = null;
            if (null != PlayerEntity)
            {
                nametrans = PlayerEntity.GetModelTransform("NAME");
                CreateTextMan(nametrans);
            }

            UseGroundNormal = false;
            if (ChangedShapeConf.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_WHOLESALE)
            {

                BelraVex.BelraVexRoot.Scene.DelEntity(ChangedEntity);
                ChangedEntity = null;

                PlayStandAction();
            }
            else if (ChangedShapeConf.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_SIMPLE)
            {
                SimpleChangeShape(null);
            }
            UpdateShowEntity();
        }

        // The config is set now but the model is applied by Tick once the body is ready.
        mShapeTidToChange = tid;
        if (tid > 0)
        {
            States |= gp_object_state.G_STATE_CHANGED_SHAPE;
            DATA_TYPE datatype;
            System.Object data = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out datatype);
            ChangedShapeConf = data as BODY_TRANSFORM_CONFIG;
        }
        else
        {
            States &= ~gp_object_state.G_STATE_CHANGED_SHAPE;
            ChangedShapeConf = null;
        }
        RefreshBuffVisual();
    }

    /// <summary>
    /// Queues the skin and full equipment to be re-shown through the pending fields, then refreshes
    /// weapon effect and wing for conf. An invisible player with pending values keeps them; an
    /// invisible one with none pending copies Equips, so re-applying uses the current equipment.
    /// </summary>
    public void SimpleChangeShape(BODY_TRANSFORM_CONFIG conf)
    {
        uint skinid = SkinID;
        if (!Visible && mNewSkinID > 0)
        {
            skinid = mNewSkinID;
        }
        SetNewSkin(skinid);

        if (!Visible)
        {
            for (int si = 0; si < Equips.Length; ++si)
            {
                mNewEquips[si] = (mNewEquipMask <= 0) ? Equips[si] : mNewEquips[si];
            }
        }
        // Setting every bit forces Tick to call ShowEquipments with the transform config.
        mNewEquipMask = uint.MaxValue;
        if (IsHostPlayer())
        {
            BelraVex.UELogMan.LogMsg(String.Format("Host Simple Change Shape, mask {0}", mNewEquipMask));
        }

        ShowWeaponEffect(conf);
        SetWing(WingID, conf);
    }

    /// <summary>
    /// The transform's name text replaces the player name when the transform config supplies one.
    /// </summary>
    string GetPateName()
    {
        if (null != ChangedShapeConf && ChangedShapeConf.transform_name_text_id > 0)
        {
            return UEGlobal.GetDataMan().GetTextByID(ChangedShapeConf.transform_name_text_id);
        }

        return Name;
    }

    protected override void TickPateText()
    {
        base.TickPateText();
        if (null != HeadDlgMan)
        {
            HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.Name, GetPateName());
            // A RenameTime of 0 hides the name line.
            if (RenameTime == 0)
            {
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Name, false);
            }
            else
            {
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Name, true);
            }
            if (UEGlobal.GetConfig().DebugSet.showID)
            {
                HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.ID, "ID:" + CID);
            }

            // 显示联盟名称
            if (null != mLeague && !string.IsNullOrEmpty(mLeague.GetName()))
            {
                string casteName = string.Empty;
                // Caste names appear only for castes ranked above VISITOR.
                if (LeagueCaste > LEAGUE_CASTES.VISITOR)
                {
                    casteName = UELeagueUtils.GetCasteName((int)LeagueCaste);
                }
                string LeagueText = string.Format(UEGlobal.GetString("LEAGUE_NAME_FORMAT"), mLeague.GetName(), casteName);
                HeadDlgMan.SetText(UEHeadDlgMan.HeadDlgType.LeagueName, LeagueText);
                HeadDlgMan.SetColor(UEHeadDlgMan.HeadDlgType.LeagueName, GetLeagueNameColor());
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.LeagueName, true);
            }
            else
            {
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.LeagueName, false);
            }

            // 设置称号
            if (null != mTitleInfo)
            {
                bool result = HeadDlgMan.SetTitleID(UEHeadDlgMan.HeadDlgType.PlayerTitle, mTitleInfo.id, CID);
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.PlayerTitle, result);
            }
            else
            {
                HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.PlayerTitle, false);
            }

            // 设置军衔
            if (Level >= UEDataUtil.GetSpecialIDConfig().military_title_open_need_level)
            {
                HeadDlgMan.SetMilitaryTitle(UEHeadDlgMan.HeadDlgType.Name, mMilitaryTitleBigLevel, mMilitaryTitleSmallLevel);
            }
        }

        TickHeadTeamFlag();
    }

    /// <summary>
    /// Colour index 1 when this league occupies the monopoly site, 2 when it occupies another, 0
    /// otherwise.
    /// </summary>
    public virtual Color32 GetLeagueNameColor()
    {
        if (null != mLeague && UEGlobal.IsLeagueOccupation(mLeague.mID))
        {
            if (UEGlobal.GetOccupationLeagueID((int)PVP_SITE_TYPES.MGF_MONOPOLY) == mLeague.mID)
            {
                return UEUtility.GetLeagueNameColor(1);
            }
            else
            {
                return UEUtility.GetLeagueNameColor(2);
            }
        }
        else
        {
            return UEUtility.GetLeagueNameColor(0);
        }
    }

    /// <summary>
    /// Returns early when type and path are unchanged. Otherwise it first removes the old model
    /// (the ChangedEntity for type 1, or the vehicle detached from the body for type 2), then loads
    /// the new one. When a removed type-1 model is not replaced, a wholesale shape change is
    /// reloaded.
    /// </summary>
    void SetPathMoveModel(int type, string path)
    {
        if (type == mPathMoveModelType && path == mPathMoveModelPath)
        {
            return;
        }

        mLastPathMoveAct = UEPlayerDef.PLAYER_ACTION.ACT_INVALID;
        bool recoverChanedShape = false;
        if (0 != mPathMoveModelType)
        {
            if (1 == mPathMoveModelType)
            {
                if (null != ChangedEntity)
                {
                    BelraVex.BelraVexRoot.Scene.DelEntity(ChangedEntity);
                    ChangedEntity = null;
                    mPathMoveChangeShape = false;
                    recoverChanedShape = true;
                }
            }
            else if (2 == mPathMoveModelType)
            {
                if (null != PathMoveEntity)
                {
                    if (PathMoveEntity.IsLoaded() && null != PlayerEntity)
                    {
                        if (1 == PathMoveType)
                        {
                            PathMoveEntity.DettachEntityHanger("Stander");
                        }
                        else
                        {
                            PathMoveEntity.DettachEntityHanger("Rider");
                        }
                        PlayerEntity.Parent = ObjTransform;
                    }
                    BelraVex.BelraVexRoot.Scene.DelEntity(PathMoveEntity);
                    PathMoveEntity = null;
                }
            }
        }

        mPathMoveModelType = type;
        mPathMoveModelPath = path;
        if (0 != mPathMoveModelType && !string.IsNullOrEmpty(mPathMoveModelPath))
        {
            if (1 == mPathMoveModelType)
            {
                LoadChangedModel(mPathMoveModelPath);

                mPathMoveChangeShape = true;
                recoverChanedShape = false;
            }
            else if (2 == mPathMoveModelType)
            {
                if (null == PathMoveEntity)
                {
                    PathMoveEntity = BelraVex.BelraVexRoot.Scene.AddActor("PathMoveEntity");
                }
                PathMoveEntity.OnLoadResource = OnPathMoveModelLoaded;
                PathMoveEntity.PathName = mPathMoveModelPath;
                PathMoveEntity.Load();
            }
        }

        if (recoverChanedShape && null != ChangedShapeConf && ChangedShapeConf.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_WHOLESALE)
        {
            string changedmodelpath = UEGlobal.GetDataMan().GetPathByID(ChangedShapeConf.whole_trans_model);
            LoadChangedModel(changedmodelpath);
        }
    }

    public virtual bool SetPathMove(uint tid, int idx)
    {
        PATH_MOVE_CONFIG conf = UEDataUtil.GetPathMoveConfig(tid);
        // Check point index must be 0 to 4; an invalid index or missing config ends the path move
        // and removes its model.
        if (null == conf || idx < 0 || idx >= 5)
        {
            PathMoveTID = 0;
            mSpeicalPathMoveFlag = BelraVex.SPECIAL_MOVE.SPECIAL_PM_NONE;
            SetPathMoveModel(0, null);
            return false;
        }

        PathMoveIndex = idx;
        PathMoveTID = tid;
        PathMoveType = conf.check_points[idx].move_env;

        string pathmovemodel = UEGlobal.GetDataMan().GetPathByID(conf.check_points[idx].path_move_model);
        SetPathMoveModel(conf.check_points[idx].model_use_type, pathmovemodel);

        return true;
    }

    /// <summary>
    /// SetPathMove(0, -1) fails its checks on purpose, clearing the path and its model before the
    /// moving state bit is dropped.
    /// </summary>
    public virtual void OnEndPathMove()
    {
        SetPathMove(0, -1);
        States &= ~gp_object_state.G_STATE_PATHMOVING;
    }

    /// <summary>
    /// Returns until the needed entities are loaded; once ready it only resets the special move
    /// flag, so the next PlaySpecialPathMoveAction plays.
    /// </summary>
    void StartPathMoveActions()
    {
        if (mLastPathMoveAct != UEPlayerDef.PLAYER_ACTION.ACT_INVALID)
        {
            return;
        }

        if (1 == mPathMoveModelType)
        {
            if (null == ChangedEntity || !ChangedEntity.IsLoaded())
            {
                return;
            }
        }
        else if (2 == mPathMoveModelType)
        {
            if (null == PlayerEntity || !PlayerEntity.IsLoaded() || null == PathMoveEntity || !PathMoveEntity.IsLoaded())
            {
                return;
            }
        }

        mSpeicalPathMoveFlag = BelraVex.SPECIAL_MOVE.SPECIAL_PM_NONE;
    }

    public void StartPathMovePose(Vector3 movedir)
    {
        // 切换姿态到movedir
        float yaw = UEUtility.Vector3ToYaw(movedir);
        UEUtility.ClampYaw(ref yaw);

        // movedir should be normalized, since Asin needs y within -1 to 1. Example: y 0.5 gives
        // 30° (about 0.524 rad); y 0.9 gives about 64°, clamped to 45°.
        PathMoveLean = Mathf.Asin(movedir.y);
        if (PathMoveLean < BelraVex.UEMathUtil.DegreeToRadian(-45.0f))
        {
            PathMoveLean = BelraVex.UEMathUtil.DegreeToRadian(-45.0f);
        }
        else if (PathMoveLean > BelraVex.UEMathUtil.DegreeToRadian(45.0f))
        {
            PathMoveLean = BelraVex.UEMathUtil.DegreeToRadian(45.0f);
        }


        // Facing is set from the horizontal part only; the lean holds the vertical tilt.
        Vector3 dir = movedir;
        dir.y = 0.0f;
        dir.Normalize();
        SetDir(dir);
        StartPathMoveActions();
    }

    /// <summary>
    /// Turns toward pushdir over 100 ms and plays the special move action only when it changes.
    /// </summary>
    public void TickPathMoveGround(Vector3 pushdir, BelraVex.SPECIAL_MOVE spmove)
    {
        SetDestDir(pushdir, 100);
        PlaySpecialPathMoveAction(spmove);
    }

    /// <summary>
    /// Eases the lean toward the path's vertical angle at 0.25 rad/s and the roll toward the turn
    /// direction. Lean is clamped to 45° and zeroed under 3°. The roll rate is 80°/s × tanrun,
    /// where tanrun = min(yaw gap, 20) / 10, at least 0.15. Example: a 10° gap gives 80°/s, 4° over
    /// 50 ms.
    /// </summary>
    public void TickPathMoveFlyPose(uint deltime, Vector3 dir, BelraVex.SPECIAL_MOVE spmove)
    {
        float dt = (float)deltime * 0.001f;

        Vector3 curvdir = dir;
        curvdir.Normalize();
        Vector3 fdir = curvdir;
        Vector3 upDir = Vector3.up;
        fdir.y = 0.0f;
        fdir.Normalize();

        float yaw = UEUtility.Vector3ToYaw(GetDir());
        UEUtility.ClampYaw(ref yaw);
        float targetyaw = UEUtility.Vector3ToYaw(curvdir);
        UEUtility.ClampYaw(ref targetyaw);

        // 根据两个方向转角决定转身时间，最大30度转身过渡需要1秒时间
        float tanrun = 0.5f;
        float dist = yaw - targetyaw;
        UEUtility.ClampYaw(ref dist);
        float absdist;
        absdist = (dist > 0.0f) ? dist : -dist;
        dist = tanrun * absdist;
        dist = dist < 20.0f ? 20.0f : (dist > 360.0f ? 360.0f : dist);

        float lean = Mathf.Asin(curvdir.y); // 倾斜角参照向上方向，绕水平方向上横轴旋转
        BelraVex.UEMathUtil.Clamp(ref lean, BelraVex.UEMathUtil.DegreeToRadian(-45.0f), BelraVex.UEMathUtil.DegreeToRadian(45.0f));
        if (Mathf.Abs(lean) < BelraVex.UEMathUtil.DegreeToRadian(3.0f))
        {
            lean = 0.0f;
        }
        // Differences within 0.5° snap to the target; larger ones step by 0.25 × dt, e.g. 0.025
        // rad over a 100 ms frame.
        if (Mathf.Abs(lean - PathMoveLean) > BelraVex.UEMathUtil.DegreeToRadian(0.5f))
        {
            //0.25这个数是角色的倾斜速度，以后应该配到某个模型身上去。为什么要转换dt：因为lean是弧度，dt是秒，最后应该是度/秒
            PathMoveLean += ((((lean - PathMoveLean) > 0.0f) ? 0.25f : -0.25f) * dt);
        }
        else
        {
            PathMoveLean = lean;
        }

        // 计算轨迹方向 和 战士的玩偶节点的方向
        if (Mathf.Abs(PathMoveLean) > BelraVex.UEMathUtil.DegreeToRadian(0.1f))
        {
            // The forward and up vectors are tilted about the horizontal right axis by the current
            // lean.
            Vector3 rightdir = Vector3.Cross(fdir, Vector3.up);
            Quaternion rotation = Quaternion.AngleAxis(BelraVex.UEMathUtil.RadianToDegree(PathMoveLean), rightdir);
            fdir = rotation * fdir;
            upDir = rotation * upDir;
        }
        else
        {
            upDir = Vector3.up;
        }

        // 玩偶左右倾斜
        bool needrotate = false;
        bool rotatepositive = false;
        // Roll starts only when the heading differs by roughly a degree or more; the cross
        // product's up component picks the roll side.
        if (Vector3.Dot(curvdir, GetDir()) < 0.99998f && absdist > 1.0f) // 误差接近于1度 
        {
            needrotate = true;
            Vector3 camforward = Vector3.Cross(curvdir, GetDir());
            camforward.Normalize();
            if (Vector3.Dot(camforward, Vector3.up) > 0.0f)
            {
                rotatepositive = true;
            }
        }
        absdist = absdist >= 20.0f ? 20.0f : absdist;
        tanrun = absdist / 10.0f;
        BelraVex.UEMathUtil.ClampFloor<float>(ref tanrun, 0.15f);
        dist = BelraVex.UEMathUtil.DegreeToRadian(80.0f) * dt * tanrun;
        if (needrotate)
        {
            if (rotatepositive)
            {
                PathMovePushPitch += dist;
            }
            else
            {
                PathMovePushPitch -= dist;
            }
        }
        else
        {
            // Without a turn the roll decays toward zero by the same step and snaps to 0 within
            // one step.
            if (PathMovePushPitch > dist)
            {
                PathMovePushPitch -= dist;
            }
            else if (PathMovePushPitch < -dist)
            {
                PathMovePushPitch += dist;
            }
            else
            {
                PathMovePushPitch = 0.0f;
            }
        }

        float pitchclamp = BelraVex.UEMathUtil.DegreeToRadian(40.0f);
        if (PathMovePushPitch < -pitchclamp)
        {
            PathMovePushPitch = -pitchclamp;
        }
        else if (PathMovePushPitch > pitchclamp)
        {
            PathMovePushPitch = pitchclamp;
        }
        // Rolls under 1° are not applied to the up vector.
        if (Mathf.Abs(PathMovePushPitch) > BelraVex.UEMathUtil.DegreeToRadian(1.0f))
        {
            upDir = Quaternion.AngleAxis(BelraVex.UEMathUtil.RadianToDegree(PathMovePushPitch), fdir) * upDir;
        }

        fdir.Normalize();
        SetDestDir(fdir, upDir, 100);

        PlaySpecialPathMoveAction(spmove);
    }

    public void OnPathMoveFailedAction()
    {
    }

    /// <summary>
    /// Picks the displayable CONTROL buff with the highest priority, breaking ties by longer
    /// persistTime; on a full tie the earlier one stays. The buff cell is hidden when none
    /// qualifies.
    /// </summary>
    public void UpdateShowControlBuff(List<BuffInfo> lstbuff)
    {
        BuffInfo showedBuff = null;
        for (int i = 0; i < lstbuff.Count; ++i)
        {
            if (lstbuff[i] == null || !lstbuff[i].CanBuffDisplay())
            {
                continue;
            }
            if (lstbuff[i].BuffType != BuffInfo.BUFF_TYPE.CONTROL)
            {
                continue;
            }
            if (null == showedBuff)
            {
                showedBuff = lstbuff[i];
                continue;
            }
            if (lstbuff[i].priority > showedBuff.priority || (lstbuff[i].priority == showedBuff.priority && lstbuff[i].persistTime > showedBuff.persistTime))
            {
                showedBuff = lstbuff[i];
            }
        }

        if (null != HeadDlgMan)
        {
            HeadDlgMan.SetShow(UEHeadDlgMan.HeadDlgType.Buff, null != showedBuff);
            DlgBuffCell buffcell = HeadDlgMan.GetBuffCell();
            if (null != buffcell)
            {
                buffcell.SetInfo(showedBuff);
            }
        }
    }

    /// <summary>
    /// Grey-out applies only to the body entity.
    /// </summary>
    public override void SetGrayEffect(bool flag)
    {
        if (PlayerEntity != null)
        {
            PlayerEntity.ChangeToGray(flag);
        }
    }

    /// <summary>
    /// Takers sitting on someone else's mount are ignored; tid 0 dismounts, restoring the host
    /// camera, and any other tid starts riding that mount.
    /// </summary>
    public void MountPet(uint tid, bool insight = false)
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
        {
            return;
        }
        if (MultiMountLeader == 0 || MultiMountLeader == CID)
        {
            if (tid == 0)
            {
                GetOffMountController();

                if (IsHostPlayer())
                {
                    hostMount.CameraRecover();
                }
            }
            else
            {
                RideMountController(tid, insight);
            }
        }
    }

    public void MountPetForTaker(bool getOn, bool insight = false)
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
        {
            return;
        }

        if (getOn == false)
        {
            GetOffMountTaker();

            if (IsHostPlayer())
            {
                hostMount.CameraRecover();
            }
        }
        else
        {
            RideMountTaker(insight);
        }
    }

    /// <summary>
    /// Detaches only the Rider hanger before deleting the mount, then reparents the body.
    /// </summary>
    public void ClearCurMount()
    {
        if (null != MountEntity)
        {
            MountEntity.DettachEntityHanger("Rider");
            BelraVex.BelraVexRoot.Scene.DelEntity(MountEntity);
            MountEntity = null;
            if (null != PlayerEntity)
            {
                PlayerEntity.Parent = ObjTransform;
            }
        }
    }

    /// <summary>
    /// Frees this player's seat on the leader's mount and in its seat table, then clears the
    /// multi-mount fields; only a player with a mount id also gets ground alignment reset, a
    /// position snap and a stand.
    /// </summary>
    public void GetOffMountTaker()
    {
        ClearCurMount();

        UEPlayer leader = UEGlobal.GetPlayer(MultiMountLeader,0);
        if (leader != null && leader.MountEntity != null)
        {
            leader.MountEntity.DettachEntityHanger(BelraVex.UEModelBoneDef.MulitiRideHanger[MultiMountPos]);
            if (null != PlayerEntity)
            {
                PlayerEntity.Parent = ObjTransform;
            }
            leader.MultiMountTakers.Remove(MultiMountPos);
        }

        MultiMountPos = 0;
        MultiMountLeader = 0;
        MultiMountTakers.Clear();

        if (MountID > 0)
        {
            MountID = 0;
            mCandidateMountID = 0;
            SetUseGroundNormal(false);
            SetPos(GetPos());
            PlayStandAction();
        }
    }

    /// <summary>
    /// The seat is taken later in Tick once the leader's mount has loaded.
    /// </summary>
    public void RideMountTaker(bool insight = false)
    {
        ClearCurMount();
        mCandidateMultiMount = true;
        mRideOnInSight = insight;
        SetUseGroundNormal(false);
    }

    /// <summary>
    /// Takers are released before the leader's mount entity is deleted.
    /// </summary>
    public void GetOffMountController()
    {
        LeaderRemoveBind();
        ClearCurMount();

        if (MountID > 0)
        {
            MountID = 0;
            mCandidateMountID = 0;
            SetUseGroundNormal(false);
            SetPos(GetPos());
            PlayStandAction();
        }
    }

    /// <summary>
    /// MountID is set at once, so actions use mount modes right away, while the entity loads later
    /// in Tick after the skin is ready.
    /// </summary>
    public void RideMountController(uint tid, bool insight = false)
    {
        ClearCurMount();
        MountID = tid;
        mCandidateMountID = tid;
        mRideOnInSight = insight;
        SetUseGroundNormal(false);
    }

    /// <summary>
    /// Shape 0 releases the servant at once; any other shape is created or reshaped by Tick once
    /// the skin is ready.
    /// </summary>
    public void SetServant(uint shapeid)
    {
        if (0 == shapeid && null != Servant)
        {
            Servant.Release();
            Servant = null;
        }
        mCandServantShapeID = shapeid;
        mServServantShapeID = shapeid;
    }

    public uint GetServServantShapeID()
    {
        return mServServantShapeID;
    }

    /// <summary>
    /// Unlike SetServant, the following object is created and set up immediately; a different
    /// config id replaces it.
    /// </summary>
    public void SetFollowing(uint confid)
    {
        if (0 == confid)
        {
            if (Following != null)
            {
                Following.Release();
                Following = null;
            }
            return;
        }

        if (null != Following)
        {
            if (Following.DataConf == null || Following.DataConf.id != confid)
            {
                Following.Release();
                Following = null;
            }
        }

        if (null == Following)
        {
            Following = new UEFollowing();
        }

        Following.SetFollowing(confid, this);
    }

    /// <summary>
    /// WingID always stores the own wing, but a simple transform's wing is shown instead. Shown id
    /// 0 deletes the wing at once; a new id deletes the old entity and leaves loading to Tick; the
    /// same id changes nothing.
    /// </summary>
    public void SetWing(uint wingID, BODY_TRANSFORM_CONFIG transinfo)
    {
        WingID = wingID;
        uint newWingID = 0;
        if (transinfo != null && transinfo.transform_type == (uint)SHAPE_TRANSFORM_TYPE.TYPE_SIMPLE && transinfo.wing_id > 0)
        {
            newWingID = transinfo.wing_id;
        }
        else
        {
            newWingID = WingID;
        }

        if (newWingID == 0)
        {
            if (WingEntity != null && PlayerEntity != null)
            {
                PlayerEntity.DettachEntityHanger("Wing");
                BelraVex.BelraVexRoot.Scene.DelEntity(WingEntity);
                WingEntity = null;
            }

            CurShowWingID = 0;
            return;
        }

        if (newWingID != CurShowWingID)
        {
            CurShowWingID = newWingID;
            if (WingEntity != null && PlayerEntity != null)
            {
                PlayerEntity.DettachEntityHanger("Wing");
                BelraVex.BelraVexRoot.Scene.DelEntity(WingEntity);
                WingEntity = null;
            }
            mCandidateWingID = CurShowWingID;
        }
    }

    public override bool CanSelect()
    {
        return !DoHaveState(gp_object_state.G_STATE_UNTOUCHABLE);
    }

    /// <summary>
    /// index must be below PLAYER_REPU_MAX.
    /// </summary>
    public int GetReputaionByIndex(UEHostDef.ReputationIndex index)
    {
        return Reputation[(int)index];
    }

    // 联盟处理
    public void SetLeague(UELeague league) { mLeague = league;}

    /// <summary>
    /// 0 when no league is set.
    /// </summary>
    public long GetLeagueID()
    {
        return (null == GetLeague() ? 0L : GetLeague().GetId());
    }

    public UELeague GetLeague() { return mLeague;}

    // 琴瑟处理
    public virtual void StartHug(long hug, long hugged)
    {
        // The player whose CID equals hug becomes the hugger and the other id the partner; both
        // are only candidates until Tick's BindBuddy succeeds.
        mCandBindMode = (UEPlayerDef.BIND_MODE)(CID == hug ? (int)UEPlayerDef.BIND_MODE.BIND_HUG : (int)UEPlayerDef.BIND_MODE.BIND_HUGGED);
        mCandBindBuddyID = CID == hug ? hugged : hug;
    }

    /// <summary>
    /// A hugger unbinds both sides at once; a hugged player moves to BIND_HUGGED_DETEACH, which
    /// BindBuddy(0) treats as hugged when it later detaches.
    /// </summary>
    public virtual void StopHug()
    {
        if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
        {
            BindBuddy(0L);
            BindMode = UEPlayerDef.BIND_MODE.BIND_NONE;
        }
        else if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
        {
            BindMode = UEPlayerDef.BIND_MODE.BIND_HUGGED_DETEACH;
        }
        BindBuddyID = 0L;

        mCandBindBuddyID = 0L;
        mCandBindMode = UEPlayerDef.BIND_MODE.BIND_NONE;
    }

    /// <summary>
    /// Returns false while this body, or the partner's body, is not loaded, so Tick keeps retrying.
    /// Id 0 or less unbinds: a hugger detaches the Hug hanger and unbinds the partner, a hugged
    /// player returns to its own transform. Only the hugger attaches; a hugged candidate returns
    /// true at once.
    /// </summary>
    public bool BindBuddy(long idbuddy)
    {
        if (null == PlayerEntity || !PlayerEntity.IsLoaded())
        {
            return false;
        }

        if (idbuddy <= 0L)
        {
            if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
            {
                PlayerEntity.StopAllMaterialChanges();
                PlayerEntity.DettachEntityHanger("Hug");

                UEPlayer buddy = PlayerMan == null ? null : PlayerMan.GetPlayer(BindBuddyID);
                if (buddy != null)
                {
                    buddy.BindBuddy(0L);
                    if (buddy.IsHostPlayer())
                    {
                        // A hugged host player snaps to the hugger's server position on release.
                        buddy.SetPos(GetServerPos());
                    }
                }
            }
            else if (BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED || BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED_DETEACH)
            {
                PlayerEntity.Parent = ObjTransform;
                UpdateShowEntity();
                StopLayerAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
            }

            BindMode = UEPlayerDef.BIND_MODE.BIND_NONE;
            BindBuddyID = 0L;

            PlayStandAction();

            if (IsHostPlayer() && BindMode != UEPlayerDef.BIND_MODE.BIND_NONE)
            {
                UERobot robot = UEGlobal.GetRobot();
                if (robot != null)
                {
                    robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
                }
            }

            return true;
        }

        if (mCandBindMode != UEPlayerDef.BIND_MODE.BIND_HUG)
        {
            return true;
        }

        UEPlayer buddyPlayer = PlayerMan == null ? null : PlayerMan.GetPlayer(idbuddy);
        if (null == buddyPlayer || null == buddyPlayer.PlayerEntity || !buddyPlayer.PlayerEntity.IsLoaded())
        {
            return false;
        }

        SetDestObjScale(1.0f, 0);

        // The partner's body hangs on the hugger's Hug hanger; both scales reset to 1 and the
        // partner records the hugged role.
        PlayerEntity.AddEntityAttacher("Hug", buddyPlayer.PlayerEntity, "HH_Bind", "CC_Bind");
        BindMode = UEPlayerDef.BIND_MODE.BIND_HUG;
        BindBuddyID = idbuddy;

        buddyPlayer.BindMode = UEPlayerDef.BIND_MODE.BIND_HUGGED;
        buddyPlayer.BindBuddyID = CID;
        buddyPlayer.SetPos(GetPos());

        buddyPlayer.SetDestObjScale(1.0f, 0);
		PlayStandAction();

        return true;
    }

    /// <summary>
    /// Re-applies the weapon effect for the new level and refreshes the flash dialog if it is open.
    /// </summary>
    public void SetServerEffectLv(int serverEffectLv)
    {
        ServerEffectLvl = serverEffectLv;
        ShowWeaponEffect(ChangedShapeConf);

        DlgFlash flash = UEGlobal.GetUIMan().GetDialog<DlgFlash>();
        if (null != flash)
        {
            flash.UpdateScrollCellState();
            flash.RefreshUI();
        }
    }

    public override bool IsHide()
    {
        return base.IsHide();
    }

    /// <summary>
    /// Dropping the team removes the team icons from the head dialog.
    /// </summary>
    public virtual void ClearTeam()
    {
        Team = null;
        UpdateHeadTeamFlag();
    }

    /// <summary>
    /// Clears and reapplies the current buff visuals, so their effects are re-added to a newly
    /// loaded entity; then re-picks the shown control buff.
    /// </summary>
    void RefreshBuffVisual()
    {
        if (BuffVisualStates.Count > 0)
        {
            List<byte> buffVisualState = new List<byte>(BuffVisualStates);
            SetNewBuffVisualStates(new List<byte>());
            SetNewBuffVisualStates(buffVisualState);
        }
        
        UpdateShowControlBuff(mLstBuffInfo);
    }

    /// <summary>
    /// No team removes both icons; the leader shows only the leader icon, other members only the
    /// member icon. Icons already present are not added again.
    /// </summary>
    public void UpdateHeadTeamFlag()
    {
        if (null != HeadDlgMan)
        {
            UEHeadDlgName nameDlg = HeadDlgMan.Get3DTextInstance(UEHeadDlgMan.HeadDlgType.Name) as UEHeadDlgName;
            if (null != nameDlg)
            {
                if (null == Team)
                {
                    if (null != mTeamMemberFlag)
                    {
                        nameDlg.DeleteHeadSp(mTeamMemberFlag);
                    }
                    if (null != mTeamLeaderFlag)
                    {
                        nameDlg.DeleteHeadSp(mTeamLeaderFlag);
                    }
                }
                else if (Team.GetLeaderId() == CID)
                {
                    if (null != mTeamMemberFlag)
                    {
                        nameDlg.DeleteHeadSp(mTeamMemberFlag);
                    }
                    if (null == mTeamLeaderFlag)
                    {
                        mTeamLeaderFlag = nameDlg.AddHeadSP("map_teammaster_ico", true);
                    }
                }
                else
                {
                    if (null == mTeamMemberFlag)
                    {
                        mTeamMemberFlag = nameDlg.AddHeadSP("map_teamer_ico", true);
                    }
                    if (null != mTeamLeaderFlag)
                    {
                        nameDlg.DeleteHeadSp(mTeamLeaderFlag);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The team icon is re-added whenever the head text is recreated.
    /// </summary>
    protected override void CreateTextMan(Transform nametrans)
    {
        base.CreateTextMan(nametrans);
        UpdateHeadTeamFlag();
    }

    /// <summary>
    /// True when any current buff visual uses the TRANSPARENT shader type.
    /// </summary>
    public bool IsTransparent()
    {
        if(BuffVisualStates != null)
        {
            for (int i = 0; i < BuffVisualStates.Count; ++i)
            {
                UEBuffVisual buffVisual = UEBuffVisualConfig.GetBuffVisualById(BuffVisualStates[i]);
                if (null == buffVisual)
                {
                    continue;
                }
                if (buffVisual.shaderType == BuffVisualShaderType.TRANSPARENT)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsMeetProfMask(uint prof_mask)
	{	
		// Tests bit number Profession of the mask. Example: mask 10 (binary 1010) passes
		// profession 1, since (10 >> 1) & 1 is 1, and fails profession 2, since (10 >> 2) & 1 is
		// 0.
		return ((prof_mask >> Profession) & 0x00000001) == 0 ? false : true;
	}

    /// <summary>
    /// Makes TickHeadTeamFlag refresh the team icons once each time a head dialog appears.
    /// </summary>
    bool mIsUpdateHeadTeam;
    protected void TickHeadTeamFlag()
    {
        if (null == HeadDlgMan)
        {
            mIsUpdateHeadTeam = false;
        }
        else
        {
            if (!mIsUpdateHeadTeam)
            {
                mIsUpdateHeadTeam = true;
                UpdateHeadTeamFlag();
            }
        }
    }

    public enum DUEL_SPEAK_TYPE
    {
        DUEL_REQUEST = 0,
        DUEL_ACCEPT,
        DUEL_WIN,
        DUEL_LOSE,
        DUEL_DRAW,
    }

    /// <summary>
    /// Builds a per-profession string key, e.g. DUEL_WIN_SPEAK_PROF_3; request, accept and win
    /// format the target name into the text, lose and draw use it as is.
    /// </summary>
    public void PopDuelSpeakInfo(DUEL_SPEAK_TYPE type, string targetname = "")
    {
        string SpeakKey;
        string SpeakString = string.Empty;
        switch (type)
        {
            case DUEL_SPEAK_TYPE.DUEL_REQUEST:
                {
                    SpeakKey = string.Format("DUEL_REQUEST_SPEAK_PROF_{0}", Profession);
                    SpeakString = string.Format(UEGlobal.GetString(SpeakKey), targetname);
                }
                break;
            case DUEL_SPEAK_TYPE.DUEL_ACCEPT:
                {
                    SpeakKey = string.Format("DUEL_ACCEPT_SPEAK_PROF_{0}", Profession);
                    SpeakString = string.Format(UEGlobal.GetString(SpeakKey), targetname);
                }
                break;
            case DUEL_SPEAK_TYPE.DUEL_WIN:
                {
                    SpeakKey = string.Format("DUEL_WIN_SPEAK_PROF_{0}", Profession);
                    SpeakString = string.Format(UEGlobal.GetString(SpeakKey), targetname);
                }
                break;
            case DUEL_SPEAK_TYPE.DUEL_LOSE:
                {
                    SpeakKey = string.Format("DUEL_LOSE_SPEAK_PROF_{0}", Profession);
                    SpeakString = UEGlobal.GetString(SpeakKey);
                }
                break;
            case DUEL_SPEAK_TYPE.DUEL_DRAW:
                {
                    SpeakKey = string.Format("DUEL_DRAW_SPEAK_PROF_{0}", Profession);
                    SpeakString = UEGlobal.GetString(SpeakKey);
                }
                break;
        }

        PopInfo(SpeakString, -1);
    }

    protected virtual void OnPlayerLeagueCasteChanged()
    {
    }

    /// <summary>
    /// Ids of -1 mean no doctor or dying player; cureCnt is null when no cure timing runs.
    /// </summary>
    public class CURE_RELATE_PARAM
    {
        public bool isBeingCured;
        public long idDoctorPlayer;
        public bool isCuringOther;
        public long idDyingPlayer;
        public UECounter cureCnt;

        public CURE_RELATE_PARAM()
        {
            Reset();
        }

        public void Reset()
        {
            isBeingCured = false;
            idDoctorPlayer = -1;
            isCuringOther = false;
            idDyingPlayer = -1;
            cureCnt = null;
        }
    }

    public class GATHER_PARAM
    {
        public bool isGathering;
        public long midGathering;
        public long midToGather;//need to gather id
        public UECounter cntStart;
        public string GatherActionName;

        /// <summary>
        /// The start counter has a 1000 ms period and is kept across Reset, which only restarts it.
        /// </summary>
        public GATHER_PARAM()
        {
            cntStart = new UECounter();
            cntStart.period = 1000;
            Reset();
        }

        public void Reset()
        {
            GatherActionName = string.Empty;
            isGathering = false;
            midGathering = 0L;
            midToGather = 0L;
            cntStart.Reset();
        }
    }

    /// <summary>
    /// Ids of -1 mean no interaction; a freshly constructed instance holds 0 in both, so Reset must
    /// run before use.
    /// </summary>
    public class FurnitureInteract
    {
        public int furnitureId;
        public int hangInteractId;

        public FurnitureInteract()
        { }

        public void Reset()
        {
            furnitureId = -1;
            hangInteractId = -1;
        }

        public bool isInFurnitureInteraction()
        {
            return furnitureId >= 0 && hangInteractId >= 0;
        }
    }

    public int GetOfflineRobotMinute()
    {
        return GetReputaionByIndex(UEHostDef.ReputationIndex.PLAYER_REPU_OFFLINE_ROBOT);
    }

    /// <summary>
    /// A detailed target view is allowed without a transform or when the transform config sets
    /// is_detail_target to 1.
    /// </summary>
    public bool ShowDetailTarget() { return ChangedShapeConf == null || ChangedShapeConf.is_detail_target == 1; }

    #region 决斗相关

    /// <summary>
    /// Default field values already match Reset: STATE_NONE is 0 and the numbers start at 0.
    /// </summary>
    public class DUEL_INFO
    {
        public enum DUEL_STATE : int
        {
            STATE_NONE = 0,
            STATE_PREPARE = 1,
            STATE_IN_DUEL = 2,
        }

        public DUEL_STATE DuelState;
        public long DuelTarget;
        public int DuelTimeCnt;

        public DUEL_INFO()
        { }

        public void Reset()
        {
            DuelState = DUEL_STATE.STATE_NONE;
            DuelTarget = 0;
            DuelTimeCnt = 0;
        }
    }

    public DUEL_INFO DuelInfo { get; set; }

    #endregion

    #region 装备额外部分

    /// <summary>
    /// Changing the horcrux sets bit 1 of mNewEquipMask, so Tick re-runs ShowEquipments once the
    /// skin is ready, and horcrux models replace an equipped weapon.
    /// </summary>
    public uint HorcruxId
    {
        get { return mHorcruxId; }
        set
        {
            if (mHorcruxId != value)
            {
                mHorcruxId = value;
                mNewEquipMask |= 1U;
            }
        }
    }

    #endregion

    #region 军衔

    /// <summary>
    /// Rank levels passed to the head dialog once Level reaches the configured opening level.
    /// </summary>
    protected int mMilitaryTitleBigLevel;
    protected int mMilitaryTitleSmallLevel;

    public int MilitaryTitleBigLevel { get { return mMilitaryTitleBigLevel; } set { mMilitaryTitleBigLevel = value; } }
    public int MilitaryTitleSmallLevel { get { return mMilitaryTitleSmallLevel; } set { mMilitaryTitleSmallLevel = value; } }

    #endregion

    public UECounter CntRageUpdate { get; set; }
    public UECounter CntOutOfFighting { get; set; }

    /// <summary>
    /// Hiding releases the head dialog reference; showing recreates the head text on the body's
    /// NAME bone only when a body exists.
    /// </summary>
    public void ShowHead(bool show)
    {
        if (!show)
        {
            UEHeadDlgManPool.GetInstance().ReleaseObjHeadRef(this);
            ReleaseHeadDlgMan();
        }
        else if (PlayerEntity != null)
        {
            Transform ptrans = PlayerEntity.GetModelTransform("NAME");
            CreateTextMan(ptrans);
        }
    }
}
