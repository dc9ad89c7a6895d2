// Stands in for the game server's link: the shops' answers (a red packet's record).
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // Who took how much of a packet, its luckiest receiver first among equals.
    private void OnQueryRedPacketDetail(QueryRedPacketDetail p)
    {
        GSRedPacket packet = mStore.FindRedPacket(p.packet_id);
        if (packet == null)
        {
            return;
        }
        QueryRedPacketDetail_Re re = new QueryRedPacketDetail_Re();
        re.roleid = p.roleid;
        re.packet_detail.id = (uint)packet.id;
        re.packet_detail.sender.roleid = packet.sender;
        re.packet_detail.sender.name = UEDataUtil.MarshalString(packet.sender_name);
        re.packet_detail.total_num = packet.total_count;
        re.packet_detail.received_num = packet.receivers.Count;
        foreach (GSRedPacketShare share in packet.receivers)
        {
            RedPacketReceiverInfo info = new RedPacketReceiverInfo();
            info.roleid = share.roleid;
            info.name = UEDataUtil.MarshalString(share.name);
            info.amount = share.amount;
            re.packet_detail.receiver_list.Add(info);
            if (share.amount > re.packet_detail.luckiest_receiver.amount)
            {
                re.packet_detail.luckiest_receiver = info;
            }
        }
        Send(re);
    }
}
