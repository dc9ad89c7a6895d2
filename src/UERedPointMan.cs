/*
 * Polls a fixed set of red-point checks and pushes the merged result onto their buttons. The
 * constructor builds the keyed new points, copies them into the polled list, then appends the
 * remaining points. Tick runs at most once per TICK_INTERVAL milliseconds. It asks each point for
 * its buttons, CanShow and red-point type, and SetBtns folds these per button so that a shown
 * point beats a hidden one and a higher type beats a lower one. Tick then calls ShowRedPoint on
 * every button gathered. ShowNewRedPoint lets callers drive a keyed new point directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class UERedPointMan {
    /// <summary>
    /// Merged state for one button during a Tick pass. It is a class, so SetBtns changes the
    /// instance held in mBtnDic in place without storing it back.
    /// </summary>
    public class BtnState {
        public bool isShow;
        public DlgButton.RedPointType redPointType;
    }
    /// <summary>
    /// Keys of mNewPointDic. HomeMainTain has no entry there, so ShowNewRedPoint with that value
    /// finds nothing and does nothing.
    /// </summary>
    public enum RedPointNewType {
        Title = 0, //称号

        LeagueApply = 1, //行会申请

        Activity = 2, //活动红点

        PVPActivity = 3, //PVP活动红点

        FeederTask = 4, //大户的考验

        Welfare = 5, //福利

        WelfareRecharge = 6, //充值福利

        Battle = 7, //战力提示红点

        ChaosWar = 8,//混乱之战

        Sacrifice = 9,//祭天

        RandomShop = 10, //混乱之战商城增加刷新按钮功能

        FullExpExchange = 11,//溢出经验兑换

        ServerLevel = 12,//水晶等级

        CampBattle = 13, //新阵营战红点
        HomeMainTain = 14,//家园神像红点
        Horcrux = 15,//魂器
        ChatSkin = 16,//聊天皮肤
    }

    /// <summary>
    /// Milliseconds that must pass, strictly more than this, between two recompute passes in Tick.
    /// </summary>
    public const uint TICK_INTERVAL = 800;
    /// <summary>
    /// Every point Tick polls: the keyed new points first, then those from AddOtherRedPoints.
    /// </summary>
    private List<UERedPointBase> mPoints;

    /// <summary>
    /// Per-button result of the current pass, cleared at the start of each recompute.
    /// </summary>
    private Dictionary<DlgButton, BtnState> mBtnDic;

    /// <summary>
    /// Clock value of the last recompute. It starts at 0, so the first Tick runs once the clock
    /// reads above 800.
    /// </summary>
    private uint mLastTickTime;
    /// <summary>
    /// Keyed new points, filled once by AddNewRedPoints. Each key is added once; adding an existing
    /// key again would make Dictionary.Add throw.
    /// </summary>
    private Dictionary<RedPointNewType, UERedPointNewBase> mNewPointDic;

    /// <summary>
    /// Both collections must exist before AddNewRedPoints fills the dictionary and before its
    /// values are copied into mPoints. AddOtherRedPoints runs last and adds nothing if mPoints is
    /// null.
    /// </summary>
    public UERedPointMan() {
        mBtnDic = new Dictionary<DlgButton, BtnState>();

        mPoints = new List<UERedPointBase>();

        mNewPointDic = new Dictionary<RedPointNewType, UERedPointNewBase>();

        AddNewRedPoints();

        // The same instances are held by both mNewPointDic and mPoints, so ShowNewRedPoint acts on
        // objects that Tick also polls.
        Dictionary<RedPointNewType, UERedPointNewBase>.Enumerator iter = mNewPointDic.GetEnumerator();

        while (iter.MoveNext()) {
            mPoints.Add(iter.Current.Value);
        }

        AddOtherRedPoints();
    }
    /// <summary>
    /// 新的红点变量全部适用UERedPointNewBase来判断，避免直接调用其中的type函数，
    /// 更新type的函数全部采用UERedPointMan里面的函数
    /// </summary>
    void AddNewRedPoints() {
        //称号
        mNewPointDic.Add(RedPointNewType.Title,new UERedPointTitle());

        //行会申请
        mNewPointDic.Add(RedPointNewType.LeagueApply, new UERedPointNewLeagueApply());

        //活动红点
        mNewPointDic.Add(RedPointNewType.Activity, new UERedPointNewActivity());

        //PVP活动红点
        mNewPointDic.Add(RedPointNewType.PVPActivity, new UERedPointNewPVPActivity());

        //大户的考验
        mNewPointDic.Add(RedPointNewType.FeederTask, new UERedPointNewFeederTask());

        //福利
        mNewPointDic.Add(RedPointNewType.Welfare, new UERedPointNewWelfare());

        //充值福利
        mNewPointDic.Add(RedPointNewType.WelfareRecharge, new UERedPointNewWelfareRecharge());

        //战力红点
        mNewPointDic.Add(RedPointNewType.Battle, new UERedPointNewBattle());

        //混乱之战
        mNewPointDic.Add(RedPointNewType.ChaosWar, new UERedPointNewChaosWar());

        //祭天
        mNewPointDic.Add(RedPointNewType.Sacrifice, new UERedPointNewSacrifice());

        //混乱之战商城增加刷新按钮功能
        mNewPointDic.Add(RedPointNewType.RandomShop, new UERedPointNewRandomShop());

        //溢出经验
        mNewPointDic.Add(RedPointNewType.FullExpExchange, new UERedPointNewFullExp());

        //水晶等级
        mNewPointDic.Add(RedPointNewType.ServerLevel, new UERedPointNewServerLevel());

        //阵营战
        mNewPointDic.Add(RedPointNewType.CampBattle, new UERedPointNewCampBattle());

        // 魂器
        mNewPointDic.Add(RedPointNewType.Horcrux, new UERedPointNewHorcrux());

        // 聊天皮肤
        mNewPointDic.Add(RedPointNewType.ChatSkin, new UERedPointNewChatSkin());
    }
    /// <summary>
    /// Appends the points that have no key. Each is a separate instance polled on every pass,
    /// including the numbered CommonCultivate variants.
    /// </summary>
    void AddOtherRedPoints() {
        if (mPoints != null) {

            //免费抽奖
            mPoints.Add(new UERedPointFreeLottery());

            ////符文按钮红点
            mPoints.Add(new UERedPointSkillRune());

            ////见习随从可激活
            mPoints.Add(new UERedPointActiveServant());

            ////皮肤可解锁
            mPoints.Add(new UERedPointUnlockSkin());

            ////时装可解锁
            mPoints.Add(new UERedPointUnlockFashion());

            ////闪现可解锁
            mPoints.Add(new UERedPointUnlockFlash());

            ////完成的成就
            mPoints.Add(new UERedPointFinishedAchievement());

            ////被动技能可提升
            mPoints.Add(new UERedPointSkillPassive());

            ////有装备可以合成
            mPoints.Add(new UERedPointEquipCompose());

            ////有装备或英雄能强化
            mPoints.Add(new UERedPointReinforce());

            ////英雄有技能可升级
            mPoints.Add(new UERedPointServantSkillActive());

            ////签到补签有奖励可领取
            mPoints.Add(new UERedPointSignIn());

            ////坐骑红点
            mPoints.Add(new UeRedPointMount());

            ////大户的考验
            mPoints.Add(new UERedPointFeederTaskGetAward());

            ////3V3红点
            mPoints.Add(new UERedPointArena3V3());

            //// 竞技场离线战报
            mPoints.Add(new UERedPointAreanOffLineSettlement());

            // 行会活动
            mPoints.Add(new UERedPointLeagueActivity());

            // 七天奖励
            mPoints.Add(new UERedPointSevenDays());

            // 主菜单的福利红点
            mPoints.Add(new UERedPointWelfareOther());

            // 福利-充值红点
            mPoints.Add(new UERedPointWelfareRecharge());

            // 拍卖
            mPoints.Add(new UERedPointAuctionSell());

            // 冒险金品阶升级
            mPoints.Add(new UERedPointUpgradeAdventrueGold());

            // 冒险普通品阶升级
            mPoints.Add(new UERedPointUpgradeAdventrueNormal());

            //坐骑升级/进阶
            mPoints.Add(new UERedPointMountUpgrade());

            //翅膀升级/进阶
            mPoints.Add(new UERedPointWingUpgrade());

            //翅膀幻化
            mPoints.Add(new UERedPointWing());

            //翅膀淬炼
            mPoints.Add(new UERedPointWingQuenching());

            //限时特惠活动
            mPoints.Add(new UERedPointTimeLimtiActivity());

            //每日任务
            mPoints.Add(new UERedPointDailyTask());

            //vip特权红点
            mPoints.Add(new UERedPointVipGift());

            //英雄召唤场

            mPoints.Add(new UERedPointServantSummonSlot());

            //宝石镶嵌

            mPoints.Add(new UERedPointGemInlay());

            //英雄技能升级红点

            mPoints.Add(new UERedPointServantUpgradeLevel());

            //血脉分享红点

            mPoints.Add(new UERedPointSkillBlood());

            // 祭天
            mPoints.Add(new UERedPointSacrifice());

            // 每周目标
            mPoints.Add(new UERedPointWeeklyTask());

            //联盟技能红点
            mPoints.Add(new UERedPointSkillLeague());

            //灌注
            mPoints.Add(new UERedPointSkillPerfusion());

            //联誉福利
            mPoints.Add(new UERedPointLeagueWelfare());

            //坐骑装备
            mPoints.Add(new UERedPointMountEquip());

            //坐骑装备升级
            mPoints.Add(new UERedPointMountEquipUpgrade());

            //坐骑免费转盘
            mPoints.Add(new UERedPointFreeMountLottery());

            //阵营战
            mPoints.Add(new UERedPointCampBattle());

            //家园神像模块
            mPoints.Add(new UERedPointNewHomeMainTain());

            //魂器红点
            mPoints.Add(new UERedPointHorcrux());

            //魂器可镶嵌格子红点
            mPoints.Add(new UERedPointHorcruxLattice());

            //魂器界面魂纹红点
            mPoints.Add(new UERedPointHorcruxYellow());

            //合成
            mPoints.Add(new UERedPointHomeCompose());
            //家园礼盒
            mPoints.Add(new UERedPointHomeGift());
            //家园突破
            mPoints.Add(new UERedPointHomeUpgrade());

            //红包
            mPoints.Add(new UERedPointRedPacket());

            //聊天皮肤红点
            mPoints.Add(new UERedPointChatSkin());

            //装备首饰
            mPoints.Add(new UERedPointEquipSoulInlay());

            // 勋章进阶
            mPoints.Add(new UERedPointMedalUpgrade());
            
            //军阶等级
            mPoints.Add(new UERedPointMilitaryTitleLevel());

            // 随从装备

            mPoints.Add(new UERedPointServantEquip());

            //通用培养-皮肤袭来
            mPoints.Add(new UERedPointCommonCultivateSkin());
            //通用培养-魂器
            mPoints.Add(new UERedPointCommonCultivateHorcrux());

            mPoints.Add(new UERedPointCommonCultivateHorcrux1());
            //通用培养-闪现
            mPoints.Add(new UERedPointCommonCultivateFlash());
            //通用培养-坐骑
            mPoints.Add(new UERedPointCommonCultivateMount());

            mPoints.Add(new UERedPointCommonCultivateMount1());

            mPoints.Add(new UERedPointCommonCultivateMount2());
            //通用培养-翅膀
            mPoints.Add(new UERedPointCommonCultivateWing());

            mPoints.Add(new UERedPointCommonCultivateWing1());

            mPoints.Add(new UERedPointCommonCultivateWing2());
            //通用培养-称号
            mPoints.Add(new UERedPointCommonCultivateTitle());
        }
    }
    /// <summary>
    /// Runs at most once per throttle window, whatever the frame rate. A call inside the window
    /// returns without touching any button.
    /// </summary>
    public void Tick(uint deltime) {
        // Example: last pass at 1000 ms and now 1800 gives 800, which is not above 800, so it
        // returns; at 1801 the pass runs.
        if (UETimeUtil.GetMilliSecond() - mLastTickTime <= TICK_INTERVAL) {
            return;

        }

        mLastTickTime = UETimeUtil.GetMilliSecond();

        int i;

        if (mPoints != null) {

            //每次清空前一帧的红点状态，从新计算这一帧的红点状态

            mBtnDic.Clear();

            // Null entries are skipped, and so is a point whose button list is null or empty; that
            // point's CanShow is then not called at all.
            for (i = 0; i < mPoints.Count; i++) {
                if (mPoints[i] != null) {
                    List<DlgButton> btns = mPoints[i].GetRedPointBtns();
                    if (btns != null && btns.Count > 0) {
                        // Several points may share a button, such as the main screen's
                        // _openMainButtons, so results are folded per button rather than applied
                        // directly.
                        SetBtns(btns, mPoints[i].CanShow(), mPoints[i].GetRedPointType());
                    }
                }
            }

            // Every button gathered this pass is told its final state, including false, so a red
            // point that no longer applies is hidden. A button that no point reported this pass
            // gets no call and keeps what it showed before.
            Dictionary<DlgButton, BtnState>.Enumerator iter = mBtnDic.GetEnumerator();

            while (iter.MoveNext()) {
                KeyValuePair<DlgButton, BtnState> pair = iter.Current;

                if (pair.Key != null) {
                    KeyValuePair<DlgButton, BtnState> pair1 = iter.Current;

                    pair1.Key.ShowRedPoint(iter.Current.Value.isShow, iter.Current.Value.redPointType);
                }
            }
        }
    }

    //因为一个按钮可能有多个红点控制，
    //所以红点出现的优先级规则：
    //优先级高的可以盖过优先级低的提醒
    //hintLevel prorityLevel 数值越高优先级越高
    //0 最低
    private void SetBtns(List<DlgButton> btns,bool isShow,DlgButton.RedPointType type) {

        // Merges one point's result into each of its buttons. A button ends up shown if any point
        // showed it, with the highest type among the showing points. When no point showed it, the
        // type is that of the first point that reported it. Example: hidden type 1, then shown
        // type 0, then shown type 2 gives shown with type 2.
        for(int i = 0; i < btns.Count;i ++) {
            if(btns[i] != null) {
                BtnState state;
                // A point that does not show leaves an existing entry untouched, so it can never
                // hide a button another point already showed.
                if(mBtnDic.TryGetValue(btns[i],out state)) {
                    if(isShow) {
                        if(state.isShow) {
                            // Enum values compare by their underlying number, and the higher
                            // number wins.
                            if(type > state.redPointType) {
                                state.redPointType = type;
                            }
                        } else {
                            // A hidden entry's type came from a non-showing point, so the first
                            // showing point overwrites it regardless of value.
                            state.redPointType = type;
                        }
                        state.isShow = true;
                    }

                } else {
                    // The first report for a button creates its entry even when not shown, so the
                    // button still receives a ShowRedPoint call with false this pass.
                    state = new BtnState();
                    state.isShow= isShow;
                    state.redPointType = type;
                    mBtnDic.Add(btns[i], state);
                }
            }
        }
    }

    /// <summary>
    /// Forwards to the keyed point's ShowRedPoint. A type with no entry is ignored silently.
    /// </summary>
    public void ShowNewRedPoint(RedPointNewType type, bool isShow = true) {
        UERedPointNewBase points;
        if (mNewPointDic != null) {
            if (mNewPointDic.TryGetValue(type, out points)) {
                points.ShowRedPoint(isShow);
            }
        }
    }
}
