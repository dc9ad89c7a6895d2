using System.Collections.Generic;

/// <summary>
/// The host's friends: one cell each with the friend's name, level, whether he is online and his
/// unread messages. A friend is added by name; the one chosen is removed or black-listed; the black
/// list and the foes open from here.
/// </summary>
public class DlgChatFriend : DlgPanel
{
    public DlgScrollView _friendView;
    public UIInput _nameInput;
    public DlgButton AddBtn;
    public DlgButton DelBtn;
    public DlgButton BlackBtn;
    public DlgButton BlackListBtn;
    public DlgButton FoeBtn;

    private List<UEFriendMan.FRIEND> mFriends;
    private long mChosen;

    public override void OnInit()
    {
        base.OnInit();
        AddBtn.SetOnClickCallback(delegate() { UEC2SDlv.AddFriend(_nameInput.value); });
        DelBtn.SetOnClickCallback(delegate() { UEC2SDlv.DeleteFriend(mChosen); });
        BlackBtn.SetOnClickCallback(delegate() { UEC2SDlv.AddToBlackList(mChosen); });
        BlackListBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgChatBlack>(false); });
        FoeBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgChatFoe>(false); });
    }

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
            _friendView.Init(mFriends == null ? 0 : mFriends.Count, OnFriendCellCreate, OnFriendCellSelect);
            _friendView.UpdateView();
        }
    }

    private void OnFriendCellSelect(DlgGridCell cell, int index)
    {
        mChosen = mFriends[index].roleid;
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
