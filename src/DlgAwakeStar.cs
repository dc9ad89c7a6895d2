/*
 * Shows the star-up panel for one awake entry: current and next star rows, current and next bonus
 * percentages, stats derived from those percentages, and the items needed for the next star.
 * SetInfo does all of the filling. It reads the host user's awake record for the cell's config,
 * rebuilds the servant and item lists, and then drives three grid views through per-cell
 * callbacks. UpdateView and OnShow both re-run SetInfo with the stored cell. The star-up button
 * only sends a command. Close asks any open DlgAwakeInfo to refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgAwakeStar : DlgPanel
{
    public DlgGridView CurrentStarView;
    public DlgGridView NextStarView;
    public UILabel CurrentRatio;
    public UILabel NextRatio;

    public UILabel CurrentAttack;
    public UILabel NextAttack;
    public UILabel CurrentDefence;
    public UILabel NextDefence;
    public UILabel CurrentHealth;
    public UILabel NextHealth;

    public DlgGridView GridView;
    public DlgButton StarUpBtn;

    private DlgServantShapeCell mServantCell;
    /// <summary>
    /// Holds the config servants with a positive id, rebuilt by AddServantToList on every SetInfo;
    /// their host stats are summed for the attribute labels.
    /// </summary>
    private List<AWAKE_LUCKY_CONFIG.servant> servantList = new List<AWAKE_LUCKY_CONFIG.servant>();
    /// <summary>
    /// Holds the required items with a positive id for the current advance; the item grid's cell
    /// callbacks index into this list, so it must be filled before GridView.Init.
    /// </summary>
    private List<AWAKE_LUCKY_CONFIG.advance.star_item> starItemList = new List<AWAKE_LUCKY_CONFIG.advance.star_item>();

    #region 外部接口

    public void SetInfo(DlgServantShapeCell servantCell)
    {
        mServantCell = servantCell;
        if (mServantCell == null)
            return;

        UEHostLuckyAwake luckyAwake = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (luckyAwake == null)
            return;

        AwakeInfo thisInfo = luckyAwake.GetAwakeInfoByID((int)mServantCell.AwakeConf.id);
        if (thisInfo == null)
            return; 

        AddServantToList();

        if (thisInfo.star >= mServantCell.AwakeConf.advances[thisInfo.advance-1].star_num)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("LUCKY_STAR_MAX"), DlgTipMan.MessageType.SPECIAL, false);
            Close();
        }

		//当前星级
        if (CurrentStarView != null)
        {
            // Draws one cell per star allowed at this advance; a cell is lit when its index is
            // below the current star count, e.g. with star 3 cells 0 to 2 are active.
            CurrentStarView.Init(mServantCell.AwakeConf.advances[thisInfo.advance-1].star_num, (cell, index) =>
            {
                if (cell != null)
                {
                    Transform widget = cell.GetCellComponent<Transform>(0);
                    if (widget != null)
                    {
                        widget.gameObject.SetActive(thisInfo.star > index);
                    }
                }
            }, null);

            CurrentStarView.UpdateView();
        }

		//下一星级
        if (NextStarView != null)
        {
            // Shows cells up to and including index star, and only the cell at index star gets its
            // tween enabled; with star 3, cells 0 to 3 are visible and cell 3, the star about to
            // be gained, animates.
            NextStarView.Init(mServantCell.AwakeConf.advances[thisInfo.advance-1].star_num, (cell, index) =>
            {
                if (cell != null)
                {
                    Transform widget = cell.GetCellComponent<Transform>(0);
                    UITweener tweener = widget.GetComponent<UITweener>();
                    if (widget != null && tweener != null)
                    {
                        widget.gameObject.SetActive(thisInfo.star >= index);
                        tweener.enabled = (thisInfo.star == index);
                        tweener.ForceResetToEnd();
                    }
                }
            }, null);
            NextStarView.UpdateView();
        }
		//当前属性加成
		if (CurrentRatio != null)
        {
            // The config percent is per mille, so 1500 becomes 1.5 and then "150%".
            CurrentRatio.text = (GetTotalRatio(thisInfo.advance, thisInfo.star) * 100).ToString() + "%";
        }
        //下一星级属性加成
        if (NextRatio != null)
        {
            // At the top star there is no next entry, so the label keeps whatever text it had
            // before.
            if (thisInfo.star + 1 <= mServantCell.AwakeConf.advances[thisInfo.advance-1].star_num)
                NextRatio.text = (GetTotalRatio(thisInfo.advance, thisInfo.star + 1) * 100).ToString() + "%";
        }

		//计算当前属性
        if (CurrentAttack != null && CurrentDefence != null && CurrentHealth != null)
        {
			//随机服务基础属性的累加值
			int totalAttack = 0;
			int totalDefence = 0;
			int totalHealth = 0;

            // The same multiplier is applied to all three summed stats below.
            float ratio = GetTotalRatio(thisInfo.advance, thisInfo.star);

            foreach (var servant in this.servantList)
            {
                // Servants that the host does not own, or a missing servant manager, are skipped
                // and add nothing to the totals.
                UEHostServant.ServantItem servantItem = UEGlobal.GetHostServant() == null ? null : UEGlobal.GetHostServant().GetServantItem((uint)servant.id);
                if (servantItem == null)
                    continue;
                totalAttack += servantItem.Attack;
                totalDefence += servantItem.Defence;
                totalHealth += servantItem.HP;
            }

			// Rounds up with the 0.001 tolerance in _CppCeiling, e.g. 200 attack at ratio 1.25
			// shows 250, while 201 at 1.25 (251.25) shows 252.
			CurrentAttack.text = _CppCeiling.ceiling(totalAttack * ratio).ToString();
			CurrentDefence.text = _CppCeiling.ceiling(totalDefence * ratio).ToString();
			CurrentHealth.text = _CppCeiling.ceiling(totalHealth * ratio).ToString();
        }
		//计算下一星级的属性
        if (NextAttack != null && NextDefence != null && NextHealth != null)
        {
			//随机服务基础属性的累加值
			int totalAttack = 0;
			int totalDefence = 0;
			int totalHealth = 0;

			//属性加成
			float ratio = 0f;
			// The ratio stays 0 at the top star, so all three next-star labels then show 0.
			if (thisInfo.star + 1 <= mServantCell.AwakeConf.advances[thisInfo.advance-1].star_num)
				ratio = GetTotalRatio(thisInfo.advance, thisInfo.star + 1);

			foreach (var servant in this.servantList)
            {
                UEHostServant.ServantItem servantItem = UEGlobal.GetHostServant() == null ? null : UEGlobal.GetHostServant().GetServantItem((uint)servant.id);
                if (servantItem == null)
                    continue;
                totalAttack += servantItem.Attack;
                totalDefence += servantItem.Defence;
                totalHealth += servantItem.HP;
            }

			NextAttack.text = _CppCeiling.ceiling(totalAttack * ratio).ToString();
			NextDefence.text = _CppCeiling.ceiling(totalDefence * ratio).ToString();
			NextHealth.text = _CppCeiling.ceiling(totalHealth * ratio).ToString();
        }

        //升星所需道具
        AddStarItemToList(thisInfo.advance);
        // The count passed to Init comes from starItemList, which AddStarItemToList has just
        // rebuilt, so cell indexes line up with the list.
        if (GridView != null)
        {
            GridView.Init(starItemList.Count, OnCellCreate, OnCellSelect);
            GridView.UpdateView();
        }

        if (StarUpBtn != null)
        {
            StarUpBtn.SetOnClickCallback(StarUpBtnOnClick);
        }

    }
    /// <summary>
    /// Fills one required-item cell with the item's icon, an owned/needed count, an optional buy
    /// button and the needed count. Every part is skipped if its component slot is absent, and the
    /// whole cell is skipped if the item config is missing.
    /// </summary>
    private void OnCellCreate(DlgGridCell cell, int index)
    {
        UEIvtrItem ivtrItem = UEDataUtil.GetIvrtInfo((uint)starItemList[index].id);
        if (ivtrItem != null)
        {
            int requireCount = starItemList[index].count; //需要数量
            int currentCount = UEGlobal.GetHostPackSet().GetItemNum((uint)starItemList[index].id); //当前拥有数量

            DlgInventoryItem inventoryItem = cell.GetComponent<DlgInventoryItem>();

            if (inventoryItem != null)
            {
                inventoryItem.SetItem(ivtrItem);
            }

            if (cell._cellComponents.Length > 0)
            {
                UILabel countLabel = cell.GetCellComponent<UILabel>(0);
                if (countLabel != null)
                {
                    countLabel.text = currentCount.ToString() + "/" + requireCount.ToString();
                    // Red means the player holds fewer than required, e.g. "2/5" is red and "5/5"
                    // is green.
                    countLabel.color = (currentCount < requireCount) ? Color.red : Color.green;
                }
            }

			//缺少道具时会出现“+”按钮
			if (cell._cellComponents.Length > 1)
			{
				DlgButton itemButton = cell.GetCellComponent<DlgButton>(1);
				if (itemButton != null)
				{
					// The id is copied into a local so each button's lambda keeps its own item id.
					uint ItemId = (uint)starItemList[index].id;
					itemButton.SetOnClickCallback(() =>
					{
						DlgGeneralItemBuy dlg = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
						if (dlg != null && ItemId > 0)
						{
							dlg.InitData(ItemId);
						}
					});
					// The buy button appears only when the item is short.
					itemButton.Show(currentCount < requireCount);
				}
			}

			if (cell._cellComponents.Length > 2)
			{
				UILabel currentCountLabel = cell.GetCellComponent<UILabel>(2);
				if (currentCountLabel != null)
				{
					currentCountLabel.text = requireCount.ToString();
				}
			}

        }
    }
    /// <summary>
    /// A tap on an item cell opens the standard item hover for that item id.
    /// </summary>
    private void OnCellSelect(DlgGridCell cell, int index)
    {
        uint itemId = (uint)starItemList[index].id;
        UIUtility.ShowIvtrItemHover(itemId, DlgEquipHover.From.Other);
    }

	/// <summary>
	/// Rebuilds everything from the stored cell; the awake record is read again, so current server
	/// data is used.
	/// </summary>
	public void UpdateView()
	{
		SetInfo(mServantCell);
	}
    /// <summary>
    /// Only sends the star-up request; the labels are redrawn only when SetInfo runs again.
    /// </summary>
    void StarUpBtnOnClick()
    {
        if (mServantCell != null && mServantCell.AwakeConf != null)
        {
            UEC2SCmd.AwakeStar((int)mServantCell.AwakeConf.id);
        }
    }

    /// <summary>
    /// advance is 1-based, while star indexes percent directly, so star 0 reads percent[0]; e.g.
    /// advance 2, star 3 reads advances[1].percent[3] / 1000.
    /// </summary>
    float GetTotalRatio(int advance, int star)
    {
		return mServantCell.AwakeConf.advances[advance-1].percent[star] / 1000.0f;
    }

    /// <summary>
    /// Entries with an id of 0 or below are left out; the list is cleared first, so a null cell or
    /// config leaves it empty.
    /// </summary>
    void AddServantToList()
    {
        servantList.Clear();

        if (mServantCell != null && mServantCell.AwakeConf != null)
        {
            foreach (var servant in mServantCell.AwakeConf.servants)
            {
                if (servant.id > 0)
                {
                    servantList.Add(servant);
                }
            }
        }
    }

    /// <summary>
    /// Works like AddServantToList but reads the star items of the given 1-based advance.
    /// </summary>
    void AddStarItemToList(int advanceDegree)
    {
        starItemList.Clear();

        if (mServantCell != null && mServantCell.AwakeConf != null)
        {
			foreach (var item in mServantCell.AwakeConf.advances[advanceDegree-1].starItems)
            {
                if (item.id > 0)
                {
                    starItemList.Add(item);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// After closing, the awake info dialog is refreshed if it is open, so its display reflects any
    /// star change.
    /// </summary>
    public override void Close()
    {
        base.Close();

        DlgAwakeInfo awakeInfo = UEGlobal.GetUIMan().GetDialog<DlgAwakeInfo>();
        if (awakeInfo != null)
        {
            awakeInfo.UpdateView();
        }
    }

    public string GetLuckyName()
    {
        if (mServantCell != null && mServantCell.ShapeConf != null && mServantCell.ShapeConf.name != null)
        {
            return mServantCell.ShapeConf.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the current advance of this entry, or 0 when the manager, cell, config or record is
    /// missing.
    /// </summary>
    public int GetLuckyLevel()
    {
        UEHostLuckyAwake luckyAwake = UEGlobal.GetHostUser().LuckyAwakeMan;
        if (luckyAwake != null && mServantCell != null && mServantCell.AwakeConf != null)
        {
            AwakeInfo info = luckyAwake.GetAwakeInfoByID((int)mServantCell.AwakeConf.id);
            if (info != null)
            {
                return info.advance;
            }
        }
        return 0;
    }

    /// <summary>
    /// On reshow the panel is refilled only if SetInfo has already stored a cell.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        if (mServantCell != null)
        {
            SetInfo(mServantCell);
        }
    }

    //custom math ceil()
	private class _CppCeiling {
		/// <summary>
		/// Treats a value within 0.001 of its truncated integer as whole, so float noise such as
		/// 250.0004 does not round up.
		/// </summary>
		public static bool is_integer_value(float value)
		{
			return Math.Abs(value - (int)value) < 0.001;
		}

		public static int ceiling(float f)
		{
			int result = 0;

			// A whole value keeps its truncated integer; any other value is truncated and then
			// incremented, e.g. 251.25 gives 252 and 250.0004 gives 250.
			if (!is_integer_value(f))
			{
				result = (int)f + 1;
			}
			else
			{
				result = (int)f;
			}
			return result;
		}
	}

}
