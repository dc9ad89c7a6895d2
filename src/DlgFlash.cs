/*
 * On show it reads the weapon-enhance settings for the host's profession, sorts them by lv
 * ascending and builds one scroll cell per setting, then writes the host's shown and highest
 * unlocked levels to the labels. UpdateScrollViewCell fills a cell from the setting at the same
 * index, so the sorted order of mSettings is what ties each cell to a level. UpdateScrollCellState
 * reruns it over the existing cells to redraw locks and marks without rebuilding the view.
 * FocusOnFlash finds a level in that same sorted list.
 */
using System.Collections.Generic;

/// <summary>
/// The weapon's flash: one cell an effect level of the host's profession, with its name, a lock
/// above the highest level unlocked and a mark on the level shown; the host's shown and highest
/// unlocked levels.
/// </summary>
public class DlgFlash : DlgPanel
{
    public DlgScrollView _scrollView;
    public UILabel _curLevelLabel;
    public UILabel _maxLevelLabel;

    private List<UEWeaponEnhanceConf.WeaponEnhanceSetting> mSettings = new List<UEWeaponEnhanceConf.WeaponEnhanceSetting>();

    public override void OnShow()
    {
        base.OnShow();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEXmlConfigMan xmlMan = UEGlobal.GetXmlConfigMan();
        UEWeaponEnhanceConf conf = xmlMan == null ? null : xmlMan.GetConfig<UEWeaponEnhanceConf>(UEXmlConfigMan.ConfigType.WeaponEnhance);
        List<UEWeaponEnhanceConf.WeaponEnhanceSetting> settings = conf == null || host == null ? null : conf.GetProfEnhanceSettings(host.Profession);
        // A missing config, host or settings list leaves an empty list and therefore no cells.
        mSettings = settings != null ? settings : new List<UEWeaponEnhanceConf.WeaponEnhanceSetting>();
        // Sort works in place on the list it was given, so levels 3, 1, 2 become 1, 2, 3 and cell
        // 0 shows level 1.
        mSettings.Sort(delegate(UEWeaponEnhanceConf.WeaponEnhanceSetting a, UEWeaponEnhanceConf.WeaponEnhanceSetting b) { return a.lv.CompareTo(b.lv); });
        if (_scrollView != null)
        {
            _scrollView.Init(mSettings.Count, UpdateScrollViewCell);
            _scrollView.UpdateView();
        }
        RefreshUI();
    }

    public void FocusOnFlash(int maxEffectLv)
    {
        // FindIndex gives -1 when no setting has that level, and then nothing is selected or
        // scrolled.
        int index = mSettings.FindIndex(delegate(UEWeaponEnhanceConf.WeaponEnhanceSetting s) { return s.lv == maxEffectLv; });
        if (_scrollView != null && index >= 0)
        {
            _scrollView.SelectAndScrollToCell(index);
        }
    }

    public void RefreshUI()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null)
        {
            return;
        }
        if (_curLevelLabel != null)
        {
            _curLevelLabel.text = host.ServerEffectLvl.ToString();
        }
        if (_maxLevelLabel != null)
        {
            _maxLevelLabel.text = host.MaxActiveEffectLvl.ToString();
        }
    }

    public void UpdateScrollCellState()
    {
        if (_scrollView == null)
        {
            return;
        }
        for (int i = 0; i < _scrollView.GetCellCount(); i++)
        {
            UpdateScrollViewCell(_scrollView.GetCell(i), i);
        }
    }

    public void UpdateScrollViewCell(DlgGridCell cell, int i)
    {
        // Null cells and indexes outside mSettings are ignored.
        if (cell == null || i < 0 || i >= mSettings.Count)
        {
            return;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEWeaponEnhanceConf.WeaponEnhanceSetting setting = mSettings[i];
        // The right weapon's data is preferred, falling back to the left; with neither, the name
        // shows the bare level number.
        UEWeaponEnhanceConf.SingleWeaponEhance enhance = setting.RightWeapon != null ? setting.RightWeapon : setting.LeftWeapon;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite locked = cell.GetCellComponent<UISprite>(1);
        UISprite shown = cell.GetCellComponent<UISprite>(2);
        if (name != null)
        {
            name.text = enhance == null ? setting.lv.ToString() : enhance.uiShowName;
        }
        if (locked != null)
        {
            // With MaxActiveEffectLvl 3, levels 4 and above show the lock; with no host every cell
            // is locked and none is marked as shown.
            locked.gameObject.SetActive(host == null || setting.lv > host.MaxActiveEffectLvl);
        }
        if (shown != null)
        {
            shown.gameObject.SetActive(host != null && setting.lv == host.ServerEffectLvl);
        }
    }
}
