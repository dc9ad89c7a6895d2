/*
 * Keeps the client's chat history and its unread bookkeeping. Channel and friend histories are
 * static lists shared by every instance, made on first access and trimmed from the front past
 * MAX_CHANNEL_MSG. Unread counts and cached unread texts per friend live on the instance until
 * that friend's talk is opened, rebuilt or cleared. Public sends must pass CheckChatCD, then
 * restart the cooldown that Tick advances by elapsed time.
 */
using System.Collections.Generic;
using LANRAREL;

/// <summary>
/// The chat: the messages of each channel (newest last, at most MAX_CHANNEL_MSG kept), the
/// private talks with friends, the new messages waiting to be read, the send cooldown and the
/// flower ranking's top shown by the chat.
/// </summary>
public class UEChatMan
{
    public const int MAX_CHANNEL_MSG = 100;
    // A message may be sent to a public channel once in this many milliseconds.
    public const uint CHAT_CD = 3000;
    public const int RANK_FLOWER_TID = 13;

    // The string key of each channel's colour, by channel.
    public static string[] msChannelColorSign = new string[]
    {
        "CHAT_COLOR_LOCAL", "CHAT_COLOR_WORLD", "CHAT_COLOR_TEAM", "CHAT_COLOR_LEAGUE", "CHAT_COLOR_SYSTEM",
        "CHAT_COLOR_FIGHT", "CHAT_COLOR_CROSS", "CHAT_COLOR_GP_SYSTEM", "CHAT_COLOR_FRIEND",
    };

    /// <summary>
    /// Static, so the history outlives any one UEChatMan; entries are never removed here, only
    /// their lists trimmed.
    /// </summary>
    private static Dictionary<UENetDef.ChatChannel, List<ChatMsg>> sChannelMsgs = new Dictionary<UENetDef.ChatChannel, List<ChatMsg>>();
    /// <summary>
    /// Keyed by the friend's role ID; ClearFriendMsg drops a friend's whole list.
    /// </summary>
    private static Dictionary<long, List<ChatMsg>> sFriendMsgs = new Dictionary<long, List<ChatMsg>>();

    /// <summary>
    /// Count of unread messages per friend, bumped by AddSavedFriendNewMsg.
    /// </summary>
    private Dictionary<long, int> mSavedFriendNewMsgs = new Dictionary<long, int>();
    /// <summary>
    /// Raw texts per friend that have not yet been turned into ChatMsg entries.
    /// </summary>
    private Dictionary<long, List<string>> mCachedNewMsgs = new Dictionary<long, List<string>>();
    /// <summary>
    /// Zero means no talk is open, so IsChattingWithFriend is false for every ID then.
    /// </summary>
    private long mChattingFriend;
    private UECounter mCntChatCD = new UECounter();

    public bool HaveNewMsg;
    public long WaitToPrivateChatRoleID;

    public UEChatMan()
    {
        // The period is set before Reset so the counter runs against CHAT_CD.
        mCntChatCD.period = CHAT_CD;
        mCntChatCD.Reset(true);
    }

    public static List<ChatMsg> GetChannelMsgs(UENetDef.ChatChannel channel)
    {
        List<ChatMsg> lst;
        // A missing channel gets an empty list stored at once, so callers never receive null and
        // can add to the result directly.
        if (!sChannelMsgs.TryGetValue(channel, out lst))
        {
            lst = new List<ChatMsg>();
            sChannelMsgs[channel] = lst;
        }
        return lst;
    }

    public static List<ChatMsg> GetFriendMsgs(long idPlayer)
    {
        List<ChatMsg> lst;
        if (!sFriendMsgs.TryGetValue(idPlayer, out lst))
        {
            lst = new List<ChatMsg>();
            sFriendMsgs[idPlayer] = lst;
        }
        return lst;
    }

