/*
 * UpdateList reloads the horcrux list from UIDataUtil and rebuilds the scroll view, and
 * SelectHorcrux fills the detail area for one id. The detail area treats a horcrux as locked when
 * the host horcrux man has no unlock info for its id. Each server answer calls these two in a set
 * order, and OnShow selects the first entry after the list is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The horcruxes: one cell each, the worn one marked; the chosen one's stage and stars, or, while
/// it is locked, its unlock conditions. The server's answers show the horcrux again and play
/// their effects.
/// </summary>
public class DlgHorcrux : DlgPanel
{
    public DlgScrollView _horcruxView;
    public DlgHorcruxLockChild _lockChild;
    public GameObject _infoNode;
    public UILabel _nameLabel;
    public UILabel _stageLabel;
    public UILabel _starLabel;
    public GameObject _upgradeEffect;
    public GameObject _breakSuccessEffect;
    public GameObject _breakFailEffect;

    /// <summary>
    /// UpdateList replaces this list as a whole and never leaves it null, so Count and Find are
    /// safe before the first load.
    /// </summary>
    private List<UIDataHorcrux> mHorcruxes = new List<UIDataHorcrux>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateList();
        if (mHorcruxes.Count > 0)
        {
            SelectHorcrux(mHorcruxes[0].tid);
        }
    }

    /// <summary>
    /// Only the list is rebuilt, so each cell's worn mark is checked again against
    /// GetActiveHorcruxId. The detail area is left as it is, and neither id is read.
    /// </summary>
    public void ActiveWeaponRe(uint oldHorcruxId, uint horcruxId)
    {
        UpdateList();
    }

    public void HorcruxBreakRe(int horcruxId, bool bSuccessful)
    {
        PlayEffect(bSuccessful ? _breakSuccessEffect : _breakFailEffect);
        SelectHorcrux((uint)horcruxId);
    }

    public void HorcruxUpgradeRe(int horcruxId, int slot)
    {
        PlayEffect(_upgradeEffect);
        SelectHorcrux((uint)horcruxId);
    }

    public void UnlockHorcrux(int horcruxId)
    {
        // The list is reloaded first so that the newly unlocked horcrux is in mHorcruxes when
        // SelectHorcrux looks it up.
        UpdateList();
        SelectHorcrux((uint)horcruxId);
    }

    private void UpdateList()
    {
        mHorcruxes = UIDataUtil.GetLstHorcrux();
        if (mHorcruxes == null)
        {
            mHorcruxes = new List<UIDataHorcrux>();
        }
        if (_horcruxView != null)
        {
            _horcruxView.Init(mHorcruxes.Count, OnHorcruxCellCreate, OnHorcruxCellSelect);
            _horcruxView.UpdateView();
        }
    }

    private void SelectHorcrux(uint id)
    {
        UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
        // A null info, from a missing man or an id with no unlock entry, hides the info node and
        // shows the lock child with the unlock conditions.
        UnlockHorInfo info = man != null ? man.GetUnlockHorInfoById(id) : null;
        // This is null when the id is not in the current list; the name label then goes empty and
        // the lock child gets null.
        UIDataHorcrux uiData = mHorcruxes.Find(delegate(UIDataHorcrux h) { return h.tid == id; });
        if (_infoNode != null)
        {
            _infoNode.SetActive(info != null);
        }
        if (_lockChild != null)
        {
            _lockChild.Show(info == null);
            if (info == null)
            {
                _lockChild.ResetHorcruxInfo(uiData);
            }
        }
        if (_nameLabel != null)
        {
            _nameLabel.text = uiData == null ? string.Empty : uiData.name;
        }
        if (_stageLabel != null)
        {
            _stageLabel.text = info == null ? string.Empty : info.HorcruxStage.ToString();
        }
        if (_starLabel != null)
        {
            _starLabel.text = info == null ? string.Empty : info.HorcruxStars.ToString();
        }
    }

    private void PlayEffect(GameObject effect)
    {
        if (effect != null)
        {
            // Turning the effect off before turning it on makes it enable anew, even when it is
            // still active from an earlier answer.
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }

    private void OnHorcruxCellCreate(DlgGridCell cell, int index)
    {
        UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite active = cell.GetCellComponent<UISprite>(1);
        if (name != null)
        {
            name.text = mHorcruxes[index].name;
        }
        if (active != null)
        {
            // The mark shows only on the cell whose tid equals the man's active horcrux id;
            // without a man, no cell is marked.
            active.gameObject.SetActive(man != null && man.GetActiveHorcruxId() == mHorcruxes[index].tid);
        }
    }

    private void OnHorcruxCellSelect(DlgGridCell cell, int index)
    {
        SelectHorcrux(mHorcruxes[index].tid);
    }
}
