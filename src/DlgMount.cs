/*
 * Lists the host's mounts in a scroll view and shows details of the chosen one. OnShow takes the
 * mount ids from UEHostMount into mMountIds, sizes the view from them and selects the first; the
 * cell callbacks index that same list, so it must not change between OnShow and those callbacks.
 * Select stores mSelectMountID, which the ride button and RefreshItemNum read later. Riding sends
 * a request only for an unlocked mount, and the cultivate button opens the shared cultivation
 * dialog in its mount mode.
 */
using System.Collections.Generic;

/// <summary>
/// The host's mounts: one cell a mount, a lock on those not unlocked; the chosen one's name, level,
/// active stage of its most, and how many of the item that unlocks it the host holds of those it
/// needs.
/// </summary>
public class DlgMount : DlgPanel
{
    public DlgScrollView _mountView;
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _stageLabel;
    public UILabel _itemNumLabel;
    public DlgButton _rideButton;
    public DlgButton _cultivateButton;

    private List<int> mMountIds = new List<int>();
    /// <summary>
    /// Zero until a mount is selected; ids are kept as int in mMountIds and cast to uint here.
    /// </summary>
    private uint mSelectMountID;

    public override void OnInit()
    {
        base.OnInit();
        if (_rideButton != null)
        {
            _rideButton.SetOnClickCallback(OnRideClick);
        }
        if (_cultivateButton != null)
        {
            _cultivateButton.SetOnClickCallback(OnCultivateClick);
        }
    }

    // The mounts' cultivation, as the wing window offers the wings'.
    private void OnCultivateClick()
    {
        DlgCommonCultivate dlgCommonCultivate = UEGlobal.GetUIMan().OpenDialog<DlgCommonCultivate>(false);
        if (dlgCommonCultivate != null)
        {
            dlgCommonCultivate.Init(UECommonCultivateDef.CultivateStorageType.MOUNT, 0);
        }
    }

    // The chosen mount, when unlocked, is ridden.
    private void OnRideClick()
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount != null && hostMount.GetUnlockMountInfo(mSelectMountID) != null)
        {
            hostMount.RequestMount(1, (int)mSelectMountID);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UEHostMount hostMount = UEGlobal.GetHostMount();
        mMountIds = hostMount != null ? hostMount.GetAllMountIDs() : new List<int>();
        if (_mountView != null)
        {
            _mountView.Init(mMountIds.Count, OnMountCellCreate, OnMountCellSelect);
            _mountView.UpdateView();
        }
        // With no mounts nothing is selected, and the detail labels keep whatever text they had.
        if (mMountIds.Count > 0)
        {
            Select((uint)mMountIds[0]);
        }
    }

    public void RefreshItemNum()
    {
        if (_itemNumLabel == null)
        {
            return;
        }
        MOUNT_CONFIG conf = UEDataUtil.GetMountConfig(mSelectMountID);
        // Only the first unlock requirement counts; a missing config, or a null or empty
        // requirement array, gives null here.
        MOUNT_CONFIG.UNLOCK_REQ_ITEM req = conf == null || conf.unlock_req_item == null || conf.unlock_req_item.Length == 0 ? null : conf.unlock_req_item[0];
        // A template id of 0 is handled like no requirement and blanks the label.
        if (req == null || req.unlock_req_item_tid == 0)
        {
            _itemNumLabel.text = string.Empty;
            return;
        }
        UEHostPackSet packSet = UEGlobal.GetHostPackSet();
        int held = packSet == null ? 0 : packSet.GetItemNum(req.unlock_req_item_tid);
        // Held over needed: for example, 3 held of 5 needed shows "3/5"; with no pack set the held
        // count is 0.
        _itemNumLabel.text = held + "/" + req.unlock_req_item_num;
    }

    public void Select(uint mountID)
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        if (hostMount == null)
        {
            return;
        }
        mSelectMountID = mountID;
        int index = mMountIds.IndexOf((int)mountID);
        // An id missing from the list (index -1) still fills the labels but selects no cell.
        if (_mountView != null && index >= 0)
        {
            _mountView.SelectCell(index, false);
        }
        UEHostMount.MountInfo.UnLockMount unlock = hostMount.GetUnlockMountInfo(mountID);
        if (_nameLabel != null)
        {
            _nameLabel.text = hostMount.GetCellName((int)mountID);
        }
        if (_levelLabel != null)
        {
            // A mount with no unlock info shows no level.
            _levelLabel.text = unlock == null ? string.Empty : UIUtility.GetLevelText(unlock.MountLevel);
        }
        if (_stageLabel != null)
        {
            // Active over maximum stage: for example, active 2 of 5 shows "2/5".
            _stageLabel.text = hostMount.GetMountActiveStage((int)mountID) + "/" + hostMount.GetMountMaxStage((int)mountID);
        }
        RefreshItemNum();
    }

    private void OnMountCellCreate(DlgGridCell cell, int index)
    {
        UEHostMount hostMount = UEGlobal.GetHostMount();
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite locked = cell.GetCellComponent<UISprite>(1);
        if (name != null)
        {
            // Cell indexes match mMountIds because the view was sized from mMountIds.Count;
            // hostMount is not checked here.
            name.text = hostMount.GetCellName(mMountIds[index]);
        }
        if (locked != null)
        {
            locked.gameObject.SetActive(hostMount.GetUnlockMountInfo(mMountIds[index]) == null);
        }
    }

    private void OnMountCellSelect(DlgGridCell cell, int index)
    {
        Select((uint)mMountIds[index]);
    }
}
