/*
 * Drives the equipment reinforce panel: a grid of the host's equipment slots, three attribute
 * rows, ten stars, and the material, money and success-rate readouts. OnInit builds the grids
 * through cell callbacks, wires the buttons and picks the first occupied slot. Clicking a cell
 * stores _curSelectIndex, and UpdateDetailInfo loads _curEquipItem and fills the centre panel from
 * it. ReinforceBtnClick checks the level cap and material count before it sends the request, and
 * ReinforceSucess or ReinforceFail reacts to the outcome with tweens whose finish callbacks update
 * the attribute rows. Tick rechecks red points on a 500 ms counter and steps the row animations
 * while needTcik is set.
 */
using UnityEngine;

public class DlgEquipReinforce : DlgPanel
{
    public DlgButton _buyBtn;
    public UIPlayTween _playTween1;
    public UIPlayTween _playTween2;
    public UIPlayTween _playTween3;
    public UIPlayTween _playTween4;
    /// <summary>
    /// One row object per attribute grid cell, indexed by cell index, created and bound by
    /// CreateAttribute.
    /// </summary>
    private DlgEquipReinforceAttribute[] ReinforceAttris = new DlgEquipReinforceAttribute[3];
    public DlgGridView _attributeGrid;
    public GameObject _centerInfo;
    public string _nameSucessEffect;
    public Transform _nameEffectNode;
    public UILabel _nameLabel;
    public UILabel _needMoneyLabel;
    public UILabel _needNumLabel;
    public GameObject _noEquipTip;
    public UILabel _currentReinforceLv;
    public DlgButton _itemBtn;
    public UILabel _nextReinforceLv;
    public UILabel _probability;
    public DlgButton _reinforceBtn;
    public DlgGridView _starView;
    /// <summary>
    /// Ten star sprites and their effect anchors, filled by CreateStar and indexed by star position
    /// 0–9 in UpDateStar and ReinforceSucess.
    /// </summary>
    private UISprite[] StarArray = new UISprite[10];
    private Transform[] StarEffectNode = new Transform[10];
    public string _starSucessEffect;
    public UILabel _haveNumLabel;
    public DlgInventoryItem _dlgIvtrItem;
    private UEIvtrEquip _curEquipItem;
    /// <summary>
    /// -1 means no slot is selected. OnClickItemCell compares against it, so clicking the slot that
    /// is already selected does nothing.
    /// </summary>
    private int _curSelectIndex = -1;
    /// <summary>
    /// Sprite names, one per tier of ten reinforce levels, indexed by level / 10. The last entry is
    /// used when every star is shown as full.
    /// </summary>
    private string[] StarSp = new string[12];
    /// <summary>
    /// timeCount and needTcik drive the attribute row animation in Tick; SucessTween sets needTcik
    /// and clears timeCount.
    /// </summary>
    private float timeCount;
    private bool needTcik;
    private UEInventory bagPack;
    /// <summary>
    /// Throttles CheckRedPoint to the 500 ms period set in OnInit.
    /// </summary>
    private UECounter mCounter;
    private const int MAX_ATTRI_NUM = 3;
    public const int MAX_STAR_NUM = 10;
    private bool centerInfoVisible;
    private const float detailTime = 0f;
    public DlgSimpleGridView _equipGridView;
    /// <summary>
    /// UpdateNeed shows exactly one of NormalCon and UpperlimitCon, and it tolerates either being
    /// unset.
    /// </summary>
    public GameObject NormalCon;
    public GameObject UpperlimitCon;

