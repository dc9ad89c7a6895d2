/*
 * Runs the wing quenching panel. UpdateLeftScroll fills mCellData with the host's quenchable
 * wings, filtered by mDisplayType, and SelectWing shows the chosen wing's name and filled point
 * count. The quench button checks the cost and element-wing ownership before sending OP_QUENCH.
 * The result handed to OnWingQuenchReCmd is held in mUnconfirmed and shown until
 * OnWingQuenchResultConfirmCmd clears it and reselects the wing. CheckNeedToSave reports whether
 * such a result is still held, so a caller can keep the page open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quenching the host's wings: the wings that can be quenched on the left, the chosen one's name
/// and filled quench points; a quench result waits, shown, until the server confirms it, and
/// while it waits the page may not be left.
/// </summary>
public class DlgWingRefinement : DlgPanel
{
    /// <summary>
    /// The one follow-up value a caller passes to CheckNeedToSave.
    /// </summary>
    public enum NextOperationAfterGiveUpSaveResult
    {
        SwitchTab,
    }

    public DlgScrollView _wingView;
    public UILabel _nameLabel;
    public UILabel _pointLabel;
    public UILabel _resultLabel;
    public GameObject _saveTip;
    public DlgButton _quenchButton;
    public DlgButton _confirmButton;

    /// <summary>
    /// Rebuilt from the host wing on every UpdateLeftScroll; its indexes match the scroll cells.
    /// </summary>
    private List<WingCell> mCellData = new List<WingCell>();
    private WING_UI_TYPE mDisplayType = WING_UI_TYPE.All;
    private int mCurSelWingID;
    /// <summary>
    /// The quench result awaiting confirmation; a newer result replaces it, and the confirm answer
    /// clears it.
    /// </summary>
    private UEGSS2CWingQuenchRe mUnconfirmed;

    // A quench type's attribute, as the props rows name it.
    private static readonly string[] QUENCH_TYPE_NAMES = { "HOST_PROP_DMG_WATER", "HOST_PROP_DMG_FIRE", "HOST_PROP_DMG_WIND", "HOST_PROP_DMG_BRIGHT", "HOST_PROP_DMG_DARK" };

    public override void OnInit()
    {
        base.OnInit();
        _quenchButton.SetOnClickCallback(QuenchButtonOnClick);
        _confirmButton.SetOnClickCallback(ConfirmButtonOnClick);
    }

    // The chosen wing's next point is quenched for the fee and the item, while the host holds an
    // element wing item; the first again once all its points are filled.
    private void QuenchButtonOnClick()
    {
        UEHostWing hostWing = GetHostWing();
        WING_QUENCHING_CONFIG conf = UEDataUtil.GetWingQuenchingConfig((uint)mCurSelWingID);
        UEHostWing.WingInfo.UnLock unLock = hostWing.GetUnlockInfo(mCurSelWingID);
        // The cost is checked before element-wing ownership, so a host short on both sees only the
        // cost tip.
        if (conf == null || unLock == null || !DlgWing.HasCost((uint)conf.consumeItemTid, conf.consumeItemNum, conf.fee))
        {
            return;
        }
        if (!hostWing.DoesHostHaveAnyElementWing())
        {
            SPECIAL_ID_CONFIG special = UEDataUtil.GetSpecialIDConfig();
            // The tip names the first element wing item of the special id config.
            UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("EQUIP_NOENOUGH_ITEM"), UEDataUtil.GetItemName((uint)special.element_wing_tid[0])), DlgTipMan.MessageType.ERROR);
        }
        else if (hostWing.isWingCanQuenching(mCurSelWingID))
        {
            // E.g. 3 of 5 points filled sends 3; 5 of 5 sends 0, starting again at the first
            // point.
            int point = unLock.quench_point_conut < conf.quench_point_count ? unLock.quench_point_conut : 0;
            UEC2SCmd.CmdWingOp(UEGSC2SWingOp.OP_QUENCH, mCurSelWingID, point);
        }
    }

    // The waiting result is kept.
    private void ConfirmButtonOnClick()
    {
        if (mUnconfirmed != null)
        {
            // The confirm carries the held result's own wing and point, even if another wing is on
            // view now.
            UEC2SCmd.CmdWingOp(UEGSC2SWingOp.OP_QUENCH_CONFIRM, mUnconfirmed.wing_tid, mUnconfirmed.pointIndex);
        }
    }

    public bool CheckNeedToSave(NextOperationAfterGiveUpSaveResult switchTab, int firstLevelIndex, int secondLevelIndex)
    {
        // Only the held result decides the answer; the save tip is shown or hidden to match it.
        bool needToSave = mUnconfirmed != null;
        if (_saveTip != null)
        {
            _saveTip.SetActive(needToSave);
        }
        return needToSave;
    }

    // With selectFirst the first wing is chosen; the caller chooses one itself otherwise.
    public void InitWingDisPlayType(WING_UI_TYPE wing, bool selectFirst)
    {
        mDisplayType = wing;
        // The list is rebuilt with the new filter before the first entry is chosen.
        UpdateLeftScroll();
        if (selectFirst && mCellData.Count > 0)
        {
            SelectWing(mCellData[0].wingID);
        }
    }

    public void OnWingQuenchReCmd(UEGSS2CWingQuenchRe cmd)
    {
        // A second result before any confirm replaces the first; the host wing is handed the same
        // object.
        mUnconfirmed = cmd;
        UEHostWing hostWing = GetHostWing();
        if (hostWing != null)
        {
            hostWing.SetNeedToConfirmResult(cmd);
        }
        if (_resultLabel != null)
        {
            // cmd.type indexes QUENCH_TYPE_NAMES, so it must lie from 0 to 4; e.g. type 1 picks
            // the second key.
            _resultLabel.text = string.Format(UEGlobal.GetString("EQUIP_PROP_ADDON_INT"), UEGlobal.GetString(QUENCH_TYPE_NAMES[cmd.type]), cmd.value);
        }
    }

    public void OnWingQuenchResultConfirmCmd(UEGSS2CWingQuenchResultConfirmRe cmd)
    {
        mUnconfirmed = null;
        if (_resultLabel != null)
        {
            _resultLabel.text = string.Empty;
        }
        if (_saveTip != null)
        {
            _saveTip.SetActive(false);
        }
        // Reselecting refreshes the point count of the confirmed wing.
        SelectWing(cmd.wing_tid);
    }

    public void SelectWing(int curSelWingID)
    {
        mCurSelWingID = curSelWingID;
        UEHostWing hostWing = GetHostWing();
        UIDataWing uiData = hostWing != null ? hostWing.GetWingUIData(curSelWingID) : null;
        UEHostWing.WingInfo.UnLock unLock = hostWing != null ? hostWing.GetUnlockInfo(curSelWingID) : null;
        if (_nameLabel != null)
        {
            _nameLabel.text = uiData == null ? string.Empty : uiData.name;
        }
        if (_pointLabel != null)
        {
            _pointLabel.text = unLock == null ? "0" : unLock.quench_point_conut.ToString();
        }
        // FindIndex gives -1 for a wing filtered out of the list; the labels still show that wing,
        // but the scroll selection stays as it was.
        int index = mCellData.FindIndex(delegate(WingCell c) { return c.wingID == curSelWingID; });
        if (_wingView != null && index >= 0)
        {
            _wingView.SelectCell(index, false);
        }
    }

    public void UpdateLeftScroll()
    {
        UEHostWing hostWing = GetHostWing();
        // A fresh list on each call, empty when there is no host wing.
        mCellData = hostWing != null ? hostWing.GetAllCanQuenchingCellData() : new List<WingCell>();
        if (mDisplayType != WING_UI_TYPE.All)
        {
            // Wings of another UI type are dropped unless the filter is All.
            mCellData.RemoveAll(delegate(WingCell c) { return hostWing.GetWingUIType(c.wingID) != mDisplayType; });
        }
        if (_wingView != null)
        {
            _wingView.Init(mCellData.Count, OnWingCellCreate, OnWingCellSelect);
            _wingView.UpdateView();
        }
    }

    private UEHostWing GetHostWing()
    {
        UEHostUser user = UEGlobal.GetHostUser();
        return user == null ? null : user.HostWing;
    }

    private void OnWingCellCreate(DlgGridCell cell, int index)
    {
        UEHostWing hostWing = GetHostWing();
        UIDataWing uiData = hostWing != null ? hostWing.GetWingUIData(mCellData[index].wingID) : null;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = uiData == null ? string.Empty : uiData.name;
        }
    }

    private void OnWingCellSelect(DlgGridCell cell, int index)
    {
        SelectWing(mCellData[index].wingID);
    }
}
