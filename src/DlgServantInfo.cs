/*
 * Shows one servant's stats on labels. The servant is either set directly in Item or looked up by
 * tid from the host servant manager before redrawing. RefineRe restarts the refine effect and then
 * redraws the same labels.
 */
using UnityEngine;

/// <summary>
/// A servant's properties: name, level, experience, stars, fight power, attack, defence and HP;
/// the refine answer plays its effect.
/// </summary>
public class DlgServantInfo : DlgPanel
{
    public UEHostServant.ServantItem Item;

    public UILabel _nameLabel;
    public UILabel _levelLabel;
    public UILabel _expLabel;
    public UILabel _starLabel;
    public UILabel _powerLabel;
    public UILabel _attackLabel;
    public UILabel _defenceLabel;
    public UILabel _hpLabel;
    public GameObject _refineEffect;

    public void RefineRe()
    {
        if (_refineEffect != null)
        {
            _refineEffect.SetActive(false);
            // Turning the effect off first restarts it even when it is already active.
            _refineEffect.SetActive(true);
        }
        UpdateView(false);
    }

    /// <summary>
    /// starUp is not read here. With no Item the labels keep whatever text they had.
    /// </summary>
    public void UpdateView(bool starUp)
    {
        if (Item == null)
        {
            return;
        }
        SetText(_nameLabel, Item.GetName());
        SetText(_levelLabel, UIUtility.GetLevelText(Item.Level));
        SetText(_expLabel, Item.Exp.ToString());
        SetText(_starLabel, Item.StarNum.ToString());
        SetText(_powerLabel, Item.FightPower.ToString());
        SetText(_attackLabel, Item.Attack.ToString());
        SetText(_defenceLabel, Item.Defence.ToString());
        SetText(_hpLabel, Item.HP.ToString());
    }

    public void UpdateView(int tid, bool starUp)
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        if (hostServant != null)
        {
            // Without a host servant manager the previous Item stays and is shown again.
            Item = hostServant.GetServantItem(tid);
        }
        UpdateView(starUp);
    }

    /// <summary>
    /// Labels left unassigned are skipped instead of failing.
    /// </summary>
    private void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