    /// <summary>
    /// Cell callback for the attribute grid. The row object is created only once, but its labels
    /// are rebound to the cell's component slots 0–2 on every call, and the next label's starting
    /// local position is kept in nextLabelPos.
    /// </summary>
    private void CreateAttribute(DlgGridCell cell, int index)
    {
        if (this.ReinforceAttris[index] == null)
        {
            this.ReinforceAttris[index] = new DlgEquipReinforceAttribute();
        }
        this.ReinforceAttris[index]._attributeCon = cell.gameObject;
        this.ReinforceAttris[index]._attriBaseLabel = cell.GetCellComponent<UILabel>(0);
        this.ReinforceAttris[index]._attriAddCurrLabel = cell.GetCellComponent<UILabel>(1);
        this.ReinforceAttris[index]._attriNextLabel = cell.GetCellComponent<UILabel>(2);
        this.ReinforceAttris[index].nextLabelPos = this.ReinforceAttris[index]._attriNextLabel.transform.localPosition;
    }

    /// <summary>
    /// Cell callback for the star grid: the sprite sits on the cell itself, and the effect anchor
    /// is the cell's component slot 0.
    /// </summary>
    private void CreateStar(DlgGridCell cell, int index)
    {
        this.StarArray[index] = cell.GetComponent<UISprite>();
        this.StarEffectNode[index] = cell.GetCellComponent<Transform>(0);
    }

    public void BuyBtnClick()
    {
        DlgGeneralItemBuy itemBuy = UEGlobal.GetUIMan().OpenDialog<DlgGeneralItemBuy>(false);
        // The required material's template id is passed to the purchase dialog only when it is
        // positive; otherwise the dialog opens without item data.
        if ((itemBuy != null) && (this._curEquipItem.EquipProp.reinforceNeedTid > 0))
        {
            itemBuy.InitData(this._curEquipItem.EquipProp.reinforceNeedTid, -1);
        }
    }

