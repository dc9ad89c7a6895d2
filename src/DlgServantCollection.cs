/*
 * Lists the host's servants, sorted by ID, in one scroll view, and the open summon places with the
 * servant standing in each in another. OnShow rebuilds both views from the host servant data.
 * Summon sends the servant selected in the first view with the place selected in the second.
 * Recall sends servant ID 0 for the selected place, and only when a servant stands there. Selected
 * indexes are read against mServants and the summon places as they were when the views were last
 * built, so the views must be rebuilt after that data changes.
 */
using System.Collections.Generic;

/// <summary>
/// The host's servant collection: one cell a servant with its name, level and stars and a lock
/// while it is not active; and one cell a summon place open with the servant who stands there.
/// </summary>
public class DlgServantCollection : DlgPanel
{
    public DlgScrollView _servantView;
    public DlgScrollView _summonView;
    public DlgButton _summonButton;
    public DlgButton _recallButton;

    /// <summary>
    /// Kept in the order the servant view shows, so a selected index maps straight to a servant.
    /// </summary>
    private List<UEHostServant.ServantItem> mServants = new List<UEHostServant.ServantItem>();

    public override void OnInit()
    {
        base.OnInit();
        if (_summonButton != null)
        {
            _summonButton.SetOnClickCallback(OnSummonClick);
        }
        if (_recallButton != null)
        {
            _recallButton.SetOnClickCallback(OnRecallClick);
        }
    }

    // The chosen servant is summoned to the chosen place.
    private void OnSummonClick()
    {
        // -1 stands for a missing view; the check below turns it, or any other out-of-range index,
        // into no request.
        int index = _servantView == null ? -1 : _servantView.CurSelectlIndex;
        int place = _summonView == null ? -1 : _summonView.CurSelectlIndex;
        // The place is only checked to be non-negative. The ID of mServants[index] is sent with
        // that place.
        if (index >= 0 && index < mServants.Count && place >= 0)
        {
            UEC2SCmd.CmdServantSummon(mServants[index].GetID(), place);
        }
    }

    // The servant of the chosen place is recalled.
    private void OnRecallClick()
    {
        int place = _summonView == null ? -1 : _summonView.CurSelectlIndex;
        UEHostServant hostServant = UEGlobal.GetHostServant();
        // Sends the recall only when the selected place holds a servant. Servant ID 0 in the
        // summon command empties that place.
        if (hostServant != null && hostServant.GetSummonServant(place) != null)
        {
            UEC2SCmd.CmdServantSummon(0, place);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        // Both views are rebuilt every time the window shows, so changes made while it was hidden
        // appear.
        UpdateView(false, false);
        UpdateSummonView();
    }

    public void UpdateSummonView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (_summonView != null)
        {
            // One cell per open summon place, as GetCurSummonNum reports. With no host servant
            // data there are no cells.
            _summonView.Init(hostServant == null ? 0 : hostServant.GetCurSummonNum(), OnSummonCellCreate);
            _summonView.UpdateView();
        }
    }

    public void UpdateView(bool resetScroll, bool dataChanged)
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        // Without host servant data the list is empty. Otherwise it is sorted in place below by
        // ascending ID, so IDs 7, 3, 5 show as 3, 5, 7.
        mServants = hostServant == null ? new List<UEHostServant.ServantItem>() : hostServant.GetAllServants();
        mServants.Sort(delegate(UEHostServant.ServantItem a, UEHostServant.ServantItem b) { return a.GetID().CompareTo(b.GetID()); });
        if (_servantView != null)
        {
            _servantView.Init(mServants.Count, OnServantCellCreate);
            _servantView.UpdateView();
        }
    }

    private void OnServantCellCreate(DlgGridCell cell, int index)
    {
        // Components 0 to 3 of the cell are taken by position: name, level, star label and lock
        // sprite.
        UEHostServant.ServantItem servant = mServants[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UILabel star = cell.GetCellComponent<UILabel>(2);
        UISprite locked = cell.GetCellComponent<UISprite>(3);
        if (name != null)
        {
            name.text = servant.GetName();
        }
        if (level != null)
        {
            // A servant that is not active shows no level, only its name, stars and the lock.
            level.text = servant.Actived ? UIUtility.GetLevelText(servant.Level) : string.Empty;
        }
        if (star != null)
        {
            star.text = servant.StarNum.ToString();
        }
        if (locked != null)
        {
            locked.gameObject.SetActive(!servant.Actived);
        }
    }

    private void OnSummonCellCreate(DlgGridCell cell, int index)
    {
        // Reads the servant standing at this place; an empty place shows an empty name.
        UEHostServant.ServantItem servant = UEGlobal.GetHostServant().GetSummonServant(index);
        UILabel name = cell.GetCellComponent<UILabel>(0);
        if (name != null)
        {
            name.text = servant == null ? string.Empty : servant.GetName();
        }
    }
}
