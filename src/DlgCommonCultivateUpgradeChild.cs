/*
 * Shows the upgrade page for one cultivation entry: its stage tips, the item and money cost, the
 * attribute grid, an optional break-attribute tab and the summed fight power. ResetCultivateInfo
 * binds a UECultivateInfo and redraws everything, and CultivateUpgradeRe redraws after the server
 * answers an upgrade. Manual clicks and the auto-upgrade timer in Tick both go through
 * CultivateUpgrade. CultivateUpgrade either sends an upgrade request, sends a quick purchase for
 * missing items, or stops auto-upgrade. Two flags, mWaitForUpgrade and mWaitForBuyItem, block new
 * requests until the answer or the items arrive, or until mBuyItemTimeOut seconds pass.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用培养系统，升级界面
/// 通过修改该文件可以改变该培养系统的通用UI表现，如不同培养系统中的属性覆盖在该文件中设置
/// </summary>
public class DlgCommonCultivateUpgradeChild : DlgChild
{
    //升到顶级时，显示提示
    public GameObject MaxStageTip;

    //未升到顶级时，显示提示
    public GameObject UnMaxStageTip;

    //升到顶级时，现实等级
    public UILabel MaxStageLabel;

    //未升到顶级时，显示当前顶级
    public UILabel UnMaxStageLabel;

    //升到顶级节点
    public GameObject MaxStageNode;

    //未见到顶级节点
    public GameObject UpgradeNode;

    //升级消耗
    public DlgInventoryItem NeedItem;
    /// <summary>
    /// Shows the held and needed item counts as "have/need", for example "3/5".
    /// </summary>
    public UILabel ItemNumLabel;
    public DlgButton ItemHoverBtn;
    public UILabel MoneyLabel;

    //购买按钮
    public DlgButton BuyBtn;

    //升级按钮
    public DlgButton UpgradeBtn;

    //属性
    public DlgGridView AttrView;

    //战力节点
    public GameObject PowerNode;

    //战力显示
    public UILabel PowerLabel;

    //描述
    public UILabel DescLabel;

    //属性Tab切换View集合
    public DlgTabView AttributeTabView;

    //突破属性View
    public DlgFitContentScrollView BreakAttributeView;

    //自动升级的时间间隔，单位为毫秒
    public int AutoUpgredateTime = 200;

    //自动备考存在的时间
    private float mBuyItemTimeOut = 3;

    //一键升级
    public DlgCheckBox AutoUpgradeCheck;

    //自动购买
    public DlgCheckBox AutoBuyCheckBox;

    //培养类
    private UECultivateInfo mCultivateInfo;

    //客户端包裹
    private UEHostPackSet mPackSet;

    //培养Id
    private uint mCultivateId;

    //配置中心Package
    private COMMON_CULTIVATE_PACKAGE_CONFIG mCultivatePackageConfig;

    //属性集合
    private List<UECultivateInfo.CultivateAttr> mAttrLst;

    //突破属性集合
    private List<BreakAttribute> mBreakAttributes;

    /// <summary>
    /// State cached by RefreshStageInfo; it picks whether the max-stage node or the upgrade node is
    /// visible.
    /// </summary>
    private UECultivateInfo.CultivateState mCurState;
    /// <summary>
    /// Gathers milliseconds from Tick; each time it reaches its period, one upgrade attempt is
    /// made.
    /// </summary>
    private UECounter mAutoUpgradeCounter;
    /// <summary>
    /// Set only by the auto-upgrade checkbox callback; cleared on hide, or in Tick when no
    /// cultivation info is bound.
    /// </summary>
    private bool mAutoUpgrade;

    //等待购买物品
    private bool mWaitForBuyItem;

    /// <summary>
    /// Scratch value holding elapsed seconds for both timeout checks in CultivateUpgrade.
    /// </summary>
    private float mWaitTime;

    //等待消耗不足
    private float mBuyItemTime;

    //等待升级
    private bool mWaitForUpgrade;

    /// <summary>
    /// Real time when the last upgrade request was sent; it is measured against mBuyItemTimeOut
    /// while mWaitForUpgrade is set.
    /// </summary>
    private float mUpgradeTime;

    /// <summary>
    /// Every wired control is null-checked, so the prefab may leave any of them unassigned.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        //设置当前属性包
        mPackSet = UEGlobal.GetHostPackSet();

        if (BuyBtn != null)
        {
            BuyBtn.SetOnClickCallback(BuyBtnOnClick);
        }

        if (UpgradeBtn != null)
        {
            UpgradeBtn.SetOnClickCallback(UpgradeBtnOnClick);
        }

        if (ItemHoverBtn != null)
        {
            ItemHoverBtn.SetOnClickCallback(ItemHoverOnClick);
        }

        if (AutoUpgradeCheck != null)
        {
            AutoUpgradeCheck.SetOnCheckCallback(AutoCheckOnClick);
            // Auto-upgrade always starts off, whatever the prefab's saved state.
            AutoUpgradeCheck.SetChecked(false);
        }

        //自动升级定时器
        mAutoUpgradeCounter = new UECounter();
        // Period is in milliseconds, matching the deltaTime * 1000 conversion in Tick.
        mAutoUpgradeCounter.period = 200; //200毫秒
    }

    public override void OnShow()
    {
        base.OnShow();
        //刷新升级资源等
        RefreshConsumes();
    }

    public void ResetCultivateInfo(UECultivateInfo info)
    {
        mCultivateInfo = info;
        // Clears pending waits first, so a request still open for the previously bound entry
        // cannot block the new one.
        ResetAutoSign();
        if (AutoUpgradeCheck != null)
        {
            AutoUpgradeCheck.SetChecked(false);
        }
        // With null info, only mCultivateInfo is replaced; the id, config and lists keep their old
        // values and the UI is not redrawn.
        if (info == null) return;
        mCultivateId = info.CultivateId;
        mCultivatePackageConfig = mCultivateInfo.GetPackageConfig();
        // Without the package config nothing below runs, because RefreshStageInfo reads max_stage
        // from it.
        if (mCultivateInfo == null || mCultivatePackageConfig == null) { return; }
        // Break attributes are loaded before RefreshFightPower, which iterates them.
        mBreakAttributes = mCultivateInfo.GetBreakAttributes();
        mAttrLst = mCultivateInfo.GetCultivateAttr();
        if (mAttrLst != null && AttrView != null)
        {
            // The grid gets one cell per attribute, and AttrCellCreate fills each cell by its
            // index.
            AttrView.Init(mAttrLst.Count, AttrCellCreate);
            AttrView.UpdateView();
        }
        COMMON_CULTIVATE_STAGE_CONFIG stageConfig = mCultivateInfo.GetStageConfig();
        if (stageConfig != null)
        {
            if (NeedItem != null)
            {
                NeedItem.SetItem(stageConfig.need_item_id);
            }

            if (MoneyLabel != null)
            {
                MoneyLabel.text = stageConfig.cultivate_need_money.ToString();
            }
        }
        RefreshStageInfo();
        RefreshConsumes();
        RefreshAttributeTabView();
        RefreshFightPower();
    }

    /// <summary>
    /// Cells of any other type are left as they are.
    /// </summary>
    private void AttrCellCreate(DlgGridCell cell, int index)
    {
        DlgCommonCultivateAttrCell attrCell = cell as DlgCommonCultivateAttrCell;
        if (attrCell != null)
        {
            attrCell.InitAttr(mAttrLst[index]);
        }
    }

    //刷新阶段数据
    void RefreshStageInfo()
    {
        // Example: with max_stage 10, stage 10 shows MaxStageTip and hides UnMaxStageTip, while
        // stage 9 does the reverse; both labels always show max_stage.
        if (mCultivateInfo != null)
        {
            mCurState = mCultivateInfo.StateType;
            if (MaxStageTip != null)
            {
                MaxStageTip.SetActive(mCultivateInfo.CultivateStage >= mCultivatePackageConfig.max_stage);
            }

            if (UnMaxStageTip != null)
            {
                UnMaxStageTip.SetActive(mCultivateInfo.CultivateStage < mCultivatePackageConfig.max_stage);
            }

            if (MaxStageLabel != null)
            {
                MaxStageLabel.text = mCultivatePackageConfig.max_stage.ToString();
            }

            if (UnMaxStageLabel != null)
            {
                UnMaxStageLabel.text = mCultivatePackageConfig.max_stage.ToString();
            }

            if (MaxStageNode != null)
            {
                // The nodes follow StateType, not the stage numbers, so any state other than Max
                // or Upgrade hides both nodes.
                MaxStageNode.SetActive(mCurState == UECultivateInfo.CultivateState.Max);
            }

            if (UpgradeNode != null)
            {
                UpgradeNode.SetActive(mCurState == UECultivateInfo.CultivateState.Upgrade);
            }
        }
    }

    private void RefreshConsumes()
    {
        // On a missing info, config or stage config, the count label keeps its previous text.
        if (mCultivateInfo == null || mCultivatePackageConfig == null) { return; }
        COMMON_CULTIVATE_STAGE_CONFIG stageConfig = mCultivateInfo.GetStageConfig();
        if (stageConfig == null) { return; }
        var stateType = mCultivateInfo.StateType;

        //依次刷
        int curNum = 0;
        if (mPackSet != null)
        {
            curNum = mPackSet.GetItemNum(stageConfig.need_item_id);
        }

        if (ItemNumLabel != null)
        { 
            ItemNumLabel.text = string.Format("{0}/{1}", curNum, stageConfig.need_item_num);
        }
        // Button visibility is recomputed from the same bag count.
        RefershBtnShowState();
    }

    private void RefreshAttributeTabView()
    {
        // The tab bar appears only when at least one break attribute exists; otherwise only the
        // plain attribute grid is shown.
        bool bShowTab = RefreshBreakAttributeCells();

        if (AttributeTabView != null)
        {
            if (bShowTab)
            {
                AttributeTabView.Show(true);

                string[] btnNames = new string[2];
                for (int i = 0; i < btnNames.Length; i++)
                {
                    // Builds two tab names from the localized keys with suffix 0 and 1; index 0 is
                    // the attribute grid and index 1 is the break view, as OnSelectAttributeCell
                    // maps them.
                    btnNames[i] = UEGlobal.GetString(string.Format("COMMON_CULTIVATE_ATTRIBUTE_TAB{0}", i));
                }

                AttributeTabView.Init(btnNames, OnSelectAttributeCell);
                // -1 means no tab was selected yet, so the first tab is used; otherwise the user's
                // previous tab survives a refresh.
                int index = AttributeTabView.CurSelectlIndex != -1 ? AttributeTabView.CurSelectlIndex : 0;
                AttributeTabView.UpdateView(index);
            }
            else
            {
                AttributeTabView.Show(false);
                AttrView.Show();
            }
        }
    }

    void RefreshAttr()
    {
        if (mCultivateInfo == null)
        {
            return;
        }

        if (AttrView != null)
        {
            int num = AttrView.GetCellCount();
            for (int i = 0; i < num; i++)
            {
                DlgCommonCultivateAttrCell cell = AttrView.GetCell(i) as DlgCommonCultivateAttrCell;
                if (cell != null)
                {
                    cell.RefreshStarView();
                }
            }

        }
        RefreshFightPower();
    }

    public void RefreshFightPower()
    {
        // Power is the sum of every attribute's GetPower plus every break attribute's
        // GetFightPower; for example, 120 + 30 shows "+150".
        if (mAttrLst != null && PowerLabel != null)
        {
            int power = 0;
            for (int i = 0; i < mAttrLst.Count; i++)
            {
                power += mAttrLst[i].GetPower();
            }

            for (int j = 0; j < mBreakAttributes.Count; j++)
            {
                power += mBreakAttributes[j].GetFightPower();
            }

            if (power > 0)
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(true);
                }

                PowerLabel.text = "+" + power.ToString();
            }
            else
            {
                if (PowerNode != null)
                {
                    PowerNode.SetActive(false);
                }
            }
        }
    }

    public bool RefreshBreakAttributeCells()
    {
        // Rebuilds the view from scratch; it returns false when the list or view is missing or the
        // list is empty, which hides the tab bar.
        if (mBreakAttributes != null && BreakAttributeView != null)
        {
            BreakAttributeView.Clear();
            BreakAttributeView.Init(mBreakAttributes.Count, OnCreateBreakAttributeCell);

            BreakAttributeView.UpdateView();
            return mBreakAttributes.Count != 0;
        }

        return false;
    }

    void OnSelectAttributeCell(DlgGridCell cell, int index)
    {
        // Only indexes 0 and 1 show something; any other index hides both views.
        if (AttrView != null)
        {
            AttrView.Show(index == 0);
        }

        if (BreakAttributeView != null)
        {
            BreakAttributeView.Show(index == 1);
        }
    }

    public void OnCreateBreakAttributeCell(DlgGridCell cell, int index)
    {
        DlgBreakAttributeCell attrCell = cell as DlgBreakAttributeCell;
        if (attrCell != null && mBreakAttributes != null)
        {
            attrCell.Init(mBreakAttributes[index]);
        }
    }

    //根据当前升级资源数量刷新按钮状态
    private void RefershBtnShowState()
    {
        // Example: holding 3 of 5 needed items shows the buy button, but only if the entry allows
        // buying upgrade items; the two checkboxes appear only when the entry enables those
        // features.
        if (mCultivateInfo == null) { return; }
        if (mCultivatePackageConfig == null) { return; }
        COMMON_CULTIVATE_STAGE_CONFIG stageConfig = mCultivateInfo.GetStageConfig();
        if (stageConfig == null) { return; }
        int curNum = 0;
        if (mPackSet != null)
        {
            curNum = mPackSet.GetItemNum(stageConfig.need_item_id);
        }

        if (BuyBtn != null)
        {
            if (curNum < stageConfig.need_item_num && mCultivateInfo.IsOpenUpgradeItemBuy())
            {
                BuyBtn.Show(true);
            }
            else
            {
                BuyBtn.Show(false);
            }
        }

        //一键升级
        if (AutoUpgradeCheck != null)
        {
            AutoUpgradeCheck.Show(mCultivateInfo.IsOpenAutoUpgrade());
        }

        //自动购买
        if (AutoBuyCheckBox != null)
        {
            AutoBuyCheckBox.Show(mCultivateInfo.IsOpenAutoUpgradeItemBuy());
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // Converts the frame time from seconds to milliseconds, so 0.016 s adds 16 to the counter.
        uint milliseconds = (uint)(Time.deltaTime * 1000);
        // The timer also runs while a purchase is pending, so a manual click that started an
        // auto-buy keeps polling until the items arrive and the upgrade is sent.
        if (mAutoUpgrade || mWaitForBuyItem)
        {
            if (mAutoUpgradeCounter != null && mAutoUpgradeCounter.IncCounter(milliseconds))
            {
                mAutoUpgradeCounter.Reset(false);
                if (mCultivateInfo == null)
                {
                    mAutoUpgrade = false;
                    if (AutoUpgradeCheck != null)
                    {
                        AutoUpgradeCheck.SetChecked(false, false);
                    }

                    return;
                }

                CultivateUpgrade();
            }
        }
    }

    //当View隐藏时，清除自动升级的标志  
    public override void OnHide()
    {
        // Wait flags are not cleared here; only ResetAutoSign and the timeouts in CultivateUpgrade
        // clear them.
        base.OnHide();
        mAutoUpgrade = false;
        if (AutoUpgradeCheck != null)
        {
            AutoUpgradeCheck.SetChecked(false, false);
        }
    }

    /*
     *  按钮点击事件
     */

    //购买物品
    void BuyBtnOnClick()
    {
        // The purchase dialog opens even when no info is bound; it is only initialized with an
        // item when a stage config exists.
        DlgGeneralItemBuy gi = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>();
        if (gi != null && mCultivateInfo != null)
        {
            COMMON_CULTIVATE_STAGE_CONFIG stageConfig = mCultivateInfo.GetStageConfig();
            if (stageConfig != null)
            {
                gi.InitData(stageConfig.need_item_id);
            }

        }
    }

    //点击升级
    void UpgradeBtnOnClick()
    {
        // Manual clicks share the auto path, so a pending upgrade or purchase makes the click
        // return without effect.
        CultivateUpgrade();
    }

    void ItemHoverOnClick()
    {
        // mCultivateInfo is checked for null here, like the other handlers.
        if (mCultivateInfo == null) { return; }
        COMMON_CULTIVATE_STAGE_CONFIG stageConfig = mCultivateInfo.GetStageConfig();
        if (stageConfig != null)
        {
            UIUtility.ShowIvtrItemHover(stageConfig.need_item_id, DlgEquipHover.From.Other);
        }
    }

    /*
     * 一键事件
     */
    void AutoCheckOnClick(bool check)
    {
        // Only sets the flag; Tick performs the repeated attempts.
        mAutoUpgrade = check;
    }

    //点击事件
    void CultivateUpgrade()
    {
        //如果当前是一键升级状态，是否可以升级
        //升级前检查是否满足升级条件
        if (mCultivateInfo != null)
        {
            // While a response is pending, every call returns. Once mBuyItemTimeOut seconds pass,
            // all waits are cleared and auto-upgrade is unchecked; for example, a request sent at
            // 100.0 and checked at 103.2 gives 3.2, which is at least 3, so it resets.
            if (mWaitForUpgrade)
            {
                mWaitTime = Time.realtimeSinceStartup - mUpgradeTime;
                if (mWaitTime >= mBuyItemTimeOut)
                {
                    ResetAutoSign();
                    if (AutoUpgradeCheck != null)
                    {
                        AutoUpgradeCheck.SetChecked(false);
                    }
                }

                return;
            }

            UEHostPackSet pkgSet = UEGlobal.GetHostPackSet();
            if (pkgSet == null)
            {
                return;
            }

            uint itemId = mCultivateInfo.GetUpgradeNeedItemId();
            int hasNum = pkgSet.GetItemNum(itemId);
            int needNum = mCultivateInfo.GetUpgradeNeedItemNum();
            // While a purchase is pending and items are still short, it waits up to the timeout
            // and then gives up and unchecks. Once the count reaches the need, it clears the wait
            // and continues to the upgrade in this same call.
            if (mWaitForBuyItem)
            {
                if (hasNum < needNum)
                {
                    mWaitTime = Time.realtimeSinceStartup - mBuyItemTime;
                    if (mWaitTime >= mBuyItemTimeOut)
                    {
                        mBuyItemTime = 0;
                        mWaitForBuyItem = false;
                        if (AutoUpgradeCheck != null)
                        {
                            AutoUpgradeCheck.SetChecked(false);
                        }
                    }

                    return;
                }

                mBuyItemTime = 0;
                mWaitForBuyItem = false;
            }

            UEHostTreasure ht = UEGlobal.GetHostTreasure();
            // Money is checked before items; a shortfall shows an error and stops auto-upgrade.
            if (!ht.CheckMoney(mCultivateInfo.GetUpgradeNeedMoney(), false))
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_UPGRADE_MONEY_LESS"), DlgTipMan.MessageType.ERROR);
                if (AutoUpgradeCheck != null)
                {
                    AutoUpgradeCheck.SetChecked(false);
                }
                return;
            }

            if (UEGlobal.GetHostPackSet() != null && hasNum < needNum)
            {
                // Example: need 5 and have 2 gives buyCount 3; at price 10 that needs 30 cash,
                // paid from bound cash when the item's cost type is BIND_CASH.
                int buyCount = needNum - hasNum;
                int price = UEGlobal.GetItemPrice((int)(mCultivateInfo.GetUpgradeNeedItemId()));
                UEItemPriceConf.CostType costType = UEGlobal.GetItemCostType((int)(mCultivateInfo.GetUpgradeNeedItemId()));
                if (price > 0 && AutoBuyCheckBox != null && AutoBuyCheckBox.IsChecked())
                {


                    long hasCash = 0;
                    int needCash = buyCount * price;
                    // Buys only if cash suffices and the bag has room for one more item; the
                    // purchase wait then starts from the current real time.
                    if (price > 0 && ht.CheckCash(needCash, ref hasCash, (costType == UEItemPriceConf.CostType.BIND_CASH), true) && UEGlobal.GetHostPackSet().CheckPackRoom(1, 0, 0, true))
                    {
                        UEC2SCmd.CmdFastShopping(mCultivateInfo.GetUpgradeNeedItemId(), buyCount);
                        mWaitForBuyItem = true;
                        mBuyItemTime = Time.realtimeSinceStartup;
                    }
                    else if (AutoUpgradeCheck != null)
                    {
                        AutoUpgradeCheck.SetChecked(false);
                    }
                }
                else
                {
                    // Reached when auto-buy is off, the checkbox is missing, or the item has no
                    // positive price.
                    UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_UPGRADE_ERR_ITEM"), DlgTipMan.MessageType.ERROR);
                    if (AutoUpgradeCheck != null)
                    {
                        AutoUpgradeCheck.SetChecked(false);
                    }
                }
            }
            else
            {
                // If CheckUpgrade refuses, nothing is sent and auto-upgrade stays on, so the
                // attempt repeats every period.
                if (mCultivateInfo.CheckUpgrade())
                {
                    // The storage value sent is mapped through the cultivate manager, not taken
                    // raw from the info.
                    uint storage = UEGlobal.GetCommonCultivateMan().GetCommonCultivateStorageId(mCultivateInfo.Storage);
                    UEC2SCmd.GeneralGrowthOp(UECommonCultivateDef.OpType.UPGRADE,
                        (int)storage, (int)mCultivateInfo.CultivateId);
                    //等待协议
                    mWaitForUpgrade = true;
                    // Blocks further attempts until CultivateUpgradeRe clears the flag or the
                    // timeout in CultivateUpgrade triggers.
                    mUpgradeTime = Time.realtimeSinceStartup;
                }
            }
        }
    }

    /// <summary>
    /// 重置自动信号(升级、购买物品)
    /// </summary>
    void ResetAutoSign()
    {
        //重置一键升级
        mWaitForUpgrade = false;
        // A zero timestamp marks that no wait is in progress.
        mUpgradeTime = 0;
        //重置等待购买的信号
        mWaitForBuyItem = false;
        mBuyItemTime = 0;
    }

    //培养升级
    public void CultivateUpgradeRe(uint stroage, uint cultivateId, int attrIndex)
    {
        // Cleared for any response, even one for another cultivate id or when no info is bound, so
        // the next auto tick can send again.
        mWaitForUpgrade = false;
        if (mCultivateInfo == null)
        {
            return;
        }

        if (cultivateId == mCultivateId)
        {
            // Stage tips and nodes are redrawn only when this upgrade reached the Max state.
            if (mCultivateInfo.StateType == UECultivateInfo.CultivateState.Max)
            {
                RefreshStageInfo();
            }

            COMMON_CULTIVATE_STAGE_CONFIG stageConfig = mCultivateInfo.GetStageConfig();
            if (stageConfig != null)
            {
                if (NeedItem != null)
                {
                    NeedItem.SetItem(stageConfig.need_item_id);
                }

                if (MoneyLabel != null)
                {
                    MoneyLabel.text = stageConfig.cultivate_need_money.ToString();
                }
            }
        
            // The attribute list is fetched again and the grid rebuilt, then RefreshAttr redraws
            // stars and fight power.
            mAttrLst = mCultivateInfo.GetCultivateAttr();
            if (mAttrLst != null && AttrView != null)
            {
                AttrView.Init(mAttrLst.Count, AttrCellCreate);
                AttrView.UpdateView();
            }

            RefreshAttr();
            if (AttrView != null)
            {
                int num = AttrView.GetCellCount();
                for (int i = 0; i < num; i++)
                {
                    DlgCommonCultivateAttrCell cell = AttrView.GetCell(i) as DlgCommonCultivateAttrCell;
                    // Only the cell at attrIndex plays the effect, and only if it is open; an
                    // out-of-range index plays nothing.
                    if (cell != null && cell.IsOpen && i == attrIndex)
                    {
                        cell.PlayEffect();
                    }
                }
            }
        }

        // Runs for every response, matching or not, since bag counts may have changed.
        RefreshConsumes();
    }
}