    /// <summary>
    /// Marks each equipment cell that could be reinforced right now. A red point needs all three of
    /// these: the item is below its max reinforce level, the pack holds at least the needed
    /// material count, and the money check passes. Example: level 4 of 10, need 3, have 5, money
    /// enough gives a red point; with only 2 in the pack the point is hidden.
    /// </summary>
    private void CheckRedPoint()
    {
        if ((this._equipGridView != null) && (this.bagPack != null))
        {
            UEInventory hostEquipment = UEGlobal.GetHostEquipment();
            // The loop stops at the equipment size or at 10 slots, whichever is smaller; slots
            // with no cell or no item are left unchanged.
            for (int count = (hostEquipment == null) ? 0 : hostEquipment.GetSize(), i = 0; (i < count) && (i < 10); i++)
            {
                UEIvtrEquip item = hostEquipment.GetItem(i, false) as UEIvtrEquip;
                DlgGridCell cell = this._equipGridView.GetCell(i);
                if ((cell != null) && (item != null))
                {
                    int itemTotalNum = this.bagPack.GetItemTotalNum(item.EquipProp.reinforceNeedTid);
                    int needCount = (int) item.EquipProp.reinforceNeedCount;
                    bool hasMoney = false;
                    // Without a treasure object hasMoney stays false, so no red point is shown.
                    if (UEGlobal.GetHostTreasure() != null)
                    {
                        hasMoney = UEGlobal.GetHostTreasure().CheckMoney(item.EquipProp.reinforceNeedMoney, false);
                    }
                    if (((item.EquipProp.reinforceLv < item.EquipProp.reinforceMaxLv) && (needCount <= itemTotalNum)) && hasMoney)
                    {
                        cell.ShowRedPoint(true, DlgButton.RedPointType.Red);
                    }
                    else
                    {
                        cell.ShowRedPoint(false, DlgButton.RedPointType.Red);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finish callback of _playTween3 after a failure; it returns each row's next-value label to
    /// its resting state.
    /// </summary>
    private void FailTween()
    {
        for (int i = 0; i < 3; i++)
        {
            this.ReinforceAttris[i].ResetAttriNextLabel();
        }
    }

    private void ProChangeTween()
    {
    }

    private void HideCenterInfo()
    {
        this._centerInfo.SetActive(false);
    }

    public void ItemBtnClick()
    {
        // The hover appears only for a selected item that names a positive material id.
        if ((this._curEquipItem != null) && (this._curEquipItem.EquipProp.reinforceNeedTid > 0))
        {
            UIUtility.ShowIvtrItemHover(this._curEquipItem.EquipProp.reinforceNeedTid, DlgEquipHover.From.Other);
        }
    }

    /// <summary>
    /// StarSp, bagPack and the star and attribute grids are all set up before the equipment grid's
    /// UpdateView. Selecting a cell leads through UpdateDetailInfo into UpDateStar and UpdateNeed,
    /// which read all of them.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        this.mCounter = new UECounter();
        this.mCounter.period = 500;
        this.mCounter.pause = false;
        this.StarSp[0] = "Common_Star_Green";
        this.StarSp[1] = "Common_Star_Blue";
        this.StarSp[2] = "Common_Star_Purple";
        this.StarSp[3] = "Common_Star_Gold";
        this.StarSp[4] = "Common_Star_Green1";
        this.StarSp[5] = "Common_Star_Blue1";
        this.StarSp[6] = "Common_Star_Purple1";
        this.StarSp[7] = "Common_Star_Gold1";
        this.StarSp[8] = "Common_Star_Green2";
        this.StarSp[9] = "Common_Star_Blue2";
        this.StarSp[10] = "Common_Star_Purple2";
        this.StarSp[11] = "Common_Star_Gold2";
        this.bagPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        // resetOnPlay makes every success or failure replay its tween from the start instead of
        // continuing a finished one.
        this._playTween2.resetOnPlay = true;
        this._playTween3.resetOnPlay = true;
        this._attributeGrid.Init(3, new DlgGridViewBase.DelegateCellEvent(this.CreateAttribute), null);
        this._attributeGrid.UpdateView(-1);
        this._starView.Init(10, new DlgGridViewBase.DelegateCellEvent(this.CreateStar), null);
        this._starView.UpdateView(-1);
        this._equipGridView.Init(new DlgGridViewBase.DelegateCellEvent(this.OnCreateItemCell), new DlgGridViewBase.DelegateCellEvent(this.OnClickItemCell));
        this._reinforceBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.ReinforceBtnClick));
        this._itemBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.ItemBtnClick));
        this._buyBtn.SetOnClickCallback(new DlgButton.ButtonDelegate(this.BuyBtnClick));
        // Opens on the first occupied slot so the centre panel has an item to show.
        this._equipGridView.UpdateView(this.GetFirstEquipIndex());
        // Sets the red points at once instead of waiting for the first 500 ms tick.
        this.CheckRedPoint();
    }

    // The first slot that holds an equipment, else the first slot.
    private int GetFirstEquipIndex()
    {
        UEInventory hostEquipment = UEGlobal.GetHostEquipment();
        for (int i = 0; (hostEquipment != null) && (i < this._equipGridView.GetCellCount()); i++)
        {
            if (hostEquipment.GetItem(i, false) != null)
            {
                return i;
            }
        }
        return 0;
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // str must be an integer string, since int.Parse throws FormatException otherwise. The
        // number reaches the equipment grid's UpdateView through ShowEquipByType.
        int type = int.Parse(str);
        this.ShowEquipByType(type);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the arrays so later callbacks cannot reach the released row, star and sprite
        // data.
        this.ReinforceAttris = null;
        this.StarArray = null;
        this.StarEffectNode = null;
        this.StarSp = null;
    }

    private void OnClickItemCell(DlgGridCell item, int index)
    {
        if (this._curSelectIndex != index)
        {
            DlgInventoryItem component = item.GetComponent<DlgInventoryItem>();
            if (component != null)
            {
                // The no-equipment tip follows the clicked slot's state, before the detail panel
                // is refreshed.
                if (component.IvtrSlotState == DlgInventoryItem.State.Empty)
                {
                    this._noEquipTip.SetActive(true);
                }
                else
                {
                    this._noEquipTip.SetActive(false);
                }
            }
            this._curSelectIndex = index;
            this.UpdateDetailInfo();
        }
    }

