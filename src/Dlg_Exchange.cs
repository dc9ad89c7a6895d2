/*
 * Two dialog classes drive an NPC exchange screen. DlgExchangeItem shows one exchange entry.
 * SetData flattens the config's prices into CostList, which backs a cost grid, and then RefreshBtn
 * picks which buttons and background to show from two silent checks, CheckCondition and CheckTask.
 * A click on the Exchange or UnExchange button reruns the same checks with error tips on. It then
 * sends the exchange command, either directly or through a confirmation box. DlgExchangeMain is a
 * two-tab container that opens one child dialog for the selected tab and closes the other.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

// NPC兑换界面
public class DlgExchangeItem : DlgChild
{
	// UI控件对象
    public DlgButton InventoryBtn;            // 物品框
    public DlgInventoryItem InventoryItem;    // 物品
    public UILabel ExChangeNumLabel;          // 可兑换次数
    public DlgGridView CostView;              // 消耗值
    public GameObject SatisfyBg;              // 能够兑换的背景图
    public GameObject NoSatisfyBg;            // 不能兑换的背景图
    public GameObject SelectIco;              // 选中时的图标
	public DlgButton UnExchangeBtn;           // 不可兑换按钮
    public DlgButton ExchangeBtn;             // 兑换按钮
    public DlgButton GoBtn;                   // 前往按钮
	
    /// <summary>
    /// Assigned only in SetData. Every check, label and click handler reads limits, prices and
    /// reward data from it, so SetData must run before Refresh or any click.
    /// </summary>
    ITEM_EXCHANGE_CONFIG mConfig;             // 兑换配置结构
    /// <summary>
    /// Provides the store id sent with each exchange and the optional task gate. CheckTask treats a
    /// null value as having no gate.
    /// </summary>
    UIDataExchange mShopData;                 // 商店数据

    /// <summary>
    /// The declared order has no effect on display. Cost cells follow the order in which SetData
    /// appends entries to CostList.
    /// </summary>
    private enum COST_TYPE                    // 消费类型枚举
    {
        MONEY = 0,
        BINDCASH,
        CASH,
        ITEM,
        REPU,
        EXP,
    }

    /// <summary>
    /// One price line. itemId is read only for ITEM entries; for the other types count is the
    /// amount of that resource.
    /// </summary>
    private struct CostData                   // 消费数据
    {
        public COST_TYPE type;
        public uint itemId;
        public int count;
    }
    /// <summary>
    /// Grid cell index i maps to CostList[i]. The list is rebuilt on every SetData, and the grid is
    /// re-initialised with its new count at the same time.
    /// </summary>
    private List<CostData> CostList = new List<CostData>();   // 消费数据的列表

    /// <summary>
    /// Binds the click handlers, stores the config, rebuilds the cost list and reward preview, and
    /// finally computes the button state. The Exchange and UnExchange buttons share
    /// ExchangeClickHandler, so a click on the disabled-looking button still runs the checks and
    /// shows why the exchange fails.
    /// </summary>
    public void SetData(UIDataExchange shopData, ITEM_EXCHANGE_CONFIG config)
    {
        // 按钮响应函数绑定
        if (ExchangeBtn != null)
        {
            ExchangeBtn.SetOnClickCallback(ExchangeClickHandler);
        }

        if (UnExchangeBtn != null)
        {
            UnExchangeBtn.SetOnClickCallback(ExchangeClickHandler);
        }

        if (InventoryBtn != null)
        {
            InventoryBtn.SetOnClickCallback(InventoryClickHandler);
        }

        if (GoBtn != null)
        {
            GoBtn.SetOnClickCallback(GoBtnClickHandler);
        }
		
        mShopData = shopData;
        mConfig = config;

        // The list is cleared because the same cell may be filled again with another config;
        // otherwise the old prices would remain in front of the new ones.
        CostList.Clear();

        // Entries are appended in a fixed order: money, bind cash, cash, reputation, store exp,
        // then items in config order. Amounts of zero or less are skipped. For example, cost_money
        // 500, cost_cash 0 and one item {id 7, count 3} give MONEY 500 at index 0 and ITEM 3 at
        // index 1.
        if (config.cost_money > 0)
        {
			// 金币
			CostData data = new CostData();
			data.type = COST_TYPE.MONEY;
			data.count = config.cost_money;
			CostList.Add(data);
        }

        if (config.cost_bindcash > 0)
        {
			// 绑定钻石
			CostData data = new CostData();
			data.type = COST_TYPE.BINDCASH;
			data.count = config.cost_bindcash;
			CostList.Add(data);
        }

        if (config.cost_cash > 0)
        {
			// 钻石
			CostData data = new CostData();
			data.type = COST_TYPE.CASH;
			data.count = config.cost_cash;
			CostList.Add(data);
        }

        if (config.cost_repu_value > 0)
        {
			// 声望
			CostData data = new CostData();
            data.type = COST_TYPE.REPU;
            data.count = config.cost_repu_value;
            CostList.Add(data);
        }

        if (config.cost_store_exp > 0)
        {
            // 历练
            CostData data = new CostData();
            data.type = COST_TYPE.EXP;
            data.count = config.cost_store_exp;
            CostList.Add(data);
        }

        // An item slot needs both a positive id and a positive count. Slots with id 0 or count 0
        // add no cell.
        for (int i = 0; i < config.cost_items.Length; i++)
        {
            if (config.cost_items[i].id > 0 && config.cost_items[i].count > 0)
            {
				// 物品
				CostData data = new CostData();
				data.type = COST_TYPE.ITEM;
				data.itemId = config.cost_items[i].id;
				data.count = config.cost_items[i].count;
				CostList.Add(data);
            }
        }

        if (SelectIco != null)
        {
            // The selection mark is reset on each fill. SelectCell is the only code here that
            // turns it back on.
            SelectIco.SetActive(false);
        }
		
		// 创建物品框中的物品
        UEIvtrItem ivtrItem = UEIvtrItem.CreateItem(config.item_id, 0, config.item_count);
        if (ivtrItem != null)
        {
            ivtrItem.SetBind(config.is_bind == 1);

            if (InventoryItem != null)
            {
                InventoryItem.SetItem(ivtrItem, -1);
            }
        }

        if (CostView != null)
        {
            // Sizes the grid to CostList.Count. CostViewCreate fills each cell and CostViewSelect
            // handles taps on it.
            CostView.Init(CostList.Count, CostViewCreate, CostViewSelect);
            CostView.UpdateView(-1);
        }

        // Runs last so that the button state reflects the config stored above.
        RefreshBtn();
    }

    // 刷新界面(UI和按钮)
    public void Refresh()
    {
        // Recomputes the buttons and recolours the cost labels in place. Icons set by
        // CostViewCreate are not rebuilt, so this only suits changes in what the player owns, not
        // a change of config.
        RefreshBtn();

        if (CostView != null)
        {
            for (int i = 0; i < CostView.GetCellCount(); i++)
            {
                RefreshCostLabel(CostView.GetCell(i), i);
            }
        }
    }

	// 刷新按钮
    private void RefreshBtn()
    {
        if (ExChangeNumLabel != null)
        {
			// 剩余兑换次数
            uint leftCount = mConfig.is_limited;
            // leftCount starts at the full limit. When the cooldown map has an entry for this
            // exchange id, the used count is subtracted, clamped at 0. For example, limit 5 with 2
            // used shows 3, and limit 5 with 7 used shows 0. With no entry, the full limit is
            // shown.
            if (mConfig != null && UEGlobal.GetCoolTimeMan() != null
                && UEGlobal.GetCoolTimeMan().LongCoolDownMap != null
                && UEGlobal.GetCoolTimeMan().LongCoolDownMap.ContainsKey((int)mConfig.id))
            {
                if (mConfig.is_limited >= UEGlobal.GetCoolTimeMan().LongCoolDownMap[(int)mConfig.id].Exchange_Count)
                {
				// 可以兑换的次数
                    leftCount = mConfig.is_limited - UEGlobal.GetCoolTimeMan().LongCoolDownMap[(int)mConfig.id].Exchange_Count;
                }
                else
                {
                    leftCount = 0;
                }
            }

            if (mConfig != null)
            {
                // reset_type values 0 to 3 choose the label format (never, daily, weekly, monthly
                // reset). Any other value leaves the label text unchanged.
                if (mConfig.reset_type == 0)
                {
					// 永不重置
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM_FORVER"), leftCount);
                }
                else if (mConfig.reset_type == 1)
                {
					// 每日重置
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM"), leftCount);
                }
                else if (mConfig.reset_type == 2)
                {
					// 每周重置
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM_WEEK"), leftCount);
                }
                else if (mConfig.reset_type == 3)
                {
					// 每月重置
                    ExChangeNumLabel.text = string.Format(UEGlobal.GetString("EXCHANGE_NUM_MONTH"), leftCount);
                }
            }
        }

		// 是否满足条件兑换
        bool allCondition = CheckCondition(false);
        // Both checks run with showNotify false, so refreshing never pops error tips. Tips appear
        // only on the click path through CheckExchange.
        bool taskCondition = CheckTask(false);
        // There are three outcomes. If both checks pass, the Exchange button shows. If the
        // conditions pass but the task is missing, the Go button shows and leads toward the task.
        // If the conditions fail, the UnExchange button shows. The two backgrounds follow only the
        // combined result.
        if (allCondition && taskCondition)
        {
			// 可以兑换
            if (ExchangeBtn != null)
            {
                ExchangeBtn.Show(true);
            }

            if (UnExchangeBtn != null)
            {
                UnExchangeBtn.Show(false);
            }

            if (SatisfyBg != null)
            {
                SatisfyBg.SetActive(true);
            }

            if (NoSatisfyBg != null)
            {
                NoSatisfyBg.SetActive(false);
            }

            if (GoBtn != null)
            {
                GoBtn.Show(false);
            }
        }
        else
        {
			// 不可兑换
            if (ExchangeBtn != null)
            {
                ExchangeBtn.Show(false);
            }

            if (SatisfyBg != null)
            {
                SatisfyBg.SetActive(false);
            }

            if (NoSatisfyBg != null)
            {
                NoSatisfyBg.SetActive(true);
            }

            if (allCondition)
            {
				// 满足兑换条件, 任务不满足
                if (UnExchangeBtn != null)
                {
                    UnExchangeBtn.Show(false);
                }

                if (GoBtn != null)
                {
                    GoBtn.Show(true);
                }
            }
            else
            {
				// 不满足兑换条件
                if (UnExchangeBtn != null)
                {
                    UnExchangeBtn.Show(true);
                }

                if (GoBtn != null)
                {
                    GoBtn.Show(false);
                }
            }
        }
    }
    // 消耗值创建
    private void CostViewCreate(DlgGridCell cell, int index)
    {
        // Cell children are looked up by the names "MonetIco", "MonetColorIco" and "Label". Any
        // child that is not found is simply skipped.
        UISprite moneyIcon = cell.GetCellComponent<UISprite>("MonetIco");
        UISprite moneyColorIcon = cell.GetCellComponent<UISprite>("MonetColorIco");
        UILabel costLabel = cell.GetCellComponent<UILabel>("Label");

        CostData data = CostList[index];

        if (costLabel != null)
        {
            // Sets the bare price as the initial text. RefreshCostLabel replaces it with
            // owned/needed text for exp and item entries and only recolours it for currency
            // entries.
            costLabel.text = data.count.ToString();
        }

        // Each cost type picks a fixed sprite and tint. ITEM entries instead use that item's own
        // icon and its quality colour. REPU keeps the plain count text, because RefreshCostLabel
        // has no branch for it.
        switch (data.type)
        {
            case COST_TYPE.CASH:
                // 钻石
                if (moneyIcon != null)
                {
                    UEUITools.SetSpriteName(moneyIcon, UIShareRes.Item_Diamond_Gold);
                }

                if (moneyColorIcon != null)
                {
                    moneyColorIcon.color = new Color32(234, 138, 9, 255);
                }
                break;

            case COST_TYPE.BINDCASH:
				// 绑定钻石
                if (moneyIcon != null)
                {
                    UEUITools.SetSpriteName(moneyIcon, UIShareRes.Item_Diamond_Blue);
                }

                if (moneyColorIcon != null)
                {
                    moneyColorIcon.color = new Color32(170, 85, 255, 255);
                }
                break;

            case COST_TYPE.MONEY:
				// 金币
                if (moneyIcon != null)
                {
                    UEUITools.SetSpriteName(moneyIcon, UIShareRes.Gold);
                }
                if (moneyColorIcon != null)
                {
                    moneyColorIcon.color = new Color32(54, 140, 253, 255);
                }
                break;

            case COST_TYPE.ITEM:
				// 物品
                UEIvtrItem ivtri = UEIvtrItem.CreateItem(data.itemId, 0, data.count);
                if (ivtri != null && moneyIcon != null)
                {
                    UEUITools.SetSpriteName(moneyIcon, ivtri.GetIconName());
                }

                if (ivtri != null && moneyColorIcon != null)
                {
                    moneyColorIcon.color = UEUtility.GetQualityColor32(ivtri.Quality);
                }
                break;
            case COST_TYPE.REPU:
				// 声望
                if (moneyIcon != null)
                {
                    UEUITools.SetSpriteName(moneyIcon, UIShareRes.icon_league_contri);
                }

                if (moneyColorIcon != null)
                {
                    moneyColorIcon.color = new Color32(54, 140, 253, 255);
                }
                break;

            case COST_TYPE.EXP:
                // 历练
                if (moneyIcon != null)
                {
                    UEUITools.SetSpriteName(moneyIcon, UIShareRes.Item_Full_Exp);
                }

                if (moneyColorIcon != null)
                {
                    moneyColorIcon.color = new Color32(54, 140, 253, 255);
                }
                break;

            default:
                break;
        }

        // Colours the label by affordability once the icon is in place, so a new cell already
        // shows green or red.
        RefreshCostLabel(cell, index);
    }

    /// <summary>
    /// Only ITEM entries react to a tap, by showing an item hover. Taps on currency, reputation and
    /// exp cells do nothing.
    /// </summary>
    private void CostViewSelect(DlgGridCell cell, int index)
    {
        CostData data = CostList[index];
        if (data.type == COST_TYPE.ITEM)
        {
            UEIvtrItem ivtri = UEIvtrItem.CreateItem(data.itemId, 0, data.count);
            if (ivtri != null)
            {
                UIUtility.ShowIvtrItemHover(ivtri, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID);
            }
        }
    }

    // 刷新消耗
    private void RefreshCostLabel(DlgGridCell cell, int index)
    {
        // An index beyond CostList, or a cell with no "Label" child, leaves the cell untouched.
        UILabel costLabel = cell.GetCellComponent<UILabel>("Label");
        if (costLabel != null && index < CostList.Count)
        {
            CostData data = CostList[index];
            // Currency labels show only the price, green when affordable and red when not. Bind
            // cash and cash differ only in the third CheckCash argument (true for bind cash). Tips
            // are off because this is display only. If the treasure manager is missing, the text
            // is set but the colour is left unchanged.
            if (data.type == COST_TYPE.BINDCASH || data.type == COST_TYPE.MONEY || data.type == COST_TYPE.CASH)
            {
                costLabel.text = CostList[index].count.ToString();

                UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                if (treasure != null)
                {
                    if (CostList[index].type == COST_TYPE.BINDCASH)
                    {
                        // CheckCash fills useCount by reference, but this method does not read it.
                        long useCount = 0;
                        if (treasure.CheckCash(CostList[index].count, ref useCount, true, false))
                        {
                            costLabel.color = Color.green;
                        }
                        else
                        {
                            costLabel.color = Color.red;
                        }
                    }
                    if (CostList[index].type == COST_TYPE.CASH)
                    {
                        long useCount = 0;
                        if (treasure.CheckCash(CostList[index].count, ref useCount, false, false))
                        {
                            costLabel.color = Color.green;
                        }
                        else
                        {
                            costLabel.color = Color.red;
                        }
                    }
                    if (CostList[index].type == COST_TYPE.MONEY)
                    {
                        if (treasure.CheckMoney(CostList[index].count, false))
                        {
                            costLabel.color = Color.green;
                        }
                        else
                        {
                            costLabel.color = Color.red;
                        }
                    }
                }
            }
            else if (data.type == COST_TYPE.EXP)
            {
                UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                if (hostPlayer != null)
                {
                    // Exp is shown as owned/needed. For example, StoreExp 120 against a cost of
                    // 200 gives "120/200" in red; the text only changes when the host player
                    // exists.
                    if (hostPlayer.StoreExp < CostList[index].count)
                    {
                        costLabel.color = Color.red;
                    }
                    else
                    {
                        costLabel.color = Color.green;
                    }
                    costLabel.text = hostPlayer.StoreExp + "/" + CostList[index].count.ToString();
                }
            }
            else if (data.type == COST_TYPE.ITEM)
            {
                int count = 0;

                // The owned count is summed over the normal, equip and minion packs. For example,
                // 2 + 1 + 0 against a cost of 3 gives "3/3" in green.
                count = GetItemCountInPack(CostList[index].itemId);

                if (count < CostList[index].count)
                {
                    costLabel.color = Color.red;
                }
                else
                {
                    costLabel.color = Color.green;
                }

                costLabel.text = count + "/" + CostList[index].count;
            }
        }
    }

	// 兑换按钮响应函数
    private void ExchangeClickHandler()
    {
        // Reruns every check with tips on. The first failing check shows its reason, and nothing
        // is sent.
        if (CheckExchange(true))
        {
            if (mConfig != null)
            {
                // The item info is needed for the coloured name in the confirmation text. If it
                // cannot be found, nothing is sent, even when confirm_again is off.
                UEIvtrItem ivtrItem = UEDataUtil.GetIvrtInfo(mConfig.item_id);
                if (ivtrItem != null)
                {
					// 兑换确认框
                    if (mConfig.confirm_again)
                    {
                        string mbString = string.Format(UEGlobal.GetString("EXCHANGE_CONFIRM_AGAIN"), ivtrItem.GetNameWithColor(), mConfig.item_count);
                        // The store id and exchange id travel through the message box as its extra
                        // arguments. They come back to ExchangeConfirm as info1 and info2.
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, mbString, string.Empty, ExchangeConfirm, GetStoreID(), (int)mConfig.id, null, false, false, false);
                    }
                    else
                    {
                        UEC2SCmd.Exchange(GetStoreID(), (int)mConfig.id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The casts rely on info1 and info2 being the boxed ints passed at the popup. Only the OK
    /// button sends the exchange; any other button drops it.
    /// </summary>
    private void ExchangeConfirm(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            int storeId = (int)info1;
            int exchangeId = (int)info2;
            UEC2SCmd.Exchange(storeId, exchangeId);
        }
    }

    /// <summary>
    /// Virtual so that a subclass can supply its own store id. It returns 0 when no shop data is
    /// set.
    /// </summary>
    protected virtual int GetStoreID()
    {
        if (mShopData != null)
        {
            return mShopData.shop_tid;
        }

        return 0;
    }
	// 物品框响应函数
    private void InventoryClickHandler()
    {
        // Shows a hover for the reward built exactly like the slot preview, including the bind
        // flag. Nothing is shown when there is no config or the item cannot be created.
        if (mConfig != null)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem(mConfig.item_id, 0, mConfig.item_count);
            if (item != null)
            {
                item.SetBind(mConfig.is_bind == 1);

                UIUtility.ShowIvtrItemHover(item, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID);
            }
        }
    }

    private void GoBtnClickHandler()
    {
        // Runs only when a task gate exists. An empty taskPos returns before anything happens.
        // taskPos must be "map|x|y|z" with exactly four fields; any other count skips navigation
        // but still closes the dialogs below. Numbers that fail to parse become 0. The floats use
        // the invariant culture, so "3|10.5|0|-4" gives map 3 and position (10.5, 0, -4) on any
        // locale.
        if (mShopData != null && mShopData.limitTaskId != 0)
        {
            if (string.IsNullOrEmpty(mShopData.taskPos))
            {
                return;
            }

            string[] taskPos = mShopData.taskPos.Split('|');

            if (taskPos.Length == 4)
            {
                int map_id = 0;
                int.TryParse(taskPos[0], out map_id);
                float x = 0;
                float.TryParse(taskPos[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x);
                float y = 0;
                float.TryParse(taskPos[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y);
                float z = 0;
                float.TryParse(taskPos[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z);
                Vector3 position = new Vector3(x, y, z);

                UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
                if (hostPlayer != null)
                {
                    hostPlayer.NavToPos(position, map_id, null, false, true, false);
                }
            }

            // 关闭所有窗口除了主界面窗口
            UEGlobal.GetUIMan().CloseAllDialogBut(UIDataUtil.GetDlgsSavedOnBtnClose());
        }
    }

    // 检查是否满足兑换条件
    private bool CheckExchange(bool showNotify)
    {
        // Conditions are checked before the task, and the first failure returns at once, so at
        // most one group of tips is shown per click.
        if (!CheckCondition(showNotify))
        {
            return false;
        }

        return CheckTask(showNotify);
    }

    /// <summary>
    /// The checks run in a fixed order, and the first failure decides which tip appears. A missing
    /// host player, cooldown manager or config fails silently. The checks cover the use limit,
    /// level range, fight power, money, bind cash, cash, items, cost reputation, league level,
    /// store exp, tower layer, required reputation and the daily limit.
    /// </summary>
    private bool CheckCondition(bool showNotify)
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        UEHostCoolTime cool		= UEGlobal.GetCoolTimeMan();
        if (hostPlayer == null
            || cool == null
            || mConfig == null)
        {
            return false;
        }

		// 检查兑换次数
        UEHostCoolTime.LongCoolDown longCoolTime;
        // No map entry means no exchanges have been recorded for this id, so the limit check
        // passes.
        if(cool.LongCoolDownMap != null && cool.LongCoolDownMap.ContainsKey((int)mConfig.id))
        {
            longCoolTime = cool.LongCoolDownMap[(int)mConfig.id];

            // 兑换次数达上限
            if(mConfig.item_count > 0 && longCoolTime.Exchange_Count >= mConfig.is_limited)
            {
                if (showNotify && mConfig != null)
                {
                    if (mConfig.reset_type == 0)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_FORVER"), DlgTipMan.MessageType.ERROR);
                    }
                    else if (mConfig.reset_type == 1)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_TODAY"), DlgTipMan.MessageType.ERROR);
                    }
                    else if (mConfig.reset_type == 2)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_WEEK"), DlgTipMan.MessageType.ERROR);
                    }
                    else if (mConfig.reset_type == 3)
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_MONTH"), DlgTipMan.MessageType.ERROR);
                    }
                }

                return false;
            }
            
        }
        
		// 玩家等级限制
        if (mConfig.require_player_level_min > hostPlayer.Level)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_LEVEL"), mConfig.require_player_level_min), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }

        if (mConfig.require_player_level_max < hostPlayer.Level)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_LEVEL_HIGH"), mConfig.require_player_level_max), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }

		// 玩家战力限制
        if (mConfig.require_fight_power > hostPlayer.FightPower)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_POWER"), mConfig.require_fight_power), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }
		// 检查金钱
        if (UEGlobal.GetHostTreasure() != null
            && !UEGlobal.GetHostTreasure().CheckMoney(mConfig.cost_money, showNotify))
        {
            return false;
        }

		// 检查绑定钻石
        long useCount = 0;
        if (UEGlobal.GetHostTreasure() != null
            && !UEGlobal.GetHostTreasure().CheckCash(mConfig.cost_bindcash, ref useCount, true, showNotify))
        {
            return false;
        }

		// 检查钻石
        if (UEGlobal.GetHostTreasure() != null
            && !UEGlobal.GetHostTreasure().CheckCash(mConfig.cost_cash, ref useCount, false, showNotify))
        {
            return false;
        }

		// 检查物品
        for (int i = 0; i < mConfig.cost_items.Length; i++)
        {
            // Slots with id 0 are ignored. A slot fails when its count exceeds the total held
            // across the normal, equip and minion packs.
            if (mConfig.cost_items[i].id > 0
                && mConfig.cost_items[i].count > GetItemCountInPack(mConfig.cost_items[i].id))
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_ITEM"), DlgTipMan.MessageType.ERROR);
                }

                return false;
            }
        }
		
		// 声望检查
        if (mConfig != null
            && UEGlobal.GetHostPlayer() != null
            && UEGlobal.GetHostPlayer().GetReputaionByIndex((UEHostDef.ReputationIndex)mConfig.cost_repu) < mConfig.cost_repu_value)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_REPU"), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }

		// 工会等级检查
        if (mConfig.unlock_need_league_lvl > 0)
        {
            if (hostPlayer.GetLeague() == null || mConfig.unlock_need_league_lvl > hostPlayer.GetLeague().GetLevel())
            {
                if (showNotify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_ERRO_LEAGUE"), DlgTipMan.MessageType.ERROR);
                }

                return false;
            }
        }

        // 历练检查
        if (hostPlayer.StoreExp < mConfig.cost_store_exp)
        { 
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("EXCHANGE_STORE_EXP"), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }

		// 爬塔层数检查
        if (mConfig.tower_layer > 0
            && !(UEGlobal.GetDungeon().CheckPassTowerLayer(mConfig.tower_layer - 1, UEDungeon.DUNGEON_TOWER_MODE.Challenge)))
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_NOT_PASS_TOWER_LAYER"), mConfig.tower_layer), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }
		
		// 声望检查
        if (mConfig.require_repu > 0 && mConfig.require_repu_value > 0)
        {
            REPUTATION_CONFIG repuConfig = UEDataUtil.GetReputationConfig();
            if (repuConfig == null)
            {
                BelraVex.UELogMan.LogError("CanNot Get RepuTation_Config when Exchange Item Check!!!!", BelraVex.LoggerFile.LF_DEFAULT);
                return false;
            }
            uint repu_index = mConfig.require_repu;
            int repu_value = mConfig.require_repu_value;

            if (hostPlayer.Reputation != null
                && hostPlayer.Reputation.Length > repu_index
                && repuConfig.reputation_data != null
                && repuConfig.reputation_data.Length > repu_index
                && repu_index >= 0)
            {
                if (hostPlayer.Reputation[repu_index] < repu_value)
                {
                    if (showNotify)
                    {
                        // Maze reputation shows the layer name for the required value instead of
                        // the reputation name and number. If the maze manager is missing, it fails
                        // without a tip.
                        if (repu_index == (int)UEHostDef.ReputationIndex.PLAYER_REPU_APOCALYPSE_MAZE)
                        {
							// 无尽试炼声望
                            UEHostApocalypseMaze mazeMan = UEGlobal.GetApocalypseMazeMan();
                            if (mazeMan == null)
                            {
                                return false;
                            }
                            string str = mazeMan.GetLayerName(repu_value, true);
                            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("REPU_EXCHANGE_APOCALYPSE_MAZE_NOT_ENOUGH"), str), DlgTipMan.MessageType.ERROR);
                        }
                        else
                        {
                            string str = UEGlobal.GetDataMan().GetTextByID(repuConfig.reputation_data[repu_index].repu_name_id);
                            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("REPU_EXCHANGE_NOT_ENOUGH"), str, repu_value), DlgTipMan.MessageType.ERROR);
                        }
                    }

                    return false;
                }
            }
            else
            {
                BelraVex.UELogMan.LogError("CanNot Get RepuTation_Config when Exchange Item Check!!!!", BelraVex.LoggerFile.LF_DEFAULT);
                return false;
            }
        }

        // 每日限量检查
        if (!CheckDailyLimit(showNotify))
        {
            return false;
        }

        return true;
    }

    // 检查每日限量
    private bool CheckDailyLimit(bool showNotify)
    {
        // Fails when the config, host user or data manager is missing, and also, with an error
        // log, when the limit manager is missing.
        UEHostUser hostUser = UEGlobal.GetHostUser();
        DataMan dataMan	= UEGlobal.GetDataMan();
        if (mConfig == null
            || hostUser == null
            || dataMan == null)
        {
            return false;
        }

        UEDailyExchangeLimitMan limitMan = hostUser.ExchangeLimitMan;
        if(limitMan !=null)
        {
            int count = 0;
            for (int i = 0; i < mConfig.cost_items.Length; i++)
            {
                // Fails only when the manager reports a remaining count for the item and that
                // count is below the slot's cost count; for example, 2 remaining against a cost of
                // 3 fails. Items for which GetItemRestTimes returns false pass.
                if (limitMan.GetItemRestTimes(mConfig.cost_items[i].id, out count) && count < mConfig.cost_items[i].count)
                {
                    if (showNotify)
                    {
                        DATA_TYPE eType;
                        // The item's data record is looked up only to put its name into the tip.
                        DATA_ESSENCE essence	= dataMan.GetData(mConfig.cost_items[i].id, ID_SPACE.ID_SPACE_ESSENCE, out eType) as DATA_ESSENCE;
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EXCHANGE_ERRO_REACHDAILYLIMIT"), essence.name), DlgTipMan.MessageType.ERROR);
                    }
                    return false;
                }
            }
        }
        else
        {
            BelraVex.UELogMan.LogError("Can Not Find UEDailyExchangeLimitMan", BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }
        return true;
    }

    // 检查任务
    private bool CheckTask(bool showNotify)
    {
        // The gate passes when there is no shop data, when limitTaskId is 0 or when the task
        // manager is missing. Otherwise the task must currently be active, and the tip text comes
        // from the shop data.
        if (mShopData == null)
        {
            return true;
        }

        if (mShopData.limitTaskId != 0)
        {
            UEHostTask hostTask = UEGlobal.GetHostTaskMan();
            if (hostTask != null)
            {
                UETaskDef.ActiveTask task = hostTask.GetActiveTaskByID((uint)mShopData.limitTaskId);
                if (task == null)
                {
                    if (showNotify)
                    {
                        UEGlobal.ShowNotify(mShopData.taskErro, DlgTipMan.MessageType.ERROR);
                    }
                    return false;
                }
            }
        }

        return true;
    }

    // 获取物品数量
    private int GetItemCountInPack(uint tid)
    {
		// 获取玩家背包
        UEInventory pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
		// 获取该背包中指定物品的数量
        int count = pack.GetItemTotalNum(tid);
		// 装备背包
        pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        count += pack.GetItemTotalNum(tid);
		// 小弟背包
        pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK);
        count += pack.GetItemTotalNum(tid);
		
        // The total covers only the normal, equip and minion packs; items in any other pack are
        // not counted toward costs.
        return count;
    }

	// 点击选中
    public void SelectCell()
    {
        // Only shows the selection mark. It is hidden again only when SetData runs.
        if (SelectIco != null)
        {
            SelectIco.SetActive(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the cost list together with the cell; the grid callbacks index into this list.
        CostList = null;
    }
}


/// <summary>
/// Tab container. Selecting a tab closes the other tab's child dialog and opens the one for the
/// selected tab, and closing the container closes both children.
/// </summary>
public class DlgExchangeMain : DlgPanel
{
    /// <summary>
    /// The values 0 and 1 serve both as tab cell indexes and as indexes into mChildDlgs.
    /// </summary>
    public enum ExchangeTab
    {
        EXCHANGE_NORMAL,
        EXCHANGE_RANDOM,
    }

    /// <summary>
    /// Must equal the number of ExchangeTab values. It sizes the label array and the child array
    /// and bounds OperateCall.
    /// </summary>
    public const int TAB_COUNT = 2;
    public DlgTabView _gridViewTab;

    DlgPanel[] mChildDlgs;

    public override void OnPostInit()
    {
        base.OnPostInit();

        string[] mTabStrs = new string[TAB_COUNT];  // TAB按钮上的label文本
        // 初始化标签名称数组
        for (int i = 0; i < mTabStrs.Length; i++)
        {
            // Label keys are "EXCHANGE_TAB1" and "EXCHANGE_TAB2", numbered from 1 while tab
            // indexes start at 0.
            mTabStrs[i] = UEGlobal.GetString("EXCHANGE_TAB" + (i + 1));
        }

        // Allocated before the tab view is initialised so that OnSelectTab, which returns early
        // while this is null, can store the dialog it opens.
        mChildDlgs = new DlgPanel[TAB_COUNT];
		
        _gridViewTab.Init(mTabStrs, OnSelectTab);
        _gridViewTab.UpdateView(0);
    }

    /// <summary>
    /// Shows or hides a tab's cell without changing which tab is selected.
    /// </summary>
    private void ShowTab(ExchangeTab tab, bool isShow)
    {
        if (_gridViewTab != null)
        {
            DlgGridCell cell = _gridViewTab.GetCell((int)tab);
            if (cell != null)
            {
                cell.Show(isShow);
            }
        }
    }
	
	// 选中标签页
    private void OnSelectTab(DlgGridCell item, int index)
    {
        // Closes every other child before opening the selected one, so at most one child is open
        // through this container. Each selection stores the dialog returned by OpenDialog in that
        // tab's slot.
        if (mChildDlgs == null)
        {
            return;
        }

        // 关闭非当前选中的子窗口
        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (i != index && mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }

        if (index == (int)ExchangeTab.EXCHANGE_NORMAL)
        {
			// 一般兑换
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgExchange>(false);
        }
        else if (index == (int)ExchangeTab.EXCHANGE_RANDOM)
        {
			// 随机兑换
            mChildDlgs[index] = UEGlobal.GetUIMan().OpenDialog<DlgExchangeRandom>(false);
        }
    }

    /// <summary>
    /// Selects a tab by its enum value through the tab view, the same as an index passed to
    /// OperateCall.
    /// </summary>
    public void ClickTab(ExchangeTab tabIndex)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)tabIndex, true);
        }
    }

    /// <summary>
    /// Returns null when the tab view is not assigned.
    /// </summary>
    public DlgGridCell GetCell(ExchangeTab tabIndex)
    {
        if (_gridViewTab != null)
        {
            return _gridViewTab.GetCell((int)tabIndex);
        }

        return null;
    }

    /// <summary>
    /// Closes the container first and then every child it has opened.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (mChildDlgs == null)
        {
            return;
        }

        for (int i = 0; i < TAB_COUNT; i++)
        {
            if (mChildDlgs[i] != null)
            {
                mChildDlgs[i].Close();
            }
        }
    }
	
	// 窗体请求调用
    public override void OperateCall(string str)
    {
        base.OperateCall(str);

        // str must be an integer tab index, because int.Parse throws on anything else. Values
        // outside 0 to TAB_COUNT - 1 are ignored; for example, "1" selects the random tab.
        int count = int.Parse(str);

        if (count < 0 || count >= TAB_COUNT)
        {
            return;
        }

        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell(count, true);
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the child references. Close then returns early, and OnSelectTab does nothing.
        mChildDlgs = null;
    }
}
