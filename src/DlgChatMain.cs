/// <summary>
/// The social window: a tab for the chat, one for the friends and one for the mail; each tab opens
/// its own dialog and closes the others'.
/// </summary>
public class DlgChatMain : DlgPanel
{
    public const int CHAT_TAB = 0;
    public const int FRIEND_TAB = 1;
    public const int MAIL_TAB = 2;

    public DlgSimpleTabView _tabView;

    public override void OnInit()
    {
        base.OnInit();

        _tabView.Init(OnTabSelect);
        _tabView.UpdateView(-1);
    }

    public override void OnClose()
    {
        base.OnClose();

        UIManager uiMan = UEGlobal.GetUIMan();
        uiMan.CloseDialog<DlgChatNormal>();
        uiMan.CloseDialog<DlgChatFriend>();
        uiMan.CloseDialog<DlgChatMail>();
    }

    // The friend tab; openFriend: its dialog is opened too.
    public void SelectFriendTab(bool openFriend)
    {
        _tabView.SelectCell(FRIEND_TAB, openFriend);
    }

    // The mail tab only: the caller opens the mail dialog.
    public void SelectMailTab()
    {
        _tabView.SelectCell(MAIL_TAB, false);
    }

    public void ShowMailList()
    {
        _tabView.SelectCell(MAIL_TAB, true);
    }

    // Opens the friend tab on the talk with a friend.
    public static void ChatWithFriend(long roleid)
    {
        DlgChatMain dlg = UEGlobal.GetUIMan().OpenDialog<DlgChatMain>(false);
        if (dlg != null)
        {
            dlg.SelectFriendTab(true);
            DlgChatFriend friend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
            if (friend != null)
            {
                friend.ChatWith(roleid);
            }
        }
    }

    private void OnTabSelect(DlgGridCell cell, int index)
    {
        UIManager uiMan = UEGlobal.GetUIMan();
        if (index == CHAT_TAB)
        {
            uiMan.OpenDialog<DlgChatNormal>(false);
        }
        else
        {
            uiMan.CloseDialog<DlgChatNormal>();
        }

        if (index == FRIEND_TAB)
        {
            uiMan.OpenDialog<DlgChatFriend>(false);
        }
        else
        {
            uiMan.CloseDialog<DlgChatFriend>();
        }

        if (index == MAIL_TAB)
        {
            uiMan.OpenDialog<DlgChatMail>(false);
        }
        else
        {
            uiMan.CloseDialog<DlgChatMail>();
        }
    }
}
