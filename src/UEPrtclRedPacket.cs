/*
 * Handles three red-packet messages from the server: a refresh that adds one packet and announces
 * it in chat, a brief list that adds packets in bulk, and a detail reply that attaches receiver
 * data to a packet already held. Each handler first needs a session and the red packet manager
 * from UEGlobal. It then builds RedPacketInfo or RedPacketReceivedInfo from the wire data and
 * stores it in that shared manager. The world or league dialog is refreshed afterwards if it
 * exists. RegisterPrtclRedPacket binds the three handlers to their message codes on a
 * ProtocolHandler.
 */
using LANRAREL;
using System;
using System.Text;
using UnityEngine;

internal class UEPrtclRedPacket
{
    public UEPrtclRedPacket()
    {
    }

    /// <summary>
    /// Returns 1 when there is no session or the channel is neither 1 nor 4, and 0 when the manager
    /// is missing or the packet was handled.
    /// </summary>
    private static int On_Protocol_RefreshRedPacket(Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return 1;
        }
        RefreshRedPacket refreshRedPacket = (RefreshRedPacket) protocol;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
        {
            return 0;
        }
        // The sender name arrives marshalled; it is unmarshalled once here and shared by both
        // channel branches.
        string name = UEDataUtil.UnmarshalString(refreshRedPacket.packet_brief.sender_name);
        RedPacketInfo redPacket = null;
        // Channel 1 maps to World and channel 4 to League. Any other value leaves redPacket null,
        // so the handler returns before the manager is touched.
        if (refreshRedPacket.channel == 1)
        {
            redPacket = new RedPacketInfo(refreshRedPacket.packet_brief.id, refreshRedPacket.packet_brief.sender_id, name, RedPacketType.World, refreshRedPacket.packet_brief.total_amount);
        }
        else if (refreshRedPacket.channel == 4)
        {
            redPacket = new RedPacketInfo(refreshRedPacket.packet_brief.id, refreshRedPacket.packet_brief.sender_id, name, RedPacketType.League, refreshRedPacket.packet_brief.total_amount);
        }
        if (redPacket == null)
        {
            return 1;
        }
        // The packet is stored before the chat link is built and before the dialog's OnInit is
        // rerun, so both steps run after the manager already holds it.
        redPacketMan.AddRedPacket(redPacket);
        if (refreshRedPacket.channel == 1)
        {
            string senderName = redPacket.mSenderName;
            uint num = redPacket.mRedPacketID;
            int totalAmout = redPacket.mTotalAmout;
            // The link item is keyed by the packet id. Its text becomes format argument {2}, after
            // the sender name {0} and the total amount {1}.
            UERedPacketWorldLink link = UERedPacketWorldLink.CreateLinkItem(UEEditItemType.RedPacket_world_link, num);
            string broadcastMsg = string.Format(UEGlobal.GetString("RedPacket_World_BroadCast"), senderName, totalAmout, link.GetText());
            UEGlobal.AddChatMessage(broadcastMsg, UENetDef.ChatChannel.WORLD, -1L, null, 0, 0, null, -1L, 0, -1);
            // GetDialog may return null; OnInit is rerun only on a dialog that exists.
            DlgRedPacketWorld dialog = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
            if (dialog != null)
            {
                dialog.OnInit();
            }
        }
        else if (refreshRedPacket.channel == 4)
        {
            string senderName = redPacket.mSenderName;
            uint num = redPacket.mRedPacketID;
            int totalAmout = redPacket.mTotalAmout;
            // Mirrors the world branch but uses the league link type, the league broadcast string
            // and the LEAGUE chat channel.
            UERedPacketLeagueLink link = UERedPacketLeagueLink.CreateLinkItem(UEEditItemType.RedPacket_league_link, num);
            string broadcastMsg = string.Format(UEGlobal.GetString("RedPacket_League_BroadCast"), senderName, totalAmout, link.GetText());
            UEGlobal.AddChatMessage(broadcastMsg, UENetDef.ChatChannel.LEAGUE, -1L, null, 0, 0, null, -1L, 0, -1);
            DlgRedPacketLeague league = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
            if (league != null)
            {
                league.OnInit();
            }
        }
        return 0;
    }

    private static int On_Protocol_QueryRedPacketBrief_RE(Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return 1;
        }
        QueryRedPacketBrief_Re rqst = (QueryRedPacketBrief_Re) protocol;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
        {
            return 0;
        }
        // Reverse works in place on the reply's list, so the manager receives the briefs in
        // reverse wire order. For example, wire order A, B, C is added as C, B, A.
        rqst.redpacket_list.Reverse();
        foreach (LANRAREL.Rpcdata.RedPacketBrief brief in rqst.redpacket_list)
        {
            string name = UEDataUtil.UnmarshalString(brief.sender_name);
            // Every brief in this reply is stored as League; this reply carries no channel value.
            RedPacketInfo redPacket = new RedPacketInfo(brief.id, brief.sender_id, name, RedPacketType.League, brief.total_amount);
            redPacketMan.AddRedPacket(redPacket);
        }
        return 0;
    }

    private static int On_Protocol_QueryRedPacketDetail_RE(Protocol protocol)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return 1;
        }
        QueryRedPacketDetail_Re re = (QueryRedPacketDetail_Re) protocol;
        UERedPacketMan redPacketMan = UEGlobal.GetRedPacketMan();
        if (redPacketMan == null)
        {
            return 0;
        }
        // A detail whose id is not already held by the manager is dropped with return 0, and
        // nothing is stored.
        RedPacketInfo redPacket = redPacketMan.FindRedPacketByID(re.packet_detail.id);
        if (redPacket == null)
        {
            return 0;
        }
        RedPacketReceivedInfo item = new RedPacketReceivedInfo();
        item.mSenderProf = re.packet_detail.sender.prof;
        item.mSenderGender = re.packet_detail.sender.gender;
        item.mReceivedNum = re.packet_detail.received_num;
        item.mTotalNum = re.packet_detail.total_num;
        item.mLuckyDogName = UEDataUtil.UnmarshalString(re.packet_detail.luckiest_receiver.name);
        item.mLuckyDogAmount = re.packet_detail.luckiest_receiver.amount;
        // One RedPacketSingleReceiverInfo is appended per receiver, in wire order; an empty
        // receiver list adds no entries.
        foreach (LANRAREL.Rpcdata.RedPacketReceiverInfo info3 in re.packet_detail.receiver_list)
        {
            RedPacketSingleReceiverInfo info4 = new RedPacketSingleReceiverInfo();
            info4.mReceiverName = UEDataUtil.UnmarshalString(info3.name);
            info4.mReceivedAmount = info3.amount;
            item.mReceiverList.Add(info4);
        }
        redPacket.AddReceiverInfo(item);
        // The manager's stored type for this id, not the reply itself, chooses which dialog shows
        // the detail. A type other than World or League shows nothing.
        RedPacketType packetTypeByID = redPacketMan.GetPacketTypeByID(re.packet_detail.id);
        if (packetTypeByID == RedPacketType.World)
        {
            DlgRedPacketWorld world = UEGlobal.GetUIMan().GetDialog<DlgRedPacketWorld>();
            if (world != null)
            {
                world.ShowDetail();
            }
        }
        else if (packetTypeByID == RedPacketType.League)
        {
            DlgRedPacketLeague league = UEGlobal.GetUIMan().GetDialog<DlgRedPacketLeague>();
            if (league != null)
            {
                league.ShowDetail();
            }
        }
        return 0;
    }

    public static void RegisterPrtclRedPacket(LANRAREL.ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        // All three codes use a HandlerStub with the same second argument, 2. A null handler makes
        // this method return before any registration.
        handler.RegisterHandler(0xbc3, new HandlerStub(On_Protocol_RefreshRedPacket, 2));
        handler.RegisterHandler(0xbc0, new HandlerStub(On_Protocol_QueryRedPacketBrief_RE, 2));
        handler.RegisterHandler(0xbc2, new HandlerStub(On_Protocol_QueryRedPacketDetail_RE, 2));
    }
}
