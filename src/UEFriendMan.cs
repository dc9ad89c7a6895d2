/*
 * Keeps the host's social lists keyed by role id: friends, temporary friends, black list and
 * enemies, plus the last replies about account invitations and third party roles. Server replies
 * replace whole lists, while AddFriend, RemoveFriend and AddToBlackList change single entries in
 * place. Adding a friend drops that id from the temporary friends. The list getters return new
 * lists, so callers can change them without touching the maps. A friend's online change and a new
 * temporary friend list refresh their chat dialogs when those are open.
 */
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's friends by id with their unread message counts, the temporary friends (players
/// talked to lately), the black list, the enemies, and the invitations of friends from other
/// platforms. FriendDataVersion is the version of the friend list the server last sent.
/// </summary>
public class UEFriendMan
{
    /// <summary>
    /// Wraps a FriendInfo with its unread message count; roleid reads through info, so info must be
    /// set first.
    /// </summary>
    public class FRIEND
    {
        public FriendInfo info;
        public int newMsgNum;

        public long roleid
        {
            get { return info.roleid; }
        }
    }

    /// <summary>
    /// All four maps are keyed by roleid, and a later entry with the same id replaces the earlier
    /// one.
    /// </summary>
    private Dictionary<long, FRIEND> mFriends = new Dictionary<long, FRIEND>();
    private Dictionary<long, TempFriendInfo> mTempFriends = new Dictionary<long, TempFriendInfo>();
    private Dictionary<long, BlackInfo> mBlackList = new Dictionary<long, BlackInfo>();
    private Dictionary<long, EnemyInfo> mEnemies = new Dictionary<long, EnemyInfo>();
    /// <summary>
    /// Most recent first, each id at most once.
    /// </summary>
    private List<long> mRecentlyChat = new List<long>();

    public int FriendDataVersion;
    public GetAccountInviteInfo_Re AccountInviteInfo { get; private set; }
    public GetClusterRoleList_Re ThirdPartyRoleList { get; private set; }
    public InviteAccountFriend_Re LastInviteResult { get; private set; }

    /// <summary>
    /// Returns null when the id is not a friend.
    /// </summary>
    public FRIEND GetFriendByID(long roleid)
    {
        FRIEND friend;
        mFriends.TryGetValue(roleid, out friend);
        return friend;
    }

    public bool isFriend(long roleid)
    {
        return mFriends.ContainsKey(roleid);
    }

    public int GetFriendCount()
    {
        return mFriends.Count;
    }

    /// <summary>
    /// A copy of the values, in no defined order.
    /// </summary>
    public List<FRIEND> GetFriendList()
    {
        return new List<FRIEND>(mFriends.Values);
    }

    /// <summary>
    /// Friends from another platform are those whose provider is named.
    /// </summary>
    public int GetThirdPartyFriendCount()
    {
        int num = 0;
        foreach (FRIEND friend in mFriends.Values)
        {
            // A null or empty provider_type counts as a friend of this platform.
            if (friend.info.provider_type != null && friend.info.provider_type.size() > 0)
                num++;
        }
        return num;
    }

    public TempFriendInfo GetTempFriendByID(long roleid)
    {
        TempFriendInfo info;
        mTempFriends.TryGetValue(roleid, out info);
        return info;
    }

    public List<TempFriendInfo> GetTempFriendList()
    {
        return new List<TempFriendInfo>(mTempFriends.Values);
    }

    // A friend's login, as he is told of it, shows in the friends list.
    public void SetFriendOnline(long roleid, sbyte online)
    {
        FRIEND friend = GetFriendByID(roleid);
        // An unknown id changes nothing, but the dialog is still refreshed.
        if (friend != null)
            friend.info.blonline = online;
        DlgChatFriend dlgChatFriend = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
        if (null != dlgChatFriend)
            dlgChatFriend.UpdateView();
    }

    public bool IsInBlackList(long roleid)
    {
        return mBlackList.ContainsKey(roleid);
    }

