using System.Collections.Generic;

/// <summary>
/// The chat skins the host's race may use: one cell each with the skin's name, a lock while it is
/// not unlocked, the time left of a timed one, a mark on the one in use and a mark on a new one.
/// The skin in use is selected.
/// </summary>
public class DlgChatSkin : DlgPanel
{
    public DlgScrollView chatSkinView;

    private List<UIDataChatSkin> mSkins;

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();
        mSkins = hostSkin != null ? hostSkin.GetHostChatSkins() : null;
        if (chatSkinView == null)
        {
            return;
        }
        chatSkinView.Init(mSkins == null ? 0 : mSkins.Count, OnSkinCellCreate);
        chatSkinView.UpdateView();
        if (hostSkin != null)
        {
            int index = hostSkin.GetCellIndexBySkinID(hostSkin.CurSelectedSkinID());
            if (index >= 0)
            {
                chatSkinView.SelectCell(index, false);
            }
        }
    }

    private void OnSkinCellCreate(DlgGridCell cell, int index)
    {
        UEHostUserChatSkin hostSkin = UEGlobal.GetUserChatSkin();
        if (hostSkin == null)
        {
            return;
        }
        int skinID = mSkins[index].tid;
        CHAT_SKIN_CONFIG config = hostSkin.GetConfig(skinID);
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UISprite locked = cell.GetCellComponent<UISprite>(1);
        UILabel timeLeft = cell.GetCellComponent<UILabel>(2);
        UISprite inUse = cell.GetCellComponent<UISprite>(3);
        UISprite isNew = cell.GetCellComponent<UISprite>(4);
        if (name != null)
        {
            name.text = config != null ? config.name : string.Empty;
        }
        if (locked != null)
        {
            locked.gameObject.SetActive(!hostSkin.IsChatSkinUnlock(skinID));
        }
        if (timeLeft != null)
        {
            string left = hostSkin.GetChatSkinTimeLeftDesc(skinID);
            timeLeft.gameObject.SetActive(!string.IsNullOrEmpty(left));
            timeLeft.text = left != null ? left : string.Empty;
        }
        if (inUse != null)
        {
            inUse.gameObject.SetActive(hostSkin.IsChatSkinInUse(skinID));
        }
        if (isNew != null)
        {
            isNew.gameObject.SetActive(hostSkin.IsChatSkinNew(skinID));
        }
    }
}
