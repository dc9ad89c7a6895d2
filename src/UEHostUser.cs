/// <summary>
/// What the host's account holds beyond the player object: his packs, skills, tasks and
/// cooldowns, and every system manager (social, league, home, mount, servant, activities). It
/// outlives scene changes; the game run makes it once, ticks it and releases it on logout.
/// </summary>
public class UEHostUser
{
    /// <summary>
    /// Every manager property stays null until Init runs; the private setters mean only this class
    /// assigns them, and only Init does.
    /// </summary>
    public UEHostPackSet PackSet { get; private set; }
    public UEHostVip VipInfo { get; private set; }
    public UeHostSpread HostSpread { get; private set; }
    /// <summary>
    /// Ticked each frame by Tick, and cleared rather than released by Release.
    /// </summary>
    public UEHostInteratorMan InteratorMan { get; private set; }
    public UEHostCoolTime CoolTimeMan { get; private set; }
    public UEHostUserSkill UserSkillMan { get; private set; }
    public UEHostTask UserTask { get; private set; }
    public UETaskUIMan UITask { get; private set; }
    /// <summary>
    /// MessageCenterMan, like the cooldown, dungeon and chat managers, is advanced by Tick with
    /// deltime in milliseconds.
    /// </summary>
    public UEMessageCenterMan MessageCenterMan { get; private set; }
    public UEProgressMan ProgressMan { get; private set; }
    public UEDungeon Dungeon { get; private set; }
    public UESkillRuneMan SkillRuneMan { get; private set; }
    public UEPassiveSkillMan PassiveSkillMan { get; private set; }
    public UESkillBloodMan SkillBloodMan { get; private set; }
    public UESkillLeagueMan SkillLeagueMan { get; private set; }
    /// <summary>
    /// Starts empty: UEHostServant makes each servant item from config on its first lookup by
    /// template id.
    /// </summary>
    public UEHostServant HostServant { get; private set; }
    public UEHostMount HostMount { get; private set; }
    public UEMountMan MountMan { get; private set; }
    public UEMountSealMan MountSealMan { get; private set; }
    public UEHostWing HostWing { get; private set; }
    public UEHostUserSkin UserSkin { get; private set; }
    public UEHostUserChatSkin HostChatSkin { get; private set; }
    public UEHostHorcrux HorcruxMan { get; private set; }
    public UEHostHorcruxLattice HorcruxLatticeMan { get; private set; }
    public UEHostTreasure HostTreasure { get; private set; }
    public UEHostMarry HostMarry { get; private set; }
    public UEHostLuckyAwake LuckyAwakeMan { get; private set; }
    public UEHostApocalypseMaze ApocalypseMazeMan { get; private set; }
    public UEHelpHintMan HelpHintMan { get; private set; }
    public UECampBattleMan CampBattle { get; private set; }
    public UEHomeLandMan HomeLandMan { get; private set; }
    public UEHomeCellMan HomeCellMan { get; private set; }
    public UEHomeMaidMan HomeMaidMan { get; private set; }
    public UEHomeSuitMan HomeSuitMan { get; private set; }
    public UEHomeFunitureUpgradeMan HomeFunitureUpgradeMan { get; private set; }
    public UEChatMan ChatMan { get; private set; }
    public UEFriendMan FriendMan { get; private set; }
    public UEMailMan MailMan { get; private set; }
    public UELeagueMan LeagueMan { get; private set; }
    public UELeagueActivityMan LeagueActivityMan { get; private set; }
    public UELeagueBossMan LeagueBossMan { get; private set; }
    public UETeamMan TeamMan { get; private set; }
    public UEArenaMan ArenaMan { get; private set; }
    public UEBattleMan BattleMan { get; private set; }
    public UETeamDungeonMan TeamDungeonMan { get; private set; }
    public UEChaorsWarMan ChaorsWarMan { get; private set; }
    public UEBloodArenaMan BloodArenaMan { get; private set; }
    public UEPlayerTransformMan PlayerTransformMan { get; private set; }
    public UEAuctionMan AuctionMan { get; private set; }
    public UERedPacketMan RedPacketMan { get; private set; }
    public UEWelfareMan WelfareMan { get; private set; }
    public UELottery LuckyDraw { get; private set; }
    public UEActivityMan ActivityMan { get; private set; }
    public UEMilitaryTitleMan MilitaryTitleMan { get; private set; }
    public UESacrificeMan SacrificeMan { get; private set; }
    public UEFightPowerMan FightPower { get; private set; }
    public UECommonCultivateMan CommonCultivateMan { get; private set; }
    public UEPKWatchMan PKWatchMan { get; private set; }
    public UEExchangeRandomMan ExchangeRandomMan { get; private set; }
    public UEDailyExchangeLimitMan ExchangeLimitMan { get; private set; }
    public UEExpCompensationMan ExpCompensation { get; private set; }
    public UEDemoPlayerMan DemoPlayerMan { get; private set; }
    public UEPlayerInfoCache PlayerInfoCache { get; private set; }
    public UEQuickActionMan QuickActionMan { get; private set; }
    public UERedPointMan RedPointMan { get; private set; }
    public UELinkOperateMan LinkOperateMan { get; private set; }
    public UELatestGame LatestGame { get; private set; }
    public UEPreviewPush PreviewPush { get; private set; }
    public UEQuickGoto QuickGoto { get; private set; }
    public UERobot Robot { get; private set; }
    public UEHangUpTick HangupTick { get; private set; }
    public UESceneInfoMan SceneInfoMan { get; private set; }
    public UESpecialMapMan SpecialMapMan { get; private set; }
    public UETipTweenMan TipTweenMan { get; private set; }
    /// <summary>
    /// Advanced by Tick with no time argument, unlike most managers there.
    /// </summary>
    public UEAutoMoveAgent AutoMoveAgent { get; private set; }

