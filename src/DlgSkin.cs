using System.Collections.Generic;

/// <summary>
/// The host's skins: one cell a skin his profession and level allow, with its name and a lock
/// while it is not unlocked; the chosen one's detail.
/// </summary>
public class DlgSkin : DlgPanel
{
    public DlgScrollView _skinView;

    private List<UIDataSkin> mSkins = new List<UIDataSkin>();

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    // The worn equipment changed: the cells are shown again.
    public void Refresh()
    {
        if (_skinView != null)
        {
            _skinView.UpdateView();
        }
    }

    public void UpdateView()
    {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        List<UIDataSkin> skins = userSkin != null ? userSkin.GetHostSkins() : null;
        mSkins = skins != null ? skins : new List<UIDataSkin>();
        if (_skinView != null)
        {
            _skinView.Init(mSkins.Count, OnSkinCellCreate, OnSkinCellSelect);
            _skinView.UpdateView();
        }
    }

    private void OnSkinCellSelect(DlgGridCell cell, int index)
    {
        DlgSkinDetail detail = GetDialog<DlgSkinDetail>();
        if (detail != null)
        {
            detail.SkinId = mSkins[index].tid;
            detail.Refresh();
        }
    }

    private void OnSkinCellCreate(DlgGridCell cell, int index)
    {
        UEHostUserSkin userSkin = UEGlobal.GetUserSkin();
        SKIN_CONFIG config = userSkin != null ? userSkin.GetConfig(mSkins[index].tid) : null;
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite locked = cell.GetCellComponent<UISprite>(1);
        if (name != null)
        {
            name.text = config == null ? string.Empty : config.name;
        }
        if (locked != null)
        {
            locked.gameObject.SetActive(userSkin == null || !userSkin.IsSkinUnlock(mSkins[index].tid));
        }
    }
}