    public static ChatMsg AddChatMessage(string msg, UENetDef.ChatChannel channel, long idPlayer = -1, string playerName = null,
        byte flag = 0, byte caste = 0, UEIvtrItem item = null, long time = -1, int vip = 0, int chatSkinID = -1, bool isNew = true)
    {
        ChatMsg chat = new ChatMsg();
        chat.msg = msg;
        chat.channel = channel;
        chat.playerID = idPlayer;
        chat.playerName = playerName != null ? playerName : string.Empty;
        chat.flag = flag;
        chat.caste = (LEAGUE_CASTES)caste;
        chat.item = item;
        // The cast happens before the multiply, so any fraction of GetTime's value is lost: 12.7
        // gives 12000.
        chat.time = time >= 0 ? time : (long)UETimeUtil.GetTime() * 1000;
        chat.vip = vip;
        chat.ChatSkin_ID = chatSkinID;
        chat.isNewMsg = isNew;
        // The default idPlayer of -1 marks a message with no sender.
        chat.isFromSelf = idPlayer == UEGlobal.GetHostPlayerID();
        // A voice link gets the voice item its cell plays; it is fetched on its first click.
        string url = UEEditItemBase.GetUrl(msg);
        if (UEEditItemBase.UnserializeItemType(url) == UEEditItemType.Voice)
        {
            string[] fields = UEEditItemBase.UnserializeFields(url);
            chat.voiceItem = new VoiceItem(chat);
            chat.voiceItem.url = fields[0];
            // A missing or unparsable second field leaves duration at 0.
            uint.TryParse(fields.Length > 1 ? fields[1] : "0", out chat.voiceItem.duration);
            chat.voiceItem.state = VoiceItem.VoiceState.NEW_MSG;
        }
        List<ChatMsg> lst = GetChannelMsgs(channel);
        lst.Add(chat);
        // At most one entry is over the cap after a single Add, so one RemoveAt(0) restores it:
        // the 101st message drops the oldest.
        if (lst.Count > MAX_CHANNEL_MSG)
        {
            lst.RemoveAt(0);
        }
        return chat;
    }

    public static ChatMsg AddFriendChatMessage(string msg, MsgOrientation dir, long idPlayer = -1, bool isLastSavedMsg = false,
        byte emotion = 0, UEIvtrItem item = null, long time = -1, int vip = 0, int chatSkinID = -1)
    {
        ChatMsg chat = new ChatMsg();
        chat.msg = msg;
        chat.playerID = idPlayer;
        chat.item = item;
        chat.time = time >= 0 ? time : (long)UETimeUtil.GetTime() * 1000;
        chat.vip = vip;
        chat.ChatSkin_ID = chatSkinID;
        // Every direction but IN counts as the host's own message.
        chat.isFromSelf = dir != MsgOrientation.IN;
        // Messages replayed from the saved history come in already read.
        chat.isNewMsg = !isLastSavedMsg;
        List<ChatMsg> lst = GetFriendMsgs(idPlayer);
        lst.Add(chat);
        if (lst.Count > MAX_CHANNEL_MSG)
        {
            lst.RemoveAt(0);
        }
        return chat;
    }

    /// <summary>
    /// The name with its colour tag, and the server's name after it for a player from another
    /// server.
    /// </summary>
    public static string GetPlayerNameWithServer(long playerID, string name, string nameColor)
    {
        string serverName = UEGlobal.GetServerNameByPlayerID(playerID);
        // Name "Ann" on server "S2" with colour "[ff0000]" gives "[ff0000]Ann(S2)[-]"; with no
        // server name it gives "[ff0000]Ann[-]".
        string shown = string.IsNullOrEmpty(serverName) ? name : string.Format("{0}({1})", name, serverName);
        return string.IsNullOrEmpty(nameColor) ? shown : nameColor + shown + "[-]";
    }

    public static void RequestRankFlowerTopData()
    {
        UEC2SDlv.RequestRankList(UEGlobal.GetHostPlayerID(), RANK_FLOWER_TID, 0);
    }

    public static void SetTopRankData(GetIntimeTop_Re data)
    {
    }

    /// <summary>
    /// Starts the send cooldown; force starts it even while one runs.
    /// </summary>
    public void BeginChatCD(bool force)
    {
        // Without force, a running cooldown is not lengthened; it restarts only once it has run
        // out.
        if (force || mCntChatCD.IsFull())
        {
            mCntChatCD.Reset();
        }
    }

    public void Tick(uint deltime)
    {
        mCntChatCD.IncCounter(deltime);
    }

