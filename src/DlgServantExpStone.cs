/*
 * Shows one servant's name, level and experience, and replays the level-up effect when a result
 * reports a level gained. UpdateItem keeps the first servant given and afterwards accepts only one
 * with the same ID. UpdateItemExp fetches that servant again from the host servant data when the
 * tid is 0 or matches its ID.
 */
using UnityEngine;

/// <summary>
/// Feeding experience stones to a servant: the servant's name, level and experience; a level won
/// plays the level-up effect.
/// </summary>
public class DlgServantExpStone : DlgPanel
{
    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _expLabel;
    public GameObject _levelUpEffect;

    private UEHostServant.ServantItem mItem;

    public void ShowAddExpResult(uint tid, bool levelUp)
    {
        // Fetched again before the effect plays, so the labels already show the new level.
        UpdateItemExp((int)tid);
        if (levelUp && _levelUpEffect != null)
        {
            // Turning it off first restarts the effect even while it is still active from an
            // earlier level-up.
            _levelUpEffect.SetActive(false);
            _levelUpEffect.SetActive(true);
        }
    }

    public void UpdateItem(UEHostServant.ServantItem item)
    {
        // Once a servant is held, an item with another ID is ignored, though the view still
        // refreshes.
        if (item != null && (mItem == null || mItem.GetID() == item.GetID()))
        {
            mItem = item;
        }
        UpdateView();
    }

    // tid 0: every summoned servant gained experience.
    public void UpdateItemExp(int tid)
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (hostServant != null && mItem != null && (tid == 0 || mItem.GetID() == (uint)tid))
        {
            // The item is fetched again by ID, so the labels read the host's current level and
            // experience rather than the object held before.
            mItem = hostServant.GetServantItem(mItem.GetID());
        }
        UpdateView();
    }

    public void UpdateView()
    {
        // Nothing shows until UpdateItem has given a servant.
        if (mItem == null)
        {
            return;
        }
        if (_nameLabel != null)
        {
            _nameLabel.text = mItem.GetName();
        }
        if (_levelLabel != null)
        {
            _levelLabel.text = UIUtility.GetLevelText(mItem.Level);
        }
        if (_expLabel != null)
        {
            _expLabel.text = mItem.Exp.ToString();
        }
    }
}