    /// <summary>
    /// The friend list replaces the one kept, and the unread counts come from the messages.
    /// </summary>
    public void OnReceiveFriendsData(GetMailAndFriend_Re rpc)
    {
        FriendDataVersion = rpc.friend_ver;
        // A null friend list keeps the old friends; only the version changes.
        if (rpc.friends != null)
        {
            // Cleared first so friends missing from the reply don't remain.
            mFriends.Clear();
            for (int i = 0; i < rpc.friends.Count; i++)
            {
                AddFriend(rpc.friends[i]);
            }
        }
        // Unread counts come after the friends because they are only set on friends already in the
        // map.
        if (rpc.messages != null)
        {
            ResetFriendsNewMsgs(rpc.messages);
        }
    }

    public void AddFriend(FriendInfo info)
    {
        if (info == null)
            return;
        FRIEND friend = new FRIEND();
        friend.info = info;
        // Replacing the wrapper also resets that friend's unread count to 0.
        mFriends[info.roleid] = friend;
        mTempFriends.Remove(info.roleid);
    }

    public void RemoveFriend(long roleid)
    {
        mFriends.Remove(roleid);
    }

    /// <summary>
    /// Each entry sets its friend's unread count: one with no message clears it.
    /// </summary>
    public void ResetFriendsNewMsgs(RpcDataVector<MessageInfo> msgs)
    {
        for (int i = 0; i < msgs.Count; i++)
        {
            FRIEND friend = GetFriendByID(msgs[i].roleid);
            if (friend == null)
                continue;
            // Counts add onto the current value rather than starting from zero. Example: entries
            // for one friend with msgs x, y, null, z take the count 0, 1, 2, 0, 1.
            friend.newMsgNum = msgs[i].msg == null ? 0 : friend.newMsgNum + 1;
        }
    }

    public void AddRecentlyChatFriend(long roleid)
    {
        // Example: with [5, 7, 9], adding 9 gives [9, 5, 7].
        mRecentlyChat.Remove(roleid);
        mRecentlyChat.Insert(0, roleid);
    }

    public void ResetTempFriendList(GetTempFriends_Re rpc)
    {
        mTempFriends.Clear();
        // If an id appears twice in the reply, the last entry wins.
        for (int i = 0; i < rpc.value.Count; i++)
        {
            mTempFriends[rpc.value[i].roleid] = rpc.value[i];
        }
        // The dialog is refreshed only if it is open.
        DlgChatTempFriend dlgTemp = UEGlobal.GetUIMan().GetDialog<DlgChatTempFriend>();
        if (null != dlgTemp)
            dlgTemp.UpdateView();
    }

    public void ResetBlackList(GetBlackList_Re rpc)
    {
        mBlackList.Clear();
        for (int i = 0; i < rpc.value.Count; i++)
        {
            mBlackList[rpc.value[i].roleid] = rpc.value[i];
        }
    }

    public List<BlackInfo> GetBlackList()
    {
        return new List<BlackInfo>(mBlackList.Values);
    }

    public void AddToBlackList(BlackInfo info)
    {
        // A null info is ignored, and an existing id is replaced.
        if (info != null)
            mBlackList[info.roleid] = info;
    }

    public List<EnemyInfo> GetEnemyList()
    {
        return new List<EnemyInfo>(mEnemies.Values);
    }

    public void ResetEnemyList(RpcDataVector<EnemyInfo> enemies)
    {
        mEnemies.Clear();
        for (int i = 0; i < enemies.Count; i++)
        {
            mEnemies[enemies[i].roleid] = enemies[i];
        }
    }

    /// <summary>
    /// These three handlers only keep the latest reply of each kind for later reading.
    /// </summary>
    public void OnGetAccountInvitedInfo(GetAccountInviteInfo_Re rpc)
    {
        AccountInviteInfo = rpc;
    }

    public void OnReceiveInviteKakaoFriend(InviteAccountFriend_Re rpc)
    {
        LastInviteResult = rpc;
    }

    public void OnReceiveKaKaoRoleListData(GetClusterRoleList_Re rpc)
    {
        ThirdPartyRoleList = rpc;
    }
}
