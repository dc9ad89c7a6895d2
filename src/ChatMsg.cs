/*
 * Holds one chat message and the rules for showing it: whether it may appear in the mini chat box,
 * whether its sender is a friend, who sent it, and how its time and sender name are shown. Queries
 * read the host player, the friend manager and localized strings through UEGlobal at call time, so
 * results follow that global state rather than being cached on the message.
 */
using System;
using System.Text;
using BelraVex;


public class ChatMsgFlag
{
    public const  byte NOT_SHOW_IN_CHAT_MINI = 1;//聊天的时候，在聊天主界面中，不显示此条消息
}

//消息结构设计
public class ChatMsg
{
    public long                 time;                       //时间(毫秒)
    public UENetDef.ChatChannel channel;
    public long playerID;                   //channel对应的当前消息的玩家基本信息
    public string               playerName;
    public string               msg;                        //消息，可能是聊天信息，也可能是 Link
    public UEIvtrItem           item;                       //Link 演化出来的Item 实例
    public int                  msgIndex;                   //临时数据,仅用于记录发送此项内容
    public int                  pack;                       //临时数据,仅用于记录发送此Item时的pack位置
    public int                  slot;                       //临时数据,仅用于记录发送此Item时的slot位置
    public bool                 isFromSelf;
    public LEAGUE_CASTES        caste;                      //职业
    public int                  vip;                        //vip等级
    public bool                 isNewMsg;
    public DlgVoiceItem         uiCell;                      //语音消息的指针
    public VoiceItem            voiceItem;                   //比上面的uiCell要好一点
    public byte                 flag;                       //一些标记 比如 不在主界面聊天时显示
    public int                  ChatSkin_ID;                //聊天气泡ID

    public ChatMsg()
    {
        time = 0;
        channel = UENetDef.ChatChannel.LOCAL;
        playerName = string.Empty;
        msg = string.Empty;
        item = null;
        msgIndex = 0;
        pack = 0;
        slot = 0;
        isNewMsg = true;
        uiCell = null;
        voiceItem = null;
        flag = 0;
        caste = LEAGUE_CASTES.CASTE_RESERVE;
        vip = 0;
        ChatSkin_ID = -1;
    }

    public ChatMsg(ChatMsg orig)
    {
        time = orig.time;
        channel = orig.channel;
        msg = orig.msg;
        // Reference fields such as item, uiCell and voiceItem are shared with the original rather
        // than duplicated, so changes to those objects show through both messages.
        item = orig.item;
        msgIndex = orig.msgIndex;
        pack = orig.pack;
        slot = orig.slot;
        isNewMsg = true;    // 这个直接设为true，因为这个对象实现是用于保存未发出的私聊聊天
        uiCell = orig.uiCell;
        voiceItem = orig.voiceItem;
        flag = orig.flag;
        caste = orig.caste;
        vip = orig.vip;
        isFromSelf = orig.isFromSelf;
        playerName = orig.playerName;
        playerID = orig.playerID;
        ChatSkin_ID = orig.ChatSkin_ID;
    }

    /// <summary>
    /// 是否能在聊天主界面的mini聊天框中显示
    /// </summary>
    /// <returns></returns>
    public bool CanShowInChatMini()
    {
        // Fight and cross-server messages never reach the mini box; otherwise flag is compared as
        // a whole byte, so any value but NOT_SHOW_IN_CHAT_MINI, including 0, lets the message
        // show.
        return channel!=UENetDef.ChatChannel.FIGHT && channel!=UENetDef.ChatChannel.CROSS && flag!= ChatMsgFlag.NOT_SHOW_IN_CHAT_MINI;
    }

    ///是否是玩家聊天
    public bool IsPlayerMsg()
    {
        return UENetDef.IsPlayerID(playerID);
    }

    //是否是好友聊天
    public bool IsFriendChat()
    {
        // Non-player senders are never friend chats; then the friend list and the temporary friend
        // list are both searched by playerID, and a missing friend manager yields false.
        if (IsPlayerMsg() == false)
        {
            return false;
        }

        //好友
        if (UEGlobal.GetFriendMan() != null)
        {
            if (UEGlobal.GetFriendMan().GetFriendByID(playerID) != null)
            {
                return true;
            }
            //临时好友(迷你资料获得一个假的临时好友)
            if (UEGlobal.GetFriendMan().GetTempFriendByID(playerID) != null)
            {
                return true;
            }
        }
        return false;
    }

    ///发送者ID,包括自己和其他玩家
    public long GetSenderID()
    {
        // For the host's own messages playerID is ignored and the host ID is returned, so
        // comparisons against the host match however playerID was filled.
        return isFromSelf ? UEGlobal.GetHostPlayerID() : playerID;
    }

    public string GetTimeStr()
    {
        DateTime servTime = UEGlobal.GetGame().GetServDateTime((int)time);
        return String.Format(UEGlobal.GetString("STRING_TIME_HMS_TIME"),
            servTime.Hour,
            servTime.Minute,
            servTime.Second);
    }

    public override string ToString()
    {
        return "[" + GetTimeStr() + "]" + msg;
    }

    public string GetShowPlayerName(bool isShowMeIfSelf = false,bool isServerNameWithColor=true)
    {
        string showPlayerName=null;

        // Example: with isShowMeIfSelf true a host message shows the localized self label, with
        // false the host's current name, and anyone else's shows the stored playerName.
        if (UEGlobal.GetHostPlayerID()== GetSenderID())
        {
            if (isShowMeIfSelf)
            {
                showPlayerName = UEGlobal.GetString("CHAT_SELF");
            }
            else
            {
                showPlayerName = UEGlobal.GetHostPlayerName();
            }
        }
        else
        {
            showPlayerName = playerName;
        }

        if (channel==UENetDef.ChatChannel.CROSS)//跨服消息，在名字前面添加 [名字]:
        {
            // The color is looked up using the channel's enum value as an index into
            // msChannelColorSign, and false passes null for no color; the server tag is keyed by
            // playerID, not by the sender ID resolved above.
            string nameColor= isServerNameWithColor ? UEGlobal.GetString(UEChatMan.msChannelColorSign[(int)channel]) : null;
            showPlayerName = UEChatMan.GetPlayerNameWithServer(playerID, showPlayerName, nameColor);
        }
        return showPlayerName;
    }
};
