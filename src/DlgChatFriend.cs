using System.Collections.Generic;

/// <summary>
/// The host's friends: one cell each with the friend's name, level, whether he is online and his
/// unread messages.
/// </summary>
public class DlgChatFriend : DlgPanel
{
    public DlgScrollView _friendView;

    private List<UEFriendMan.FRIEND> mFriends;

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEFriendMan friendMan = UEGlobal.GetFriendMan();
        mFriends = friendMan != null ? friendMan.GetFriendList() : null;
        if (_friendView != null)
        {
            _friendView.Init(mFriends == null ? 0 : mFriends.Count, OnFriendCellCreate);
            _friendView.UpdateView();
        }
    }

    private void OnFriendCellCreate(DlgGridCell cell, int index)
    {
        UEFriendMan.FRIEND friend = mFriends[index];
        UILabel name = cell.GetCellComponent<UILabel>(0);
        UILabel level = cell.GetCellComponent<UILabel>(1);
        UISprite online = cell.GetCellComponent<UISprite>(2);
        UILabel newMsg = cell.GetCellComponent<UILabel>(3);
        if (name != null)
        {
            name.text = UEDataUtil.UnmarshalString(friend.info.name);
        }
        if (level != null)
        {
            level.text = friend.info.level.ToString();
        }
        if (online != null)
        {
            online.gameObject.SetActive(friend.info.blonline != 0);
        }
        if (newMsg != null)
        {
            newMsg.gameObject.SetActive(friend.newMsgNum > 0);
            newMsg.text = friend.newMsgNum.ToString();
        }
    }
}