    /// <summary>
    /// Binds each equipment cell to the host equipment item at the same index, marking it Empty
    /// when the slot holds nothing. If host equipment is unavailable, the cell is left untouched.
    /// </summary>
    private void OnCreateItemCell(DlgGridCell cell, int index)
    {
        UEIvtrItem item = null;
        DlgInventoryItem item2 = null;
        UEInventory hostEquipment = UEGlobal.GetHostEquipment();
        if (hostEquipment != null)
        {
            item = hostEquipment.GetItem(index, false);
            item2 = cell.GetComponent<DlgInventoryItem>();
            if (item2 != null)
            {
                if (item == null)
                {
                    item2.SetItem(index, DlgInventoryItem.State.Empty, null);
                }
                else
                {
                    item2.SetItem(index, DlgInventoryItem.State.Occupied, item);
                }
            }
        }
    }

    public void PlayTween3()
    {
        // Resets tween group 3 on the name label's object and then replays it from the start.
        UEUITools.ResetTween(this._nameLabel.transform.gameObject, 3, true, false);
        UEUITools.PlayTween(this._nameLabel, 3, true, null, false);
    }

    private void ReinforceBtnClick()
    {
        // Acts only when a valid slot is selected. At max level it explains the cap; with enough
        // material it sends the request; otherwise it names the missing material.
        if ((this._curSelectIndex >= 0) && (this._curSelectIndex < this._equipGridView.GetCellCount()))
        {
            int itemTotalNum = this.bagPack.GetItemTotalNum(this._curEquipItem.EquipProp.reinforceNeedTid);
            int needCount = (int) this._curEquipItem.EquipProp.reinforceNeedCount;
            string nameByID = UEGlobal.GetDataMan().GetNameByID(ID_SPACE.ID_SPACE_ESSENCE, this._curEquipItem.EquipProp.reinforceNeedTid);
            if (this._curEquipItem.EquipProp.reinforceLv >= this._curEquipItem.EquipProp.reinforceMaxLv)
            {
                ENHANCE_LEVEL_LIMIT_CONFIG enhanceLevelConfig = UEDataUtil.GetEnhanceLevelConfig();
                if (enhanceLevelConfig != null)
                {
                    int hostPlayerLevel = UEGlobal.GetHostPlayerLevel();
                    int unlockLevel = 0;
                    // Finds the first index whose level_limit value is above the item's current
                    // max reinforce level, and uses that index as the player level that unlocks
                    // further reinforcing. Example: level_limit {0, 10, 10, 20} and a max of 10
                    // give 3. A result of 0, or one above the player level limit, falls back to
                    // the plain max-level message.
                    for (int i = 0; i < enhanceLevelConfig.level_limit.Length; i++)
                    {
                        if (enhanceLevelConfig.level_limit[i] > this._curEquipItem.EquipProp.reinforceMaxLv)
                        {
                            unlockLevel = i;
                            break;
                        }
                    }
                    int maxLevelLimit = UEGlobal.GetPlayerMaxLevelLimit();
                    if ((unlockLevel > 0) && (unlockLevel <= maxLevelLimit))
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_PLAYER_MAXLEVEL", new object[0]), new object[] { unlockLevel }), DlgTipMan.MessageType.ERROR, false);
                    }
                    else
                    {
                        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_MAXLEVEL", new object[0]), DlgTipMan.MessageType.ERROR, false);
                    }
                }
            }
            else if (needCount <= itemTotalNum)
            {
                DlgGridCell cell = this._equipGridView.GetCell(this._curSelectIndex);
                DlgInventoryItem component = cell.GetComponent<DlgInventoryItem>();
                if (component != null)
                {
                    UEIvtrItem ivtrItem = component.IvtrItem;
                    if (ivtrItem != null)
                    {
                        // The request carries the selected slot index as a ushort and the template
                        // id of the item bound to that cell.
                        UEC2SCmd.UEGSC2SReinforce((ushort) this._curSelectIndex, (int) ivtrItem.Tid);
                    }
                }
            }
            else
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_NOENOUGH_ITEM", new object[0]), new object[] { nameByID }), DlgTipMan.MessageType.ERROR, false);
            }
        }
    }

    public void ReinforceFail(ushort itemIndex)
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_REINFORCE_FAIL", new object[0]), DlgTipMan.MessageType.ERROR, false);
        // Cost labels are refreshed from the currently selected item even when the failure belongs
        // to another slot; the fail animation runs only for the selected slot.
        this.UpdateNeed();
        if (itemIndex == this._curSelectIndex)
        {
            this.SetPlayTweenFinish(this._playTween3, new EventDelegate.Callback(this.FailTween));
            this._playTween3.Play(true, false, false);
            int index = this.UpDateStar(this._curEquipItem.EquipProp.reinforceLv);
        }
    }

    public void ReinforceSucess(ushort itemIndex)
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("EQUIP_REINFORCE_SUCCESS", new object[0]), DlgTipMan.MessageType.SUCCES, false);
        // Level, stars and attribute values are read from _curEquipItem, so they show whatever
        // that item object holds when this runs.
        this.UpdateNeed();
        if ((itemIndex == this._curSelectIndex) && (this._curEquipItem != null))
        {
            this._currentReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV", new object[0]), new object[] { this._curEquipItem.EquipProp.reinforceLv, this._curEquipItem.EquipProp.reinforceMaxLv });
            // The next level is clamped to the max: level 9 of 10 gives 10, and level 10 of 10
            // also gives 10.
            int num = ((this._curEquipItem.EquipProp.reinforceLv + 1) >= this._curEquipItem.EquipProp.reinforceMaxLv) ? this._curEquipItem.EquipProp.reinforceMaxLv : (this._curEquipItem.EquipProp.reinforceLv + 1);
            this._nextReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV", new object[0]), new object[] { num, this._curEquipItem.EquipProp.reinforceMaxLv });
            for (int i = 0; i < 3; i++)
            {
                // The rows first animate toward the current ratio; SucessTween, called when
                // _playTween2 finishes, then loads the next-level ratio into them.
                this.ReinforceAttris[i].AddReinforceNum(this._curEquipItem, this._curEquipItem.EquipProp.reinforceRatioChanged);
                this.ReinforceAttris[i]._needTick = true;
            }
            this.SetPlayTweenFinish(this._playTween2, new EventDelegate.Callback(this.SucessTween));
            this._playTween2.Play(true, false, false);
            int index = this.UpDateStar(this._curEquipItem.EquipProp.reinforceLv);
            // The star effect plays on the star that UpDateStar pulses, for example star 3 at
            // level 23 or star 0 at level 30.
            UEGlobal.AddUIEffect(this._starSucessEffect, this.StarEffectNode[index], null, null, -1);
            DlgGridCell cell = this._equipGridView.GetCell(this._curSelectIndex);
            if (cell != null)
            {
                Transform cellComponent = cell.GetCellComponent<Transform>(0);
                if (cellComponent != null)
                {
                    UEGlobal.AddUIEffect(this._nameSucessEffect, cellComponent, null, null, -1);
                }
                // Rebinds the cell so its inventory display shows the item's new reinforce state.
                cell.GetComponent<DlgInventoryItem>().SetItem(this._curEquipItem, -1);
            }
        }
    }

    /// <summary>
    /// Fills the cost labels in the same way as UpdateNeed's normal branch, without switching
    /// containers or touching the success rate. The buy button shows, and the needed count turns
    /// red, only when the pack holds fewer than needed.
    /// </summary>
    public void RefreshCostNum()
    {
        int itemTotalNum = this.bagPack.GetItemTotalNum(this._curEquipItem.EquipProp.reinforceNeedTid);
        int needCount = (int) this._curEquipItem.EquipProp.reinforceNeedCount;
        int needMoney = (int) this._curEquipItem.EquipProp.reinforceNeedMoney;
        if (itemTotalNum >= needCount)
        {
            this._buyBtn.gameObject.SetActive(false);
            this._needNumLabel.color = Color.green;
        }
        else
        {
            this._buyBtn.gameObject.SetActive(true);
            this._needNumLabel.color = Color.red;
        }
        this._needNumLabel.text = needCount.ToString();
        this._needMoneyLabel.text = needMoney.ToString();
        this._haveNumLabel.text = itemTotalNum.ToString();
    }

    public void ShowEquipByType(int type)
    {
        this._equipGridView.UpdateView(type);
    }

    private void ShowCenterInfo()
    {
        this._centerInfo.SetActive(true);
    }

    private void SetPlayTweenFinish(UIPlayTween pt, EventDelegate.Callback callBack)
    {
        // Clearing first means a tween reused for several outcomes, such as _playTween1 for show
        // and hide, fires only the latest callback.
        pt.onFinished.Clear();
        EventDelegate item = new EventDelegate(callBack);
        pt.onFinished.Add(item);
    }

    private void SucessTween()
    {
        // Restarts the Tick-driven row animation; each row gets the next-level ratio and its next
        // label is reset for the new values.
        this.needTcik = true;
        this.timeCount = 0f;
        for (int i = 0; i < 3; i++)
        {
            this.ReinforceAttris[i].SetNextAttribute(this._curEquipItem, this._curEquipItem.EquipProp.nextRefinforceRatioChanged);
            this.ReinforceAttris[i].ResetAttriNextLabel();
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // Converts frame time to milliseconds for the counter. The counter is reset after it fires
        // so red points update about every 500 ms.
        if ((this.mCounter != null) && this.mCounter.IncCounter((uint) (Time.deltaTime * 1000f)))
        {
            this.CheckRedPoint();
            this.mCounter.Reset(false);
        }
        if (this.needTcik)
        {
            this.timeCount += Time.deltaTime;
            if (this.timeCount >= 0f)
            {
                // needTcik stays true only while at least one row still has _needTick set, so the
                // loop ends once every row has finished.
                this.needTcik = false;
                for (int i = 0; i < 3; i++)
                {
                    if (this.ReinforceAttris[i]._needTick)
                    {
                        this.needTcik = true;
                        this.ReinforceAttris[i].Tick();
                    }
                }
            }
        }
    }

    public void UpdateDetailInfo()
    {
        // An invalid index or an empty slot plays _playTween1 backward, with HideCenterInfo as its
        // finish callback, but only when the centre panel is visible.
        if ((this._curSelectIndex < 0) || (this._curSelectIndex >= this._equipGridView.GetCellCount()))
        {
            if (this._centerInfo.activeSelf)
            {
                this.SetPlayTweenFinish(this._playTween1, new EventDelegate.Callback(this.HideCenterInfo));
                this._playTween1.StopAll(false);
                this._playTween1.ResetTween(false, false, false);
                this._playTween1.Play(false, false, false);
            }
        }
        else
        {
            DlgGridCell cell = this._equipGridView.GetCell(this._curSelectIndex);
            DlgInventoryItem component = cell.GetComponent<DlgInventoryItem>();
            if ((component == null) || (component.IvtrItem == null))
            {
                if (this._centerInfo.activeSelf)
                {
                    this.SetPlayTweenFinish(this._playTween1, new EventDelegate.Callback(this.HideCenterInfo));
                    this._playTween1.StopAll(false);
                    this._playTween1.ResetTween(false, false, false);
                    this._playTween1.Play(false, false, false);
                }
            }
            else
            {
                // The cell's item is taken as equipment, and every later step reads _curEquipItem.
                this._curEquipItem = component.IvtrItem as UEIvtrEquip;
                this._starView.UpdateView(-1);
                this._nameLabel.color = UEUtility.GetQualityColor32(this._curEquipItem.Quality);
                this._nameLabel.text = this._curEquipItem.Name;
                this.UpDateStar(this._curEquipItem.EquipProp.reinforceLv);
                this._currentReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV", new object[0]), new object[] { this._curEquipItem.EquipProp.reinforceLv, this._curEquipItem.EquipProp.reinforceMaxLv });
                int num = ((this._curEquipItem.EquipProp.reinforceLv + 1) >= this._curEquipItem.EquipProp.reinforceMaxLv) ? this._curEquipItem.EquipProp.reinforceMaxLv : (this._curEquipItem.EquipProp.reinforceLv + 1);
                this._nextReinforceLv.text = string.Format(UEGlobal.GetString("EQUIP_REINFORCE_LV", new object[0]), new object[] { num, this._curEquipItem.EquipProp.reinforceMaxLv });
                // All three rows are hidden first. The first three positive stats in the fixed
                // order damage, defence, HP, hit, dodge then claim rows in turn. Example: with
                // defence 0 and the rest positive, damage, HP and hit are shown and dodge is
                // dropped.
                for (int i = 0; i < 3; i++)
                {
                    this.ReinforceAttris[i]._attributeCon.SetActive(false);
                }
                int index = 0;
                float reinforceRatioChanged = this._curEquipItem.EquipProp.reinforceRatioChanged;
                float nextRefinforceRatioChanged = this._curEquipItem.EquipProp.nextRefinforceRatioChanged;
                UEIvtrEquip.ENHANCE_PROPERTY equipProp = this._curEquipItem.EquipProp;
                if ((equipProp.damageMax > 0) && (index < 3))
                {
                    this.ReinforceAttris[index].SetInfo(this._curEquipItem, IVTR_BASE_PROP.DMAGE, reinforceRatioChanged, nextRefinforceRatioChanged);
                    index++;
                }
                if ((equipProp.defence > 0) && (index < 3))
                {
                    this.ReinforceAttris[index].SetInfo(this._curEquipItem, IVTR_BASE_PROP.DEFENCE, reinforceRatioChanged, nextRefinforceRatioChanged);
                    index++;
                }
                if ((equipProp.hpAdded > 0) && (index < 3))
                {
                    this.ReinforceAttris[index].SetInfo(this._curEquipItem, IVTR_BASE_PROP.HP, reinforceRatioChanged, nextRefinforceRatioChanged);
                    index++;
                }
                if ((equipProp.hit > 0) && (index < 3))
                {
                    this.ReinforceAttris[index].SetInfo(this._curEquipItem, IVTR_BASE_PROP.HIT, reinforceRatioChanged, nextRefinforceRatioChanged);
                    index++;
                }
                if ((equipProp.dodge > 0) && (index < 3))
                {
                    this.ReinforceAttris[index].SetInfo(this._curEquipItem, IVTR_BASE_PROP.DODGE, reinforceRatioChanged, nextRefinforceRatioChanged);
                    index++;
                }
                this.UpdateNeed();
                if (!this._centerInfo.activeSelf)
                {
                    this._centerInfo.SetActive(true);
                }
                // onFinished is cleared so that a HideCenterInfo callback left over from an
                // earlier backward play cannot hide the panel after this forward play.
                this._playTween1.StopAll(false);
                this._playTween1.onFinished.Clear();
                this._playTween1.Play(true, false, false);
            }
        }
    }

    private int UpDateStar(int level)
    {
        int index = 0;
        // Ten levels per sprite tier. Level 0 gives tier 0 and lights star 0. Level 23 gives tier
        // 2, with stars 0–3 on the tier-2 sprite, star 3 pulsing, and stars 4–9 on the tier-1
        // sprite. The return value is the pulsing star: 3 for level 23, or 0 when level is a
        // multiple of ten.
        int num2 = level / 10;
        int num3 = level % 10;
        index = num3;
        // A tier past the end of StarSp, or a next ratio of 0, shows all ten stars with the last
        // sprite, full alpha and no pulse, and returns 0.
        if ((num2 >= this.StarSp.Length) || (this._curEquipItem.EquipProp.nextReinforceRatio == 0f))
        {
            for (int i = 0; i < 10; i++)
            {
                this.StarArray[i].gameObject.SetActive(true);
                UEUITools.SetSpriteName(this.StarArray[i], this.StarSp[this.StarSp.Length - 1], UEUITools.SpriteSetType.None);
                TweenAlpha component = this.StarArray[i].gameObject.GetComponent<TweenAlpha>();
                if (component != null)
                {
                    component.enabled = false;
                    this.StarArray[i].alpha = 1f;
                }
            }
            return 0;
        }
        for (int j = 0; j < 10; j++)
        {
            // Each star's alpha tween is stopped and its alpha set to 1 before the pulse is
            // reassigned, so only one star pulses.
            TweenAlpha alpha2 = this.StarArray[j].gameObject.GetComponent<TweenAlpha>();
            if (alpha2 != null)
            {
                alpha2.enabled = false;
                this.StarArray[j].alpha = 1f;
            }
            if (j > num3)
            {
                // Tier 0 has no lower sprite, so the stars above the current one are hidden: level
                // 5 shows stars 0–5 only.
                if (num2 == 0)
                {
                    this.StarArray[j].gameObject.SetActive(false);
                    continue;
                }
                this.StarArray[j].gameObject.SetActive(true);
                UEUITools.SetSpriteName(this.StarArray[j], this.StarSp[num2 - 1], UEUITools.SpriteSetType.None);
                continue;
            }
            this.StarArray[j].gameObject.SetActive(true);
            if ((alpha2 != null) && (j == num3))
            {
                alpha2.enabled = true;
            }
            UEUITools.SetSpriteName(this.StarArray[j], this.StarSp[num2], UEUITools.SpriteSetType.None);
        }
        return index;
    }

    private void UpdateNeed()
    {
        // A next ratio of 0 switches to the upper-limit container, and the cost and probability
        // labels are left as they were.
        if (this._curEquipItem.EquipProp.nextReinforceRatio == 0f)
        {
            if (this.NormalCon != null)
            {
                this.NormalCon.SetActive(false);
            }
            if (this.UpperlimitCon != null)
            {
                this.UpperlimitCon.SetActive(true);
            }
        }
        else
        {
            if (this.NormalCon != null)
            {
                this.NormalCon.SetActive(true);
            }
            if (this.UpperlimitCon != null)
            {
                this.UpperlimitCon.SetActive(false);
            }
            if (this._dlgIvtrItem != null)
            {
                this._dlgIvtrItem.SetItem(this._curEquipItem.EquipProp.reinforceNeedTid, -1);
            }
            // The buy button shows, and the needed count is red, when the pack has fewer than
            // needed: need 3 with 2 held gives red.
            int itemTotalNum = this.bagPack.GetItemTotalNum(this._curEquipItem.EquipProp.reinforceNeedTid);
            string str = itemTotalNum.ToString();
            int needCount = (int) this._curEquipItem.EquipProp.reinforceNeedCount;
            int needMoney = (int) this._curEquipItem.EquipProp.reinforceNeedMoney;
            if (itemTotalNum >= needCount)
            {
                this._buyBtn.gameObject.SetActive(false);
                this._needNumLabel.color = Color.green;
            }
            else
            {
                this._buyBtn.gameObject.SetActive(true);
                this._needNumLabel.color = Color.red;
            }
            this._needNumLabel.text = needCount.ToString();
            this._needMoneyLabel.text = needMoney.ToString();
            this._haveNumLabel.text = str.ToString();
            string text = this._probability.text;
            // The success ratio is shown as a percentage, so 0.5 gives "50%". _playTween4 replays
            // only when the text differs from the previous value.
            this._probability.text = (this._curEquipItem.EquipProp.reinforceSucRatio * 100f) + "%";
            if (text != this._probability.text)
            {
                this._playTween4.resetOnPlay = true;
                this._playTween4.Play(true, true, false);
            }
        }
    }
}