    /// <summary>
    /// Builds every manager afresh in a fixed order; of them, only PackSet, MountMan, HostChatSkin,
    /// HomeLandMan and LatestGame get an Init call here, and the rest get only their constructors.
    /// A second call replaces all managers with new ones without releasing the old.
    /// </summary>
    public bool Init()
    {
        PackSet = new UEHostPackSet();
        // Initialised before any other manager is constructed.
        PackSet.Init();
        VipInfo = new UEHostVip();
        HostSpread = new UeHostSpread();
        InteratorMan = new UEHostInteratorMan();
        CoolTimeMan = new UEHostCoolTime();
        UserSkillMan = new UEHostUserSkill();
        UserTask = new UEHostTask();
        UITask = new UETaskUIMan();
        MessageCenterMan = new UEMessageCenterMan();
        ProgressMan = new UEProgressMan();
        Dungeon = new UEDungeon();
        SkillRuneMan = new UESkillRuneMan();
        PassiveSkillMan = new UEPassiveSkillMan();
        SkillBloodMan = new UESkillBloodMan();
        SkillLeagueMan = new UESkillLeagueMan();
        HostServant = new UEHostServant();
        HostMount = new UEHostMount();
        MountMan = new UEMountMan();
        // MountMan is initialised right after creation, ahead of the seal manager and the rest.
        MountMan.Init();
        MountSealMan = new UEMountSealMan();
        HostWing = new UEHostWing();
        UserSkin = new UEHostUserSkin();
        HostChatSkin = new UEHostUserChatSkin();
        HostChatSkin.Init();
        HorcruxMan = new UEHostHorcrux();
        HorcruxLatticeMan = new UEHostHorcruxLattice();
        // A fresh UEHostTreasure has zero money and Cash and BindCash at -1, so its cash checks
        // count nothing until those are set.
        HostTreasure = new UEHostTreasure();
        HostMarry = new UEHostMarry();
        LuckyAwakeMan = new UEHostLuckyAwake();
        ApocalypseMazeMan = new UEHostApocalypseMaze();
        HelpHintMan = new UEHelpHintMan();
        CampBattle = new UECampBattleMan();
        HomeLandMan = new UEHomeLandMan();
        // HomeLandMan and HostChatSkin are initialised here and also ticked each frame, but
        // neither is released.
        HomeLandMan.Init();
        HomeCellMan = new UEHomeCellMan();
        HomeMaidMan = new UEHomeMaidMan();
        HomeSuitMan = new UEHomeSuitMan();
        HomeFunitureUpgradeMan = new UEHomeFunitureUpgradeMan();
        ChatMan = new UEChatMan();
        FriendMan = new UEFriendMan();
        MailMan = new UEMailMan();
        LeagueMan = new UELeagueMan();
        LeagueActivityMan = new UELeagueActivityMan();
        LeagueBossMan = new UELeagueBossMan();
        TeamMan = new UETeamMan();
        ArenaMan = new UEArenaMan();
        BattleMan = new UEBattleMan();
        TeamDungeonMan = new UETeamDungeonMan();
        ChaorsWarMan = new UEChaorsWarMan();
        BloodArenaMan = new UEBloodArenaMan();
        PlayerTransformMan = new UEPlayerTransformMan();
        AuctionMan = new UEAuctionMan();
        RedPacketMan = new UERedPacketMan();
        WelfareMan = new UEWelfareMan();
        LuckyDraw = new UELottery();
        ActivityMan = new UEActivityMan();
        MilitaryTitleMan = new UEMilitaryTitleMan();
        SacrificeMan = new UESacrificeMan();
        FightPower = new UEFightPowerMan();
        CommonCultivateMan = new UECommonCultivateMan();
        PKWatchMan = new UEPKWatchMan();
        ExchangeRandomMan = new UEExchangeRandomMan();
        ExchangeLimitMan = new UEDailyExchangeLimitMan();
        ExpCompensation = new UEExpCompensationMan();
        DemoPlayerMan = new UEDemoPlayerMan();
        PlayerInfoCache = new UEPlayerInfoCache();
        QuickActionMan = new UEQuickActionMan();
        RedPointMan = new UERedPointMan();
        LinkOperateMan = new UELinkOperateMan();
        LatestGame = new UELatestGame();
        // LatestGame is the one manager that gets Init, a per-frame Tick and a Release here.
        LatestGame.Init();
        PreviewPush = new UEPreviewPush();
        QuickGoto = new UEQuickGoto();
        // Robot and HangupTick are constructed plainly here and driven only through Tick.
        Robot = new UERobot();
        HangupTick = new UEHangUpTick();
        SceneInfoMan = new UESceneInfoMan();
        SpecialMapMan = new UESpecialMapMan();
        TipTweenMan = new UETipTweenMan();
        // AutoMoveAgent is made last; nothing in Init initialises it beyond its constructor.
        AutoMoveAgent = new UEAutoMoveAgent();
        // The only return, so Init reports success whatever its constructors do, as long as none
        // throws.
        return true;
    }

