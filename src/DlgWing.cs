/*
 * Drives the wing training panel. OnShow rebuilds cellData from the UI wing list, taking each
 * wing's state from the host's wing info. InitWingDisPlayType then filters that list by display
 * type and loads the first unlocked wing through UIInit, which fills the labels, page nodes and
 * switch button. mCurSelWingID and mNowPage are shared by every handler: each button checks its
 * cost through HasCost and sends a wing op for the shown wing, while the public Set and effect
 * methods redraw the page or replay effects. OnShow must run before InitWingDisPlayType, because
 * the filter only removes cells from the list OnShow built.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training the host's wings: the wings on the left, the chosen one's stage, blessing and
/// attributes, upgraded on the upgrade page until they are full, then broken through on the
/// break page; the server's answers play their effects and tips. A trained wing is worn with the
/// switch button.
/// </summary>
public class DlgWing : DlgPanel
{
    public DlgScrollView _wingView;
    public UILabel _nameLabel;
    public UILabel _stageLabel;
    public UILabel _blessLabel;
    /// <summary>
    /// One label per attribute slot; ShowWing fills them in order from attrValue, and UpgradeBack
    /// replays an effect on one by index.
    /// </summary>
    public UILabel[] _attrLabels;
    public UILabel _goldLabel;
    public UILabel _limitLabel;
    public GameObject _upgradeNode;
    public GameObject _breakNode;
    public DlgButton _switchButton;
    public DlgButton _unlockButton;
    public DlgButton _trainButton;
    public DlgButton _breakButton;
    public GameObject _cellEffect;
    public GameObject _breakEffect;
    public GameObject _flyEffect;
    /// <summary>
    /// ShowMsgTip keeps exactly the tip at its index active.
    /// </summary>
    public GameObject[] _msgTips;

    /// <summary>
    /// One entry per listed wing; an index here equals the scroll cell index passed to
    /// OnWingCellCreate and OnWingCellSelect.
    /// </summary>
    public List<WingCell> cellData = new List<WingCell>();
    public bool FireEffect;
    /// <summary>
    /// Id of the wing on view; UIInit sets it, and the button handlers and the Set methods act on
    /// it.
    /// </summary>
    public int mCurSelWingID;
    /// <summary>
    /// A WING_STATE value held as an int that picks the page: locked shows the unlock button,
    /// upgrade and break show their nodes.
    /// </summary>
    public int mNowPage;

    // The stage of a broken-through wing, as the wings' info gives it (UEHostWing.SetWingInfo).
    private const int BROKEN_STAGE = 2;

    private WING_UI_TYPE mDisplayType = WING_UI_TYPE.All;

    /// <summary>
    /// The buttons are wired once here; their handlers read mCurSelWingID only when clicked.
    /// </summary>
    public override void OnInit()
    {
        base.OnInit();
        _switchButton.SetOnClickCallback(SwitchButtonOnClick);
        _unlockButton.SetOnClickCallback(UnlockButtonOnClick);
        _trainButton.SetOnClickCallback(TrainButtonOnClick);
        _breakButton.SetOnClickCallback(BreakButtonOnClick);
    }

    // A locked wing is activated for its activation item and money, once the host may unlock it;
    // below its level the tip names the level.
    private void UnlockButtonOnClick()
    {
        WING_UPGRADE_CONFIG conf = GetHostWing().GetUpgradeConfigByID(mCurSelWingID);
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig((uint)mCurSelWingID);
        // The level check comes first, so a low-level host gets only the level tip; with enough
        // level, a missing conf or a refused unlock sends nothing and shows no tip.
        if (wingConfig != null && UEGlobal.GetHostPlayer().Level < wingConfig.unlock_level)
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("OPERATE_NEED_LV"), wingConfig.unlock_level), DlgTipMan.MessageType.ERROR);
        }
        else if (conf != null && GetHostWing().CanWingUnlock((uint)mCurSelWingID) && HasCost(conf.active_need_item_id, conf.active_need_item_num, conf.active_need_money))
        {
            UEC2SCmd.CmdWingOp(UEGSC2SWingOp.OP_ACTIVATE, mCurSelWingID, 0);
        }
    }

    // Training takes the item of the wing's item index.
    private void TrainButtonOnClick()
    {
        WING_UPGRADE_CONFIG conf = GetHostWing().GetUpgradeConfigByID(mCurSelWingID);
        UEHostWing.WingInfo.UnLock unLock = GetHostWing().GetUnlockInfo(mCurSelWingID);
        // item_index picks the entry for the current training step; e.g. index 1 with three
        // entries uses the second, and an index of three or more sends nothing.
        if (conf != null && unLock != null && unLock.item_index < conf.up_req_item.Length)
        {
            WING_UPGRADE_CONFIG.UP_REQ_ITEM req = conf.up_req_item[unLock.item_index];
            if (HasCost((uint)req.up_req_item_tid, (int)req.up_req_item_num, 0))
            {
                UEC2SCmd.CmdWingOp(UEGSC2SWingOp.OP_TRAIN, mCurSelWingID, 0);
            }
        }
    }

    // The break takes the activation item and money.
    private void BreakButtonOnClick()
    {
        WING_UPGRADE_CONFIG conf = GetHostWing().GetUpgradeConfigByID(mCurSelWingID);
        if (conf != null && HasCost(conf.active_need_item_id, conf.active_need_item_num, conf.active_need_money))
        {
            // The break request goes out as OP_UPGRADE.
            UEC2SCmd.CmdWingOp(UEGSC2SWingOp.OP_UPGRADE, mCurSelWingID, 0);
        }
    }

    // The host holds the items and the money; otherwise the tip says which he lacks.
    public static bool HasCost(uint itemId, int itemNum, long money)
    {
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        // Items are checked only when itemNum is above zero, so a zero count skips the pack; a
        // missing pack set counts as lacking the items.
        if (itemNum > 0 && (packSet == null || packSet.GetItemNum(itemId, true) < itemNum))
        {
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_NOENOUGH_ITEM"), UEDataUtil.GetItemName(itemId)), DlgTipMan.MessageType.ERROR);
            return false;
        }
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        // Money is checked only once the items pass, and a missing treasure gives false; e.g.
        // (tid, 0, 500) rests on the money check alone.
        return treasure != null && treasure.CheckMoney(money, true);
    }

    // The chosen wing is worn.
    private void SwitchButtonOnClick()
    {
        GetHostWing().RequestWing(1, mCurSelWingID);
    }

    public void BreakSet(UEHostWing.WingInfo.UnLock unlockInfo)
    {
        // Forces the break page whatever unlockInfo.state holds, and leaves mCurSelWingID
        // unchanged.
        mNowPage = (int)WING_STATE.WING_STATE_BREAK;
        ShowWing(unlockInfo);
    }

    public void EffectFly(int bless)
    {
        // The blessing shown comes from the argument, not from unlock info, until the next
        // ShowWing.
        PlayEffect(_flyEffect);
        if (_blessLabel != null)
        {
            _blessLabel.text = bless.ToString();
        }
    }

    public void FireBreakEffect()
    {
        PlayEffect(_breakEffect);
    }

    public void FireCellTween()
    {
        PlayEffect(_cellEffect);
    }

    // The first wing that is not locked; the first wing when all are.
    public int GetFirstCanDo()
    {
        // States LOCKED, UPGRADE, OK give 1; the result is a cellData index, which callers map to
        // a wingID.
        for (int i = 0; i < cellData.Count; i++)
        {
            if (cellData[i].state != WING_STATE.WING_STATE_LOCKED)
            {
                return i;
            }
        }
        return 0;
    }

    // One cell a wing of the UI data, locked until the host's wing info says otherwise.
    public override void OnShow()
    {
        base.OnShow();

        // Clearing first undoes an earlier display-type filter; the order follows
        // UIDataUtil.GetLstWing, and a null list leaves no cells.
        cellData.Clear();
        List<UIDataWing> wings = UIDataUtil.GetLstWing();
        for (int i = 0; wings != null && i < wings.Count; i++)
        {
            WingCell cell = new WingCell();
            cell.wingID = (int)wings[i].tid;
            cell.name = wings[i].name;
            cell.uiData = wings[i];
            UEHostWing.WingInfo.UnLock unLock = GetHostWing() != null ? GetHostWing().GetUnlockInfo(cell.wingID) : null;
            cell.state = unLock == null ? WING_STATE.WING_STATE_LOCKED : unLock.state;
            cellData.Add(cell);
        }
    }

    public void InitWingDisPlayType(WING_UI_TYPE wing)
    {
        mDisplayType = wing;
        // Walking backwards keeps RemoveAt from skipping the next cell; All keeps every cell, and
        // a cell without uiData is kept. E.g. display types 1, 2, 1 filtered by 1 leave two cells.
        for (int i = cellData.Count - 1; i >= 0; i--)
        {
            if (wing != WING_UI_TYPE.All && cellData[i].uiData != null && cellData[i].uiData.disPlayType != (int)wing)
            {
                cellData.RemoveAt(i);
            }
        }
        UpdateLeftScroll();
        // With no cell left, nothing is chosen and the previous details stay on view.
        if (cellData.Count > 0)
        {
            UIInit(cellData[GetFirstCanDo()].wingID);
        }
    }

    public void OKSet(UEHostWing.WingInfo.UnLock unLock, bool worn)
    {
        UpdateLeftScroll();
        // Details are reloaded only for the worn wing or the one on view, so an answer about
        // another wing changes only the list.
        if (unLock != null && (worn || unLock.id == mCurSelWingID))
        {
            UIInit(unLock.id);
        }
    }

    public void RefreshGold()
    {
        UEHostTreasure ht = UEGlobal.GetHostTreasure();
        if (_goldLabel != null)
        {
            _goldLabel.text = ht == null ? "0" : ht.Money.ToString();
        }
    }

    public void SetLimitActiveShow(int id)
    {
        UEHostWing hostWing = GetHostWing();
        // Only the shown wing's label changes, and the time stamp appears as its raw number.
        if (_limitLabel != null && hostWing != null && id == mCurSelWingID)
        {
            _limitLabel.text = hostWing.GetActiveTimeStamp((uint)id).ToString();
        }
    }

    public void ShowMsgTip(int tipIndex)
    {
        // Exactly the tip at tipIndex is active; an out-of-range index such as -1 hides every tip.
        for (int i = 0; _msgTips != null && i < _msgTips.Length; i++)
        {
            _msgTips[i].SetActive(i == tipIndex);
        }
    }

    public void StopLoopEffect()
    {
        if (_breakEffect != null)
        {
            _breakEffect.SetActive(false);
        }
    }

    public void UIInit(int wingID)
    {
        // The id is stored first because UpdateSwitchBtn compares against it; missing unlock info
        // then means the locked page.
        mCurSelWingID = wingID;
        UEHostWing hostWing = GetHostWing();
        UEHostWing.WingInfo.UnLock unLock = hostWing != null ? hostWing.GetUnlockInfo(wingID) : null;
        mNowPage = unLock == null ? (int)WING_STATE.WING_STATE_LOCKED : (int)unLock.state;
        if (_nameLabel != null)
        {
            UIDataWing uiData = hostWing != null ? hostWing.GetWingUIData(wingID) : null;
            _nameLabel.text = uiData == null ? string.Empty : uiData.name;
        }
        ShowWing(unLock);
        UpdateSwitchBtn(wingID);
        RefreshGold();
    }

    public void UITweenPlay(int id, int tweenGroup)
    {
        if (id == mCurSelWingID)
        {
            PlayEffect(_cellEffect);
        }
    }

    public void UpdateLeftScroll()
    {
        if (_wingView != null)
        {
            _wingView.Init(cellData.Count, OnWingCellCreate, OnWingCellSelect);
            _wingView.UpdateView();
        }
    }

    public void UpdateSwitchBtn(int wingID)
    {
        UEHostWing hostWing = GetHostWing();
        if (_switchButton != null)
        {
            // Shown only for the wing on view, and only when the host wing says it can be called.
            _switchButton.gameObject.SetActive(wingID == mCurSelWingID && hostWing != null && hostWing.CanCurWingBeCalled(wingID));
        }
    }

    public void UpgradeBack(int openAttrIndex)
    {
        // An out-of-range index does nothing.
        if (_attrLabels != null && openAttrIndex >= 0 && openAttrIndex < _attrLabels.Length)
        {
            PlayEffect(_attrLabels[openAttrIndex].gameObject);
        }
    }

    public void UpgradeSet(UEHostWing.WingInfo.UnLock unLock)
    {
        // Forces the upgrade page, as BreakSet does for the break page.
        mNowPage = (int)WING_STATE.WING_STATE_UPGRADE;
        ShowWing(unLock);
    }

    private UEHostWing GetHostWing()
    {
        UEHostUser user = UEGlobal.GetHostUser();
        return user == null ? null : user.HostWing;
    }

    private void ShowWing(UEHostWing.WingInfo.UnLock unLock)
    {
        if (_upgradeNode != null)
        {
            _upgradeNode.SetActive(mNowPage == (int)WING_STATE.WING_STATE_UPGRADE);
        }
        if (_breakNode != null)
        {
            _breakNode.SetActive(mNowPage == (int)WING_STATE.WING_STATE_BREAK);
        }
        // The unlock button shows only on the locked page; all three parts follow mNowPage, not
        // unLock.state.
        _unlockButton.gameObject.SetActive(mNowPage == (int)WING_STATE.WING_STATE_LOCKED);
        if (_stageLabel != null)
        {
            // A wing in the OK state shows BROKEN_STAGE whatever its stage field holds; other
            // states show unLock.stage.
            _stageLabel.text = unLock == null ? string.Empty : (unLock.state == WING_STATE.WING_STATE_OK ? BROKEN_STAGE : unLock.stage).ToString();
        }
        if (_blessLabel != null)
        {
            _blessLabel.text = unLock == null ? string.Empty : unLock.bless.ToString();
        }
        for (int i = 0; _attrLabels != null && i < _attrLabels.Length; i++)
        {
            // Labels past the end of attrValue are blanked; e.g. two values and four labels leave
            // labels 2 and 3 empty.
            bool has = unLock != null && unLock.attrValue != null && i < unLock.attrValue.Length;
            _attrLabels[i].text = has ? unLock.attrValue[i].ToString() : string.Empty;
        }
    }

    private void PlayEffect(GameObject effect)
    {
        if (effect != null)
        {
            // Turning the object off and then on makes an already active effect go through
            // enabling again; a single SetActive(true) would leave it as it was.
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }

    private void OnWingCellCreate(DlgGridCell cell, int index)
    {
        // Component 0 is the name label; component 1 is the lock sprite, shown only for a locked
        // wing.
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite locked = cell.GetCellComponent<UISprite>(1);
        if (name != null)
        {
            name.text = cellData[index].name;
        }
        if (locked != null)
        {
            locked.gameObject.SetActive(cellData[index].state == WING_STATE.WING_STATE_LOCKED);
        }
    }

    private void OnWingCellSelect(DlgGridCell cell, int index)
    {
        // The cell index maps through cellData to a wing id before the details load.
        UIInit(cellData[index].wingID);
    }
}