    /// <summary>
    /// Friends can be talked to once the host is in the world.
    /// </summary>
    public bool CanOperateFriend(bool showHint)
    {
        bool can = UEGlobal.GetHostPlayer() != null && UEGlobal.GetFriendMan() != null;
        if (!can && showHint)
            UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_FRIEND_NOT_READY"), DlgTipMan.MessageType.ERROR);
        return can;
    }

    /// <summary>
    /// The chat's cooldown has run out; otherwise the host is told he sends too fast.
    /// </summary>
    public bool CheckChatCD()
    {
        if (!mCntChatCD.IsFull())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("CHAT_TOO_FAST"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        return true;
    }

    public void SendMsg(string msg, UENetDef.ChatChannel channel, int pack = -1, int slot = -1)
    {
        // The warning is shown inside CheckChatCD, so this just stops.
        if (!CheckChatCD())
        {
            return;
        }
        UEC2SDlv.SendChatData((byte)channel, msg, pack, slot);
        // Forced, so every accepted send restarts the full cooldown.
        BeginChatCD(true);
    }

    public void SendPrivateMsg(string msg, long playerID)
    {
        // Private messages skip the cooldown check and do not restart it.
        UEC2SDlv.SendPrivateChatData(playerID, msg, -1, -1);
    }

    public bool IsFriendMsg(long playerID, ChatMsg msg)
    {
        return msg != null && msg.IsFriendChat();
    }

    public bool IsChattingWithFriend(long roleid)
    {
        return mChattingFriend != 0 && mChattingFriend == roleid;
    }

    public void SetChattingFriend(long roleid)
    {
        // This discards the friend's cached texts without adding them to the history, so
        // RebuildFriendChatContent has to run first for them to appear.
        mChattingFriend = roleid;
        mSavedFriendNewMsgs.Remove(roleid);
        mCachedNewMsgs.Remove(roleid);
    }

    public void ClearFriendMsg(long roleid)
    {
        // Unlike SetChattingFriend, this also erases the stored history.
        sFriendMsgs.Remove(roleid);
        mSavedFriendNewMsgs.Remove(roleid);
        mCachedNewMsgs.Remove(roleid);
    }

    /// <summary>
    /// The messages cached for the friend join his talk, read; his talk, when open, shows them.
    /// </summary>
    public void RebuildFriendChatContent(long roleid)
    {
        List<string> cached;
        if (mCachedNewMsgs.TryGetValue(roleid, out cached))
        {
            for (int i = 0; i < cached.Count; i++)
            {
                // Passing true marks each one read, and IN files it as the friend's.
                AddFriendChatMessage(cached[i], MsgOrientation.IN, roleid, true);
            }
            mCachedNewMsgs.Remove(roleid);
        }
        mSavedFriendNewMsgs.Remove(roleid);
        DlgChatFriend dlg = UEGlobal.GetUIMan().GetDialog<DlgChatFriend>();
        // Only the friend whose talk is open gets the dialog redrawn; other histories update
        // silently.
        if (dlg != null && IsChattingWithFriend(roleid))
        {
            dlg.UpdateView();
        }
    }

    public void AddSavedFriendNewMsg(long roleid)
    {
        int num;
        // TryGetValue leaves num at 0 for a new friend, so the first call stores 1.
        mSavedFriendNewMsgs.TryGetValue(roleid, out num);
        mSavedFriendNewMsgs[roleid] = num + 1;
        // HaveNewMsg is only ever set here and in AddCachedNewMsg; nothing in this class clears
        // it.
        HaveNewMsg = true;
    }

    public void AddCachedNewMsg(long roleid, string msg)
    {
        List<string> cached;
        if (!mCachedNewMsgs.TryGetValue(roleid, out cached))
        {
            cached = new List<string>();
            mCachedNewMsgs[roleid] = cached;
        }
        cached.Add(msg);
        HaveNewMsg = true;
    }

    public int GetSavedFriendNewMsgNum()
    {
        int num = 0;
        // Sums across all friends: counts of 2 and 3 give 5.
        foreach (int n in mSavedFriendNewMsgs.Values)
            num += n;
        return num;
    }

    public int GetTempNewMsgNum()
    {
        int num = 0;
        // Counts the texts still waiting to be turned into messages, across all friends.
        foreach (List<string> cached in mCachedNewMsgs.Values)
            num += cached.Count;
        return num;
    }
}
