
/// <summary>
/// Binds dialog types to UI stages by calling UIManager.Register once per type. Each call passes
/// the dialog class as the generic argument and a UIStage.UIStageType member as the stage. The
/// single static method holds every call and keeps no state of its own, so whatever table the pairs
/// end up in belongs to UIManager. The calls form three runs by stage: six with Login, eight with
/// GlobalDialog, then all the rest with Game. They execute top to bottom in that order, and nothing
/// here guards against Register being called more than once.
/// </summary>
public class UIConfig
{
    /// <summary>
    /// Takes no arguments, returns nothing and has no branches, so each call to it runs every
    /// registration below in textual order and registers the same set of types. Each dialog is
    /// named only as a generic type argument, which the compiler resolves. Renaming or deleting one
    /// of these classes therefore breaks the build at its call here instead of leaving a stale
    /// entry. The method keeps no flag, so calling it twice issues every registration twice, and
    /// how that is handled is up to UIManager.Register.
    /// </summary>
    public static void Register()
    {
        // Login run: the next six calls pass UIStage.UIStageType.Login. The stage comes solely
        // from this argument and never from the class name. Moving a dialog to another stage means
        // changing only the enum member in its call, because nothing else in this method ties a
        // type to a stage.
        UIManager.Register<DlgLogin>(UIStage.UIStageType.Login);
        UIManager.Register<DlgRegisterAccount>(UIStage.UIStageType.Login);
        UIManager.Register<DlgSelectRole>(UIStage.UIStageType.Login);
        UIManager.Register<DlgCreateRole>(UIStage.UIStageType.Login);
        UIManager.Register<DlgServerSelect>(UIStage.UIStageType.Login);
        // DlgNotice is the only Notice-named type given Login. DlgNoticeArrow, DlgNoticeDialog and
        // DlgGameNotice are separate classes with their own calls further down, all passing Game,
        // so changing DlgNotice's stage leaves them untouched.
        UIManager.Register<DlgNotice>(UIStage.UIStageType.Login);

        // GlobalDialog run of eight calls. Stage assignment does not follow the login flow by
        // name: DlgWaitingForLogin and DlgFailedToLogin sit in this run rather than the Login one,
        // and DlgChangeLoginType later gets Game. Finding every dialog tied to login therefore
        // means searching all three runs.
        UIManager.Register<DlgMsgBox>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgMsgBoxManager>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgLoading>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgTipMan>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgQuitGame>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgWaiting>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgWaitingForLogin>(UIStage.UIStageType.GlobalDialog);
        UIManager.Register<DlgFailedToLogin>(UIStage.UIStageType.GlobalDialog);

        // Game run: from here to the end of the method, every call passes UIStage.UIStageType.Game
        // and no other stage is mixed in. The blank lines that split it into blocks are for
        // reading only and change nothing at run time. A new Game dialog placed in any block
        // differs only in its position in the call order.
        UIManager.Register<DlgConsole>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgJoystick>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMainMenu>(UIStage.UIStageType.Game);
        UIManager.Register<DlgInventory>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquip>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDungeon>(UIStage.UIStageType.Game);
        UIManager.Register<DlgInstanceResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGeneralItemBuy>(UIStage.UIStageType.Game);
        UIManager.Register<DlgPlayerProp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgQTE>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkin>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgNoticeArrow>(UIStage.UIStageType.Game);
        // DlgSkillMain, DlgSkillActive and DlgSkillPassive each get a call of their own, because
        // nothing in this method derives one registration from another. A type is registered here
        // only if it has its own line. The same holds for the later skill types: DlgSkillHelp,
        // DlgSkillBlood and the three DlgSkillPerfusion types.
        UIManager.Register<DlgSkillMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillActive>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillPassive>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTeamMate>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTeamNearPlayer>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSceneOpen>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFSDialog>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipReinforce>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipHover>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLevelUp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServerLevelUp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHostRename>(UIStage.UIStageType.Game);
        UIManager.Register<DlgQuickAction>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGuidNewSkillCtrl>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGuidChangeView>(UIStage.UIStageType.Game);
        // Families are not kept together. The Adventure types start here, but DlgAdventureHelp
        // comes much later and DlgAdventureNameSecondPage is one of the very last calls. Removing
        // or renaming a family therefore needs a search over the whole method, not just this
        // block.
        UIManager.Register<DlgAdventureMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAdventureAchieve>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAdventureLevel>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAdventureName>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAdventureNameAllAttribute>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCameraMove>(UIStage.UIStageType.Game);
        UIManager.Register<DlgNoticeDialog>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivity>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHelpHint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGuidMoving>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMessageCenter>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHintCover>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatNormal>(UIStage.UIStageType.Game);
        UIManager.Register<DlgNormalDialog>(UIStage.UIStageType.Game);
        UIManager.Register<DlgProgressBar>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTeamMatch>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLevelUnlock>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatFriend>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMap>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatEmotion>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatBlack>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDailyTask>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatTempFriend>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatMail>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSystemMail>(UIStage.UIStageType.Game);
        // Servant types continue past this block: DlgServantSkillInfo, DlgServantExpStone,
        // DlgServantHelp and DlgServantEquipHover each appear in later blocks with their own Game
        // calls.
        UIManager.Register<DlgMinionMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMount>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantPropertyMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantProperty>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantSkill>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantShape>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantCollection>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantEquip>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantEquipDecompose>(UIStage.UIStageType.Game);
        // DlgLottery, DlgLotteryResult and DlgLotteryHelp are registered together here, while
        // DlgLotteryServant comes further on. All four take Game, so their relative positions
        // affect only the call order.
        UIManager.Register<DlgLottery>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLotteryResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLotteryHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipForge>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBountyTask>(UIStage.UIStageType.Game);
        UIManager.Register<DlgItemHover>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTaskComplete>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMidas>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkinMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHostInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHostMain>(UIStage.UIStageType.Game);
        // League types begin here and recur through the rest of the method, covering war, dinner,
        // boss, sacrifice, skill, welfare and others. Each is an independent Game registration, so
        // deleting one leaves the others registered.
        UIManager.Register<DlgLeagueMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeague>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueMember>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueMemberMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueCreate>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueJoin>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueJoinOrCreate>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueApplyList>(UIStage.UIStageType.Game);
        // DlgFightPower here and DlgFightPoint further down are two distinct types with
        // near-identical names, each with its own call. DlgFightPointTip, DlgFightPointNotice and
        // DlgFightPowerCompare are likewise separate. A change meant for one of them must target
        // the exact generic argument.
        UIManager.Register<DlgFightPower>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTargetMenu>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCommonExp>(UIStage.UIStageType.Game);
        // Arena registrations start here, and the 3V3 ones are spread across later blocks.
        // DlgArena3V3 comes with its match, start and help types, and the ticket, award and result
        // types follow further on. The Vision3V3 types are yet another separate set, with a win
        // type registered apart from the rest.
        UIManager.Register<DlgArenaMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaOffLine>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRevive>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFlash>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLotteryServant>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDungeonVictory>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTip3DMan>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaStart>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaBestRanking>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaAwardInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaCombatLog>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaRankings>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaAwardDesc>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantSkillInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantExpStone>(UIStage.UIStageType.Game);
        // Rank types are spread widely. After this run come DlgRankFlower, DlgRankAchievement,
        // DlgRankPretige, DlgRankCampLeague, DlgRankHomePoint, DlgRankCampPersonal and
        // DlgRankHundredTower in later blocks. Each must be registered by name, so a new rank type
        // is registered only once a call for it is added somewhere in this method.
        UIManager.Register<DlgRanksMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankPlayerFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankPlayerlevel>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankPlayerArena>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankLeague>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRank3V3>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankBadmen>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankMountFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankWingFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankServentFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankHorcruxFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankMilitaryTitleFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankOccupationLevel>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTeamWaiting>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgStrengthPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGameSetting>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMessageCenterList>(UIStage.UIStageType.Game);
        UIManager.Register<DlgInviteMessage>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3Match>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3Start>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipCompose>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipDecompose>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTipProp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSwitchProf>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBountyHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3Help>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTargetMain>(UIStage.UIStageType.Game);

        // The six auction types form one contiguous block. The Home auction types registered later
        // (DlgHomeAuctionMain and its filter, buy and help types) are different classes, so edits
        // to this block do not affect them.
        UIManager.Register<DlgAuctionSellSetting>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAuctionSell>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAuctionFilter>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAuctionSortSetting>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAuctionSearch>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAuctionMain>(UIStage.UIStageType.Game);

        // DlgMailEdit joins DlgChatMail and DlgSystemMail from earlier, each registered
        // independently. Task-named types are likewise spread out: DlgDailyTask, DlgBountyTask,
        // these two, DlgTaskHelp, DlgNewTaskNotify, DlgWeeklyTask and the welfare task types sit
        // in different blocks.
        UIManager.Register<DlgMailEdit>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTaskMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFeederTask>(UIStage.UIStageType.Game);
        // DlgObservePlayerProp is a different type from DlgPlayerProp registered earlier, so each
        // needs its own call.
        UIManager.Register<DlgObserve>(UIStage.UIStageType.Game);
        UIManager.Register<DlgObserveMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgObservePlayerProp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgExpProgress>(UIStage.UIStageType.Game);
        UIManager.Register<DlgItemCountSet>(UIStage.UIStageType.Game);
        // DlgWelfare is registered alone, and each welfare sub-type below (sign-in, multi-award,
        // cash buy, fund, login, gift and so on) has its own call. Registering DlgWelfare does
        // nothing in this method for the others.
        UIManager.Register<DlgWelfare>(UIStage.UIStageType.Game);

        UIManager.Register<DlgExchange>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareSignIn>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareMultiAward>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareMultiAwardCenter>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWing>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareSingleAward>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareCashBuy>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareOpenSvrFundBuy>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareContiLogin>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareLevelGift>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareSevenDays>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareSignInAccumulate>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareSignInAccumulatePop>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityTimeLimit>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfarePackage>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfarePackageActivity>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareMultiWelfare>(UIStage.UIStageType.Game);

        UIManager.Register<DlgNewTaskNotify>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGameSettingMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGameSettingDetail>(UIStage.UIStageType.Game);

        UIManager.Register<DlgLeagueWar>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueWarResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCommonSuccess>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3Ticket>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3Award>(UIStage.UIStageType.Game);

        UIManager.Register<DlgFatigueClear>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueDinner>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGemInlay>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGemMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGemCompose>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVoiceRecording>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkinHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMountHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTaskHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAdventureHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDungeonHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueActivityHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueDonation>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChangeName>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareCode>(UIStage.UIStageType.Game);
        UIManager.Register<DlgInventoryUnlock>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeaguePower>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWingHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueChangeName>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFightPointTip>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFightPointNotice>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareFirstCharge>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareCashReclaim>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGemSlotRefine>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChargeVIP>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChargeMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCharge>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueRecord>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueDinnerPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueWarPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArena3V3Result>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFlowerGive>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFlowerReceive>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVIPGift>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankFlower>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCashHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChargeHelp>(UIStage.UIStageType.Game);
        // The numbered notice types are five separate classes, DlgWelfareNotice1 through
        // DlgWelfareNotice5, each registered in its own call. Nothing loops over them, so adding a
        // sixth means adding a sixth call.
        UIManager.Register<DlgWelfareNotice1>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareNotice2>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareNotice3>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareNotice4>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareNotice5>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatFoe>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatTip>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattleResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattleStart>(UIStage.UIStageType.Game);
        UIManager.Register<DlgExpCompensation>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueWarInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattleRank>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueRank>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattleAward>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankAchievement>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattleInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMemoryDeficiency>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMemoryWarning>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGeneralize>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGeneralizeBind>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGeneralizeMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankPretige>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueBoss>(UIStage.UIStageType.Game);
        UIManager.Register<DlgArenaChoice>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChaosBattle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChaosBattleAward>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChaosBattleResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChaosBattleKill>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGeneralizeHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueKPHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueBossPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueBossActivity>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillBlood>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueSacrifice>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueSacrificeAssist>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSharePictures>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDungeonRandom>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatOfflineFriend>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatKakaoFriend>(UIStage.UIStageType.Game);
        UIManager.Register<DlgPushSetting>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipHoverPropPreview>(UIStage.UIStageType.Game);
        // DlgWhatsNewMain is followed by four numbered types, DlgWhatsNew1 to DlgWhatsNew4. Each
        // is a distinct class with its own Game registration, in the same pattern as the numbered
        // welfare notices.
        UIManager.Register<DlgWhatsNewMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWhatsNew1>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWhatsNew2>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWhatsNew3>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWhatsNew4>(UIStage.UIStageType.Game);

        // The marriage block holds eight consecutive calls, and three more marriage types
        // (DlgMarriageOpenReady, DlgMarriageWeddingPush, DlgMarriageInfoHelp) follow in the next
        // block. DlgMarryEngaged uses a different stem, so a search for Marriage alone misses it.
        UIManager.Register<DlgMarryEngaged>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoEngagedMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoEngagedWedding>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoEngagedDress>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoEngagedWeddingOpen>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoEngagedSendInvite>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoSingle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfo>(UIStage.UIStageType.Game);

        UIManager.Register<DlgMarriageOpenReady>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWeeklyTask>(UIStage.UIStageType.Game);
        UIManager.Register<DlgExchangeRandom>(UIStage.UIStageType.Game);
        UIManager.Register<DlgExchangeMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityFestaval>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageWeddingPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMarriageInfoHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipPolish>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueSkill>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueInfoMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMountSecondPage>(UIStage.UIStageType.Game);
        UIManager.Register<DlgOneKeyAutoMatch>(UIStage.UIStageType.Game);
        UIManager.Register<DlgLeagueWelfare>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRanksList>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServerLevel>(UIStage.UIStageType.Game);

        // DlgMountSeal and DlgMountSealCompose are registered here, and DlgMountSealUpgrade much
        // later. The other mount types (DlgMount, DlgMountHelp, DlgMountSecondPage) sit in still
        // other blocks.
        UIManager.Register<DlgMountSeal>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMountSealCompose>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDuelPrepare>(UIStage.UIStageType.Game);
        UIManager.Register<DlgDuelResult>(UIStage.UIStageType.Game);
        // Camp types come in three places: this block, the award and battle-info block a little
        // further on, and DlgRankCampPersonal near the end. DlgJoinTheCamp and DlgTheCamp lack the
        // DlgCamp prefix, so a prefix search misses them.
        UIManager.Register<DlgJoinTheCamp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTheCamp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampReveal>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampSituation>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampResult>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankCampLeague>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareVipLimitPreview>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareVipLimit>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityPeriodic>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareEraser>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareEraserPreview>(UIStage.UIStageType.Game);

        UIManager.Register<DlgActivityFestivalBattle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityFestivalBattleHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityFestivalBattleAward>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampAwardExpain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampAwardInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampAwardDesc>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCampBattleInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGameSettingDetailHelp>(UIStage.UIStageType.Game);

        // Home types start here and continue across several later blocks, interleaved with
        // furniture, maid, shopping-cart and auction types. Their order follows the source order
        // only, with no grouping rule enforced by the code.
        UIManager.Register<DlgHomeObjectMsg>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeDecoration>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeDecorationPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeFurnitureStore>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeFurnitureShop>(UIStage.UIStageType.Game);

        // The seven Vision3V3 calls here are consecutive, and DlgVision3V3Win is registered on its
        // own further down. All eight pass Game.
        UIManager.Register<DlgVision3V3>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Buff>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Death>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Explain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Result>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Match>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Start>(UIStage.UIStageType.Game);

        // Equip types are scattered across the method. Besides this block, early ones include
        // DlgEquip, DlgEquipMain and DlgEquipReinforce, and later ones include the DlgEquipSoul
        // family and DlgEquipAdvance. DlgBattleModeSelect sits between two equip calls, which
        // affects only the call order.
        UIManager.Register<DlgEquipUpgrade>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipStrengthen>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareBuyBack>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipRecast>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBattleModeSelect>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipRecastConfirm>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipInherit>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareOpenServer>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatKakaoFriendInvite>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeAuctionMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeAuctionFilter>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeAuctionBuy>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeInfo>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFurnitureExplain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMaidExplain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMaidMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMaid>(UIStage.UIStageType.Game);

        UIManager.Register<DlgHomeAuctionFilterBuy>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeObjectMsgShare>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWebViewTest>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMapHomePosition>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankHomePoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeVisitmain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeVisit>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeNew>(UIStage.UIStageType.Game);

        UIManager.Register<DlgFurnitureMsg>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFurnitureExit>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeMainTenanceHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgShoppingCartMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeShoppingCart>(UIStage.UIStageType.Game);
        // DlgHorcrux and DlgHorcruxHelp here, and DlgHorcruxMain and DlgHorcruxLattice further on,
        // are four separate registrations. DlgRankHorcruxFightPoint in the rank run is another.
        UIManager.Register<DlgHorcrux>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomePoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHorcruxHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeMainTenanceDeposit>(UIStage.UIStageType.Game);
        UIManager.Register<DlgVision3V3Win>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeAuctionFilterhelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeAuctionFilterBuyhelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeBoard>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeBoardPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHomeBoardReward>(UIStage.UIStageType.Game);

        UIManager.Register<DlgMountSealUpgrade>(UIStage.UIStageType.Game);
        UIManager.Register<DlgExpHelp>(UIStage.UIStageType.Game);
        // DlgWingRefinement and DlgWingMain join DlgWing and DlgWingHelp from earlier blocks.
        // Registering DlgWingMain does not stand in for DlgWing, which keeps its own call.
        UIManager.Register<DlgWingRefinement>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWingMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillPerfusion>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillPerfusionTab>(UIStage.UIStageType.Game);
        UIManager.Register<DlgSkillPerfusionHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankCampPersonal>(UIStage.UIStageType.Game);
        UIManager.Register<DlgBuyBackHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgPVPNumHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgActivityBattle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHundredTower>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFightPoint>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRankHundredTower>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHundredTowerTime>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHundredTowerHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareTask>(UIStage.UIStageType.Game);
        UIManager.Register<DlgPreviewPush>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChangeLoginType>(UIStage.UIStageType.Game);
        // DlgWelfareContiLogin_NA and the earlier DlgWelfareContiLogin are two distinct classes.
        // With no condition anywhere in this method, both are registered on every call, and which
        // one is ever shown is not decided here.
        UIManager.Register<DlgWelfareContiLogin_NA>(UIStage.UIStageType.Game);

        // The seven red-packet calls are consecutive, and unlike most families here, no member of
        // it is registered elsewhere in the method.
        UIManager.Register<DlgRedPacketMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRedPacketWorld>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRedPacketLeague>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRedPacketSend>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRedPacketGrab>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRedPacketNothing>(UIStage.UIStageType.Game);
        UIManager.Register<DlgRedPacketSendSuccess>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChatSkin>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGemChange>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChangeProfession>(UIStage.UIStageType.Game);
        // The DlgEquipSoul family spans this block and the next. DlgEquipSoul and
        // DlgEquipSoulInlay are here, and the reinforce, decompose, reinforce-success and hover
        // types come after the blank line.
        UIManager.Register<DlgEquipSoul>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipSoulInlay>(UIStage.UIStageType.Game);

        UIManager.Register<DlgEquipSoulReinforce>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipSoulDecompose>(UIStage.UIStageType.Game);
        UIManager.Register<DlgGameNotice>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareWonderful>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareWonderfulMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAwakeStar>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAwakeAdvance>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipSoulReinforceSuc>(UIStage.UIStageType.Game);
        UIManager.Register<DlgEquipSoulHover>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareTaskSingle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgChangeProfessionHelp>(UIStage.UIStageType.Game);

        // DlgWelfareReturnHonor, its help type and DlgWelfareReturnBind form one block, while
        // DlgWelfareReturnBound and DlgWelfareReturnBoundInfo sit two blocks later. Bind and Bound
        // are different classes, so each name must be matched exactly.
        UIManager.Register<DlgWelfareReturnHonor>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareReturnHonorHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareReturnBind>(UIStage.UIStageType.Game);

        UIManager.Register<DlgChaosMaze>(UIStage.UIStageType.Game);
        UIManager.Register<DlgPlayerTransform>(UIStage.UIStageType.Game);
        UIManager.Register<DlgPlayerTransformAward>(UIStage.UIStageType.Game);

        UIManager.Register<DlgHorcruxMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHorcruxLattice>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareReturnBound>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareReturnBoundInfo>(UIStage.UIStageType.Game);

        UIManager.Register<DlgEquipAdvance>(UIStage.UIStageType.Game);

        // The title and military types are consecutive here. DlgRankMilitaryTitleFightPoint in the
        // rank run is a separate registration and is not covered by this block.
        UIManager.Register<DlgTitleMain>(UIStage.UIStageType.Game);
        UIManager.Register<DlgTitleSecondPage>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMilitaryTitleLevel>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMilitaryMedal>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMilitaryMedalDecompose>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMilitaryUpgrade>(UIStage.UIStageType.Game);
        UIManager.Register<DlgHostMedalPropPreview>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMedalHover>(UIStage.UIStageType.Game);
        UIManager.Register<DlgExploitHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgMeritouriousHelp>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareLuckyWheel>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareLuckyWheelRewardPreview>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareLuckyWheelHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgJapanNoticePage>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFightPowerCompare>(UIStage.UIStageType.Game);
        UIManager.Register<DlgServantEquipHover>(UIStage.UIStageType.Game);

        UIManager.Register<DlgWelfareMultiAwardDaily>(UIStage.UIStageType.Game);
        UIManager.Register<DlgWelfareMultiAwardContinue>(UIStage.UIStageType.Game);
        UIManager.Register<DlgCommonCultivate>(UIStage.UIStageType.Game);
        // The six Apocalypse calls are consecutive and all pass Game. DlgChaosMaze, registered
        // earlier, is a separate type despite the similar maze naming.
        UIManager.Register<DlgApocalypseMaze>(UIStage.UIStageType.Game);
        UIManager.Register<DlgApocalypseFloorSelection>(UIStage.UIStageType.Game);
        UIManager.Register<DlgApocalypseSpecialEvent>(UIStage.UIStageType.Game);
        UIManager.Register<DlgApocalypseHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgApocalypseAwardHelp>(UIStage.UIStageType.Game);
        UIManager.Register<DlgApocalypseMazeResult>(UIStage.UIStageType.Game);

        // The last three calls register second-level types whose counterparts (DlgSkin, DlgFlash,
        // DlgAdventureName) appear much earlier. The method returns after
        // DlgAdventureNameSecondPage, so a new Game dialog appended below it is registered last of
        // all.
        UIManager.Register<DlgSkinSecondTitle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgFlashSecondTitle>(UIStage.UIStageType.Game);
        UIManager.Register<DlgAdventureNameSecondPage>(UIStage.UIStageType.Game);
    }
}
