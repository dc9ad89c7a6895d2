// Stands in for the game server: a red packet sent by a role and what is left in it.
using System.Collections.Generic;
using LANRAREL.Rpcdata;

public class GSRedPacket
{
    public long id { get; set; }
    public long sender { get; set; }
    public string sender_name { get; set; }
    // RedPacketType: 16 the world's, 32 a guild's.
    public byte type { get; set; }
    public int total_amount { get; set; }
    public int amount_left { get; set; }
    public int count_left { get; set; }
    public int total_count { get; set; }
    // Who took a share, and how much.
    public List<GSRedPacketShare> receivers { get; set; } = new List<GSRedPacketShare>();

    // The packet as the client lists it.
    public RedPacketBrief Brief()
    {
        RedPacketBrief brief = new RedPacketBrief();
        brief.id = (uint)id;
        brief.sender_id = sender;
        brief.sender_name = UEDataUtil.MarshalString(sender_name);
        brief.total_amount = total_amount;
        return brief;
    }
}

public class GSRedPacketShare
{
    public long roleid { get; set; }
    public string name { get; set; }
    public int amount { get; set; }
}