    /// <summary>
    /// Advances eighteen of the managers once per frame in the order written; deltime is in
    /// milliseconds, as the conversion below shows, and managers not named here are not ticked by
    /// this method. Must run after Init, since every property is null before it.
    /// </summary>
    public void Tick(uint deltime)
    {
        // Cooldowns are the first thing advanced each frame, before the dungeon, chat and
        // interactor managers.
        CoolTimeMan.Tick(deltime);
        Dungeon.Tick(deltime);
        ChatMan.Tick(deltime);
        InteratorMan.Tick(deltime);
        UserTask.Tick(deltime);
        MessageCenterMan.Tick(deltime);
        HomeLandMan.Tick(deltime);
        UserSkin.Tick(deltime);
        HostChatSkin.Tick(deltime);
        QuickActionMan.Tick(deltime);
        RedPointMan.Tick(deltime);
        // The only manager given seconds: a deltime of 33 ms becomes 0.033f.
        LinkOperateMan.Tick(deltime * 0.001f);
        LatestGame.Tick(deltime);
        ProgressMan.Tick(deltime);
        // Robot and HangupTick advance after the tasks and progress; the agent and tips come last.
        Robot.Tick(deltime);
        HangupTick.Tick(deltime);
        // These two get no time; whatever pacing they use is their own.
        AutoMoveAgent.Tick();
        TipTweenMan.Tick();
    }

    /// <summary>
    /// Tears down only four managers: PackSet, UserTask and LatestGame are released and
    /// InteratorMan is cleared. Every property keeps its object, so the others stay in place with
    /// their state until a later Init replaces them.
    /// </summary>
    public void Release()
    {
        // PackSet goes first, matching its being initialised first in Init.
        PackSet.Release();
        // UserTask is ticked each frame and released here, though Init gives it nothing beyond its
        // constructor.
        UserTask.Release();
        LatestGame.Release();
        InteratorMan.Clear();
    }
}
