using System.Collections.Generic;

/// <summary>
/// The host's friends: one cell each with the friend's name, level, whether he is online and his
/// unread messages. A friend is added by name; the one chosen is removed or black-listed, and talked
/// with: his talk shows the lines kept with him and sends the typed one. The black list, the foes and
/// the recent contacts open from here.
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
    public DlgButton TempBtn;
    public DlgScrollView _msgView;
    public UIInput _chatInput;
    public DlgButton SendBtn;

    private List<UEFriendMan.FRIEND> mFriends;
    private long mChosen;
    private List<ChatMsg> mMsgs = new List<ChatMsg>();

    public override void OnInit()
    {
        base.OnInit();
        AddBtn.SetOnClickCallback(delegate() { UEC2SDlv.AddFriend(_nameInput.value); });
        DelBtn.SetOnClickCallback(delegate() { UEC2SDlv.DeleteFriend(mChosen); });
        BlackBtn.SetOnClickCallback(delegate() { UEC2SDlv.AddToBlackList(mChosen); });
        BlackListBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgChatBlack>(false); });
        FoeBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgChatFoe>(false); });
        TempBtn.SetOnClickCallback(delegate() { UEGlobal.GetUIMan().OpenDialog<DlgChatTempFriend>(false); });
        SendBtn.SetOnClickCallback(OnSendClick);
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public override void OnClose()
    {
        base.OnClose();
        UEChatMan chatMan = UEGlobal.GetChatMan();
        if (chatMan != null)
        {
            chatMan.SetChattingFriend(0);
        }
    }

    // The talk with a friend: the lines kept with him, then those he sent while the host was away.
    public void ChatWith(long roleid)
    {
        mChosen = roleid;
        UEFriendMan.FRIEND friend = UEGlobal.GetFriendMan().GetFriendByID(roleid);
        UEGlobal.GetChatMan().SetChattingFriend(roleid);
        UEC2SDlv.GetMessage(roleid);
        if (friend != null && friend.newMsgNum > 0)
        {
            UEC2SDlv.GetNewMessage(roleid);
        }
        UpdateView();
    }

    // The line sent, the talk shows the lines kept with him, it among them.
    private void OnSendClick()
    {
        UEGlobal.GetChatMan().SendPrivateMsg(_chatInput.value, mChosen);
        UEC2SDlv.GetMessage(mChosen);
        _chatInput.value = string.Empty;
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
        mMsgs = new List<ChatMsg>(UEChatMan.GetFriendMsgs(mChosen));
        if (_msgView != null)
        {
            _msgView.Init(mMsgs.Count, OnMsgCellCreate);
            _msgView.UpdateView();
        }
    }

    private void OnFriendCellSelect(DlgGridCell cell, int index)
    {
        ChatWith(mFriends[index].roleid);
    }

    private void OnMsgCellCreate(DlgGridCell cell, int index)
    {
        ChatMsg chat = mMsgs[index];
        UEFriendMan.FRIEND friend = UEGlobal.GetFriendMan().GetFriendByID(mChosen);
        string name = chat.isFromSelf || friend == null ? chat.GetShowPlayerName() : UEDataUtil.UnmarshalString(friend.info.name);
        cell.GetCellComponent<UILabel>(0).text = name + ": " + chat.msg;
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
