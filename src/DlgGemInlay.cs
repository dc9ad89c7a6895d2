/*
 * Drives a gem inlay panel: the left grid lists the host's equipment, a scroll list shows pack
 * gems that fit the selected piece, and a slot grid shows that piece's gem holes. Picking a hole
 * turns on inlay state, and clicking a gem then checks the rules and sends an inlay command; a
 * hole's own handler sends a removal command. InlayResult and UnlayResult play a flying-icon tween
 * and then rebuild both sides through ResultRefreshUI. Tick rebuilds red-point hints on a timer,
 * and the panel is refreshed when the current equipment's hint changes, unless a tween is in
 * progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgGemInlay : DlgPanel
{
    public DlgSimpleGridView EquipView;
    public DlgGridView GemSlotView;
    public DlgScrollView GemView;

    public DlgGemEquipItem EquipItem;
    public GameObject NoGemFlag;
    public UILabel EquipNameLabel;
    public GameObject NoGemSlotTip;

    public UILabel InlayCostLabel;
    public UILabel UnlayCostLabel;

    public UISprite tweenSp;
    public TweenPosition TweenPos;
    public int NormalTweenGroup;
    public int InlayTweenGroup;

    //选中
    private UEIvtrEquip mCurSelectEquip;
    private int mCurSelectEquipIndex;

    /// <summary>
    /// The result handlers store these indices so the code that runs after the tween can refresh
    /// the equipment the server reported.
    /// </summary>
    private int mInlayReEquipIndex;
    private int mInlayReGemIndex;
    private int mUnlayReEquipIndex;
    private int mUnlayReSlotIndex;

    //镶嵌状态
    private bool mIsInalyState;
    private int mInlayMoney;
    private int mUnlayMoney;

    private UECounter mRedCounter;
    /// <summary>
    /// True while a result tween is playing, so that RefreshRedPoint does not rebuild the lists
    /// under the animation.
    /// </summary>
    private bool isLayTween;
    /// <summary>
    /// The last red-point state of each equipment cell, sized by the cell count in OnInit; a change
    /// for the selected cell triggers a refresh.
    /// </summary>
    private bool[] IsShowRedPoint;

    /// <summary>
    /// Pairs a gem with its index in the normal pack, because the inlay command and the result
    /// handlers address gems by pack index.
    /// </summary>
    private struct GEM_INFO
    {
        public uint Slot;
        public UEIvtrGem Gem;
    }
    List<GEM_INFO> mGemList = new List<GEM_INFO>();
    List<DlgGemItem> mGemCellList = new List<DlgGemItem>();
    /// <summary>
    /// Every gem in the normal pack, unfiltered; both RefreshGem and RefreshRedPoint clear and
    /// refill it.
    /// </summary>
    List<UEIvtrGem> mAllGemList = new List<UEIvtrGem>();


    int mCurSlotIndex = -1;//右侧已镶嵌孔选中 只有选中状态可镶嵌

    public override void OnInit()
    {
        base.OnInit();
        SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
        if (config != null)
        {
            mInlayMoney = config.gem_inlay_money;
            mUnlayMoney = config.gem_unlay_money;
        }
        if (InlayCostLabel != null)
        {
            InlayCostLabel.text = mInlayMoney.ToString();
        }
        if (UnlayCostLabel != null)
        {
            UnlayCostLabel.text = mUnlayMoney.ToString();
        }
        if (EquipView != null)
        {
            // The red-point counter exists only when EquipView does, so Tick skips red-point work
            // on panels without an equipment grid.
            mRedCounter = new UECounter();
            mRedCounter.period = 500;
            mRedCounter.counter = 500;
            mRedCounter.pause = false;

            IsShowRedPoint = new bool[EquipView.GetCellCount()];
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow();
    }

    public void UpdateShow()
    {
        if (EquipView != null)
        {
            // The current index is parked in temp and the field is set to -1 so that
            // EquipSelectCell's same-index early return does not skip rebuilding the side panels.
            EquipView.Init(EquipCreateCell, EquipSelectCell);
            int temp = mCurSelectEquipIndex;
            mCurSelectEquipIndex = -1;
            EquipView.UpdateView(temp);
        }
    }

    private void EquipCreateCell(DlgGridCell cell, int index)
    {
        UEIvtrItem item = null;
        DlgGemEquipItem gemEquipItem = null;
        UEInventory inventory = UEGlobal.GetHostEquipment();
        if (inventory != null)
        {
            item = inventory.GetItem(index, false);
            gemEquipItem = cell.GetComponent<DlgGemEquipItem>();
            if (gemEquipItem != null)
            {
                if (item == null)
                {
                    gemEquipItem.SetItem(index, DlgInventoryItem.State.Empty, null);
                }
                else
                {
                    gemEquipItem.SetItem(index, DlgInventoryItem.State.Occupied, item);
                }
            }
        }
    }

    private void EquipSelectCell(DlgGridCell cell, int index)
    {
        // Reselecting the same equipment is ignored, which keeps the current slot choice and inlay
        // state.
        if (mCurSelectEquipIndex == index)
        {
            return;
        }
        mCurSelectEquipIndex = index;

        UEIvtrItem item = null;
        UEInventory inventory = UEGlobal.GetHostEquipment();
        if (inventory != null)
        {
            item = inventory.GetItem(index, false);
            mCurSelectEquip = item as UEIvtrEquip;
        }

        if (EquipNameLabel != null)
        {
            EquipNameLabel.text = string.Empty;
            if (item != null)
            {
                EquipNameLabel.text = item.Name.ToString();
                EquipNameLabel.color = UEUtility.GetQualityColor32(item.Quality);
            }
        }

        // Each new equipment starts outside inlay state with no hole picked, before both sides are
        // rebuilt for it.
        mIsInalyState = false;
        mCurSlotIndex = -1;
        RefreshInlayInfo();
        RefreshGem();
    }

    //右侧镶嵌信息
    public void RefreshInlayInfo()
    {
        if (EquipItem != null)
        {
            EquipItem.SetItem(mCurSelectEquip, -1);
        }

        // With no equipment, or equipment that has no holes, the slot grid is hidden and the tip
        // appears only when some equipment is actually selected.
        if (mCurSelectEquip == null || mCurSelectEquip.GetSlotNum() == 0)
        {
            if (NoGemSlotTip != null)
            {
                NoGemSlotTip.SetActive(mCurSelectEquip != null);//只有点到类型不合法的装备上才显示没有宝石孔
            }
            if (GemSlotView != null)
            {
                GemSlotView.Show(false);
            }

            return;
        }

        if (NoGemSlotTip != null)
        {
            NoGemSlotTip.SetActive(false);
        }
        if (GemSlotView != null)
        {
            GemSlotView.Show(true);
            GemSlotView.Init(mCurSelectEquip.GetSlotNum(), GemSlotCreate, GemSlotSelect);
            GemSlotView.UpdateView(-1);
        }
    }

    private void GemSlotCreate(DlgGridCell cell, int index)
    {
        DlgGemSlotItem gemSlot = cell.GetComponent<DlgGemSlotItem>();
        if (gemSlot != null)
        {
            gemSlot.Init(index);

            // A null array, or a hole past the end of the returned array, gets gem id 0.
            uint[] gemIds = mCurSelectEquip.GetInlayGem();
            if (gemIds != null && index < gemIds.Length)
            {
                gemSlot.SetGemId(gemIds[index]);
            }
            else
            {
                gemSlot.SetGemId(0);
            }

            gemSlot.SetUnlayClickHandler(UnlayHandler);
        }
    }

    private void GemSlotSelect(DlgGridCell cell, int index)
    {
        // Clicking the hole that is already picked deselects it, restores its inlay flag and
        // leaves inlay state.
        if (mCurSlotIndex == index)
        {
            cell.OnSelected(false);

            DlgGemSlotItem temp = cell.GetComponent<DlgGemSlotItem>();
            if (temp != null)
            {
                temp.SetInlayFlag(true);
            }

            if (mIsInalyState)
            {
                ChangeInlayState();
            }
        }
        else
        {
            // Otherwise the previously picked hole, if any, gets its flag back and the new one has
            // its flag cleared; GetCell(-1) on the first pick gives null, and the null check
            // covers that.
            DlgGridCell lastCell = GemSlotView.GetCell(mCurSlotIndex);
            DlgGemSlotItem lastItem;
            if (lastCell != null)
            {
                lastItem = lastCell.GetComponent<DlgGemSlotItem>();
                if (lastItem != null)
                {
                    lastItem.SetInlayFlag(true);
                }
            }
            DlgGemSlotItem item = cell.GetComponent<DlgGemSlotItem>();
            if (item != null)
            {
                item.SetInlayFlag(false);
            }

            mCurSlotIndex = index;

            //显示可镶嵌宝石
            if (!mIsInalyState)
            {
                ChangeInlayState();
            }
        }
    }

    //左侧宝石
    public void RefreshGem()
    {
        // Gem GemPos is a bitmask of the equipment indices it fits. For example, equipment index 3
        // gives flag 8, so a gem with GemPos 0b1010 is listed and one with 0b0101 is skipped.
        uint beInlayFlag = (uint)(1 << mCurSelectEquipIndex);
        mGemList.Clear();
        mAllGemList.Clear();
        UEInventory inventory = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        for (int i = 0; i < inventory.GetSize(); ++i)
        {
            UEIvtrItem item = inventory.GetItem(i, false);
            if (item != null && item is UEIvtrGem)
            {
                mAllGemList.Add(item as UEIvtrGem);
                if ((((item as UEIvtrGem)).GemPos & beInlayFlag) == 0)
                {
                    continue;
                }
                GEM_INFO info = new GEM_INFO();
                info.Gem = item as UEIvtrGem;
                info.Slot = (uint)i;

                mGemList.Add(info);
            }
        }

        mGemList.Sort(GemCompare);

        // Cleared here because GemCellCreate appends each cell as GemView builds it, which keeps
        // the list parallel to the new layout.
        mGemCellList.Clear();

        if (GemView != null)
        {
            GemView.Init(mGemList.Count, GemCellCreate, GemCellSelect);
            GemView.UpdateView(-1);
        }

        if (NoGemFlag != null)
        {
            NoGemFlag.SetActive(mGemList.Count == 0);
        }
    }

    //等级降序，slot升序
    private int GemCompare(GEM_INFO gem1, GEM_INFO gem2)
    {
        if (gem1.Gem.GemLevel > gem2.Gem.GemLevel)
        {
            return -1;
        }
        else if (gem1.Gem.GemLevel < gem2.Gem.GemLevel)
        {
            return 1;
        }
        else
        {
            if (gem1.Slot > gem2.Slot)
            {
                return 1;
            }
            else if (gem1.Slot < gem2.Slot)
            {
                return -1;
            }
        }

        return 0;
    }

    private void GemCellCreate(DlgGridCell cell, int index)
    {
        DlgGemItem item = cell.GetComponent<DlgGemItem>();
        if (item != null)
        {
            item.SetItem(mGemList[index].Gem, -1);
            mGemCellList.Add(item);

            if (mIsInalyState)
            {
                item.ShowInlayUI(CheckInlayCondition(mCurSelectEquip, mGemList[index].Gem));
            }
            else
            {
                item.HideInlayUI();
            }
        }
    }

    private void GemCellSelect(DlgGridCell cell, int index)
    {
        // Outside inlay state a click only shows the item hover. Inside it, the rules are checked
        // with error messages, then the inlay cost is checked.
        if (!mIsInalyState)
        {
            GEM_INFO gemInfo = mGemList[index];
            UIUtility.ShowIvtrItemHover(gemInfo.Gem, DlgEquipHover.From.Other, EQUIPMENT_SLOT.INVALID, -1);//显示详细信息
        }
        else
        {
            if (CheckInlayCondition(mCurSelectEquip, mGemList[index].Gem, true))
            {
                UEHostTreasure treasure = UEGlobal.GetHostTreasure();
                if (treasure != null)
                {
                    if (!treasure.CheckMoney(mInlayMoney, true))
                    {
                        return;
                    }
                    GEM_INFO gemInfo = mGemList[index];
                    // An unbound gem needs confirmation first; the equipment index, the gem's pack
                    // slot as uint and the hole index are boxed into the message box arguments.
                    if (!gemInfo.Gem.IsBind())
                    {
                        string msg = UEGlobal.GetString("GEM_INLAY_BIND_TIP");
                        string title = UEGlobal.GetString("GEM_TITLE");
                        UEGlobal.PopupMsgBox(
                            DlgMsgBox.MB_STYLE.OK_CANCEL,
                            msg,
                            title,
                            InlayPopUpBack,
                            mCurSelectEquipIndex,
                            mGemList[index].Slot,
                            mCurSlotIndex);
                    }
                    else
                    {
                        InlayConfirm((short)mCurSelectEquipIndex, (short)mGemList[index].Slot, mCurSlotIndex);
                    }
                }
            }
        }
    }

    private void InlayPopUpBack(DlgMsgBox.MB_BUTTON whichBtn, object info1, object info2, object info3)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            // The casts must match the boxed types from GemCellSelect (int, uint, int), or
            // unboxing throws.
            int equipIndex = (int)info1;
            uint gemIndex = (uint)info2;
            int slotIndex = (int)info3;

            UEHostTreasure treasure = UEGlobal.GetHostTreasure();
            // The money is checked again when OK is pressed, this time without a message.
            if (treasure != null && treasure.CheckMoney(mInlayMoney, false))
            {
                InlayConfirm((short)equipIndex, (short)gemIndex, slotIndex);
            }
        }
    }

    private void InlayConfirm(short equipIndex, short gemIndex, int slotIndex)
    {
        // Reached only from inlay state, so the toggle below leaves inlay state after the command
        // is sent; the result comes back later through InlayResult.
        UEC2SCmd.GemInlay(IVTR_TYPE.IVTR_EQUIPMENT, equipIndex, gemIndex, slotIndex);
        ChangeInlayState();
        if (GemSlotView != null)
        {
            DlgGridCell cell = GemSlotView.GetCell(mCurSlotIndex);
            if (cell != null)
            {
                cell.OnSelected(false);
            }
        }
        mCurSlotIndex = -1;
    }

    private void ChangeInlayState()
    {
        mIsInalyState = !mIsInalyState;
        // When leaving inlay state, mCurSlotIndex is reset inside this loop, so it is reset only
        // if at least one gem cell exists.
        for (int i = 0; i < mGemCellList.Count; ++i)
        {
            if (mIsInalyState)
            {
                UEIvtrGem gem = mGemCellList[i].IvtrItem as UEIvtrGem;
                mGemCellList[i].ShowInlayUI(CheckInlayCondition(mCurSelectEquip, gem));
            }
            else
            {
                mCurSlotIndex = -1;
                mGemCellList[i].HideInlayUI();
            }
        }
    }

    private void UnlayHandler(int slot)
    {
        // Removal first leaves inlay state, then sends the command only if the unlay cost can be
        // paid; the hole index is narrowed to a byte.
        if (mIsInalyState)
        {
            ChangeInlayState();
        }
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (treasure != null && treasure.CheckMoney(mUnlayMoney, true))
        {
            UEC2SCmd.GemRemove(IVTR_TYPE.IVTR_EQUIPMENT, (short)mCurSelectEquipIndex, (byte)slot);
        }
    }

    /// <summary>
    /// The four checks run in order, and only the first failure is reported, and only when
    /// showErroMsg is set; null input fails silently.
    /// </summary>
    public static bool CheckInlayCondition(UEIvtrEquip equip, UEIvtrGem gem, bool showErroMsg = false)
    {
        if (equip == null || gem == null)
        {
            return false;
        }

        // Fails when the equipment's position mask and the gem's position mask share no bit.
        if ((equip.EquipMask & gem.GemPos) == 0)//位置
        {
            if (showErroMsg)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GEM_INLAY_ERRO_TYPE"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        // A set bit at GemType in GemTypeMask means that gem type is already inlaid, so a second
        // gem of the same type is refused.
        if ((equip.GemTypeMask & (1 << gem.GemType)) != 0)//类型重复
        {
            if (showErroMsg)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GEM_INLAY_ERRO_REPEAT"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        // The equipment's level requirement must lie within [InlayEquipLvDown, InlayEquipLvUp];
        // for example, bounds 20 and 40 reject equipment that requires level 45.
        if (equip.GetLevelRequirement() > gem.InlayEquipLvUp || equip.GetLevelRequirement() < gem.InlayEquipLvDown)//使用等级
        {
            if (showErroMsg)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("GEM_INLAY_ERRO_USE_LV"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        if (gem.InlayLvLimit > UEGlobal.GetHostPlayerLevel())//镶嵌等级
        {
            if (showErroMsg)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("GEM_INLAY_ERRO_LV"), gem.InlayLvLimit), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        return true;
    }

    public void InlayResult(int equipIndex, int gemIndex, int slotIndex)
    {
        mInlayReEquipIndex = equipIndex;
        mInlayReGemIndex = gemIndex;

        Vector3 fromPos;
        Vector3 toPos;
        // A gem-to-hole tween plays only when both positions can be looked up for the equipment
        // being shown.
        bool flag = CheckInlayTween(slotIndex, gemIndex, out fromPos, out toPos);//是否可以有tween

        if (tweenSp != null && tweenSp.transform.parent != null && TweenPos != null && flag != false)
        {
            // mGemList still holds the gem here because RefreshGem only runs after the tween, so
            // its icon can be copied to the flying sprite.
            for (int i = 0; i < mGemList.Count; ++i)
            {
                GEM_INFO info = mGemList[i];
                if (info.Slot == gemIndex)
                {
                    GEM_INFO gem = mGemList[i];
                    if (gem.Gem != null)
                    {
                        UEUITools.SetSpriteName(tweenSp, mGemList[i].Gem.GetIconName());
                    }
                    break;
                }
            }

            tweenSp.gameObject.SetActive(true);
            // The cell positions are world positions, so they are converted into the sprite
            // parent's local space before they become the tween endpoints.
            Vector3 localFromPos = tweenSp.transform.parent.InverseTransformPoint(fromPos);
            Vector3 localToPos = tweenSp.transform.parent.InverseTransformPoint(toPos);
            tweenSp.transform.localPosition = localFromPos;
            TweenPos.from = localFromPos;
            TweenPos.to = localToPos;
            // The name of InlayResultUI is passed here, the same method the else branch calls
            // directly when no tween plays.
            UEUITools.PlayTween(this, NormalTweenGroup, true, "InlayResultUI");

            if (GemSlotView != null)
            {
                DlgGridCell cell = GemSlotView.GetCell(slotIndex);
                if (cell != null)
                {
                    isLayTween = true;
                    UEUITools.PlayTween(cell, InlayTweenGroup, true);
                }
            }
        }
        else
        {
            InlayResultUI();
        }
    }

    private void InlayResultUI()
    {
        isLayTween = false;
        if (tweenSp != null)
        {
            tweenSp.gameObject.SetActive(false);
        }
        ResultRefreshUI(mInlayReEquipIndex);
    }

    /// <summary>
    /// Returns false when the result is for other equipment or a view is missing. Otherwise it
    /// returns true even if a cell is not found, leaving that endpoint at Vector3.zero.
    /// </summary>
    private bool CheckInlayTween(int slotIndex, int gemIndex, out Vector3 fromPos, out Vector3 toPos)
    {
        fromPos = Vector3.zero;
        toPos = Vector3.zero;

        if (mInlayReEquipIndex != mCurSelectEquipIndex)
        {
            return false;
        }

        if (GemView == null || GemSlotView == null)
        {
            return false;
        }

        for (int i = 0; i < mGemList.Count; ++i)
        {
            GEM_INFO info = mGemList[i];
            if (info.Slot == gemIndex)
            {
                DlgGridCell cell = GemView.GetCell(i);
                if (cell != null)
                {
                    fromPos = cell.transform.position;
                }
                break;
            }
        }

        DlgGridCell gridCell = GemSlotView.GetCell(slotIndex);
        if (gridCell != null)
        {
            toPos = gridCell.transform.position;
        }

        return true;
    }

    public void UnlayResult(int equipIndex, int slotIndex, int packIndex)
    {
        mUnlayReEquipIndex = equipIndex;
        mUnlayReSlotIndex = slotIndex;

        Vector3 fromPos = Vector3.zero;
        Vector3 toPos = Vector3.zero;
        bool flag = CheckUnlayTween(slotIndex, packIndex, out fromPos, out toPos);

        if (tweenSp != null && tweenSp.transform.parent != null && TweenPos != null && flag != false)
        {
            // The icon is read from the hole before ResultRefreshUI clears it, so the removed
            // gem's sprite can fly back to the list.
            DlgGridCell gridCell = GemSlotView.GetCell(slotIndex);
            if (gridCell != null)
            {
                DlgGemSlotItem item = gridCell.GetComponent<DlgGemSlotItem>();
                if (item != null && item.IvtrItem != null)
                {
                    UEUITools.SetSpriteName(tweenSp, item.IvtrItem.GetIconName());
                }
            }
            tweenSp.gameObject.SetActive(true);
            Vector3 localFromPos = tweenSp.transform.parent.InverseTransformPoint(fromPos);
            Vector3 localToPos = tweenSp.transform.parent.InverseTransformPoint(toPos);
            tweenSp.transform.localPosition = localFromPos;
            TweenPos.from = localFromPos;
            TweenPos.to = localToPos;
            // Here isLayTween is set whenever the tween starts; on the inlay path it is set only
            // when the hole cell exists.
            isLayTween = true;
            UEUITools.PlayTween(this, NormalTweenGroup, true, "UnlayResultUI");
        }
        else
        {
            UnlayResultUI();
        }
    }

    private void UnlayResultUI()
    {
        isLayTween = false;
        if (tweenSp != null)
        {
            tweenSp.gameObject.SetActive(false);
        }
        ResultRefreshUI(mUnlayReEquipIndex);
    }

    /// <summary>
    /// Unlike the inlay check, a missing hole cell, slot item or gem returns false, so no tween is
    /// played.
    /// </summary>
    private bool CheckUnlayTween(int slotIndex, int packIndex, out Vector3 fromPos, out Vector3 toPos)
    {
        fromPos = Vector3.zero;
        toPos = Vector3.zero;

        if (mUnlayReEquipIndex != mCurSelectEquipIndex)
        {
            return false;
        }

        if (GemView == null || GemSlotView == null)
        {
            return false;
        }

        //起点
        DlgGridCell gridCell = GemSlotView.GetCell(slotIndex);
        if (gridCell == null)
        {
            return false;//不存在对应位置slot
        }
        fromPos = gridCell.transform.position;

        //终点
        DlgGemSlotItem gemSlot = gridCell.GetComponent<DlgGemSlotItem>();
        if (gemSlot == null)
        {
            return false;
        }

        UEIvtrGem gem = gemSlot.IvtrItem as UEIvtrGem;
        if (gem == null)
        {
            return false;
        }

        int temp = -1;

        // Finds where the returned gem lands in the level-descending, slot-ascending list: the
        // first gem of equal level at or after packIndex, or the first lower-level gem. For
        // example, for a level 3 gem returning to pack 4 among (4,1),(3,2),(3,7),(2,0), it lands
        // at index 2.
        for (int i = 0; i < mGemList.Count; ++i)
        {
            GEM_INFO info = mGemList[i];
            if (info.Slot >= packIndex && mGemList[i].Gem.GemLevel == gem.GemLevel ||
                mGemList[i].Gem.GemLevel < gem.GemLevel)
            {
                temp = i;
                break;
            }
        }

        // When no entry qualifies, the gem belongs after every listed gem, and the target comes
        // from GemView.GetNextPos.
        if (temp == -1)
        {
            toPos = GemView.GetNextPos(false);
        }
        else
        {
            DlgGridCell cell = GemView.GetCell(temp);
            if (cell != null)
            {
                toPos = cell.transform.position;
            }
        }

        return true;
    }

    private void ResultRefreshUI(int equipIndex)
    {
        if (EquipView != null)
        {
            DlgGridCell cell = EquipView.GetCell(equipIndex);
            if (cell != null)
            {
                DlgGemEquipItem equipItem = cell.GetComponent<DlgGemEquipItem>();
                if (equipItem != null)
                {
                    equipItem.RefreshGemSlot();
                }
            }
        }

        // The hole grid is rebuilt only if the result concerns the equipment on screen, but the
        // gem list always is, because the pack changed either way.
        if (equipIndex == mCurSelectEquipIndex)
        {
            RefreshInlayInfo();
        }

        RefreshGem();
    }

    public void SelectEquip(int index)
    {
        if (EquipView != null)
        {
            // Out-of-range indices are ignored instead of being passed to SelectCell.
            if (index < 0 || index >= EquipView.GetCellCount())
            {
                return;
            }
            EquipView.SelectCell(index, true);
        }
    }

    private void RefreshRedPoint()
    {
        bool inlayRedPoint = false;
        if (EquipView == null)
        {
            return;
        }

        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (treasure != null)
        {
            // Without enough money for an inlay, no equipment gets a red point.
            inlayRedPoint = treasure.CheckMoney(mInlayMoney, false);
        }

        mAllGemList.Clear();
        UEInventory gemPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK);
        for (int i = 0; i < gemPack.GetSize(); ++i)
        {
            UEIvtrItem ivtrItem = gemPack.GetItem(i, false);
            if (ivtrItem != null && ivtrItem is UEIvtrGem)
            {
                mAllGemList.Add(ivtrItem as UEIvtrGem);
            }
        }

        bool isParentShowRed = false;
        bool isChildShowRed = false;
        UEIvtrEquip equip = null;
        DlgGridCell cell = null;
        UEInventory equipment = UEGlobal.GetHostEquipment();
        if (equipment != null)
        {
            // An equipment cell is red when at least one pack gem can go into a free hole on it;
            // the tab is red if any cell is.
            for (int i = 0; i < equipment.GetSize(); ++i)
            {
                isChildShowRed = false;
                equip = equipment.GetItem(i, false) as UEIvtrEquip;
                cell = EquipView.GetCell(i);
                if(cell != null)
                {
                    //计算红点
                    if (inlayRedPoint)
                    {
                        for (int j = 0; j < mAllGemList.Count; ++j)
                        {
                            if (CanInlay(equip, mAllGemList[j]))
                            {
                                isParentShowRed = true;
                                isChildShowRed = true;
                                break;
                            }
                        }
                    }
                    cell.ShowRedPoint(isChildShowRed, DlgButton.RedPointType.Red);
                    if (IsShowRedPoint != null && i < IsShowRedPoint.Length && IsShowRedPoint[i] != isChildShowRed)
                    {
                        IsShowRedPoint[i] = isChildShowRed;
                        // A change in the selected equipment's hint means the pack or money
                        // changed, so the panel is rebuilt, unless a result tween is running.
                        if(i == mCurSelectEquipIndex && !isLayTween)
                        {
                            ResultRefreshUI(i);
                        }
                    }
                }
            }

            DlgEquipMain equipMain = UEGlobal.GetUIMan().GetDialog<DlgEquipMain>();
            if (equipMain != null)
            {
                DlgGridCell gemInlayCell = equipMain.GetTabCell(DlgEquipMain.ChildPanelEnum.gem);
                if (gemInlayCell != null)
                {
                    gemInlayCell.ShowRedPoint(isParentShowRed, DlgButton.RedPointType.Red);
                }
            }

            // The combined result is also published through UERedPointGemInlay.GEM_INLAY_RED.
            UERedPointGemInlay.GEM_INLAY_RED = isParentShowRed;
        }
    }

    private bool CanInlay(UEIvtrEquip equip, UEIvtrGem gem)
    {
        if (equip == null || gem == null)
        {
            return false;
        }

        // A red point needs a free hole, and CheckInlayCondition alone does not test that.
        if (equip.GetSlotNum() == equip.GetNowGemNum())
        {
            return false;
        }
        if (!CheckInlayCondition(equip, gem))
        {
            return false;
        }

        return true;
    }

    protected override void Tick()
    {
        base.Tick();
        if (mRedCounter != null)
        {
            // Converts the frame time to milliseconds before adding it to the counter; when the
            // counter fires, red points are rebuilt and the counter is reset.
            uint delta = (uint)(Time.deltaTime * 1000);
            if (mRedCounter.IncCounter(delta))
            {
                RefreshRedPoint();
                mRedCounter.Reset(false);
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        mGemList.Clear();
        mGemList = null;

        mGemCellList.Clear();
        mGemCellList = null;

        mAllGemList.Clear();
        mAllGemList = null;

        IsShowRedPoint = null;
    }
}
