/*
 * Holds announced red packets in one list with at most one entry per id. Every lookup, the
 * unreceived check and both type filters scan that list in order. The filters return a new list on
 * each call, but it holds the same packet objects as the stored list.
 */
using System.Collections.Generic;

/// <summary>
/// The red packets announced to the host, by id, in the order they came.
/// </summary>
public class UERedPacketMan
{
    private readonly List<RedPacketInfo> mPackets = new List<RedPacketInfo>();

    public void AddRedPacket(RedPacketInfo packet)
    {
        if (packet == null)
            return;
        // Removing first keeps ids unique. For example, adding id 7 twice leaves only the later
        // object, now at the end of the list.
        DeleteRedPacket(packet.mRedPacketID);
        mPackets.Add(packet);
    }

    public void DeleteRedPacket(long id)
    {
        mPackets.RemoveAll(delegate(RedPacketInfo p) { return p.mRedPacketID == id; });
    }

    public RedPacketInfo FindRedPacketByID(long id)
    {
        return mPackets.Find(delegate(RedPacketInfo p) { return p.mRedPacketID == id; });
    }

    public RedPacketType GetPacketTypeByID(long id)
    {
        RedPacketInfo p = FindRedPacketByID(id);
        // An id not in the list yields World rather than a failure.
        return p == null ? RedPacketType.World : p.mType;
    }

    public bool HasUnReceivedRedPacket()
    {
        return mPackets.Exists(delegate(RedPacketInfo p) { return !p.mHasReceived; });
    }

    public List<RedPacketInfo> WorldRedPacket()
    {
        return mPackets.FindAll(delegate(RedPacketInfo p) { return p.mType == RedPacketType.World; });
    }

    public List<RedPacketInfo> LeagueRedPacket()
    {
        return mPackets.FindAll(delegate(RedPacketInfo p) { return p.mType == RedPacketType.League; });
    }
}
