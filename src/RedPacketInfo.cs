using System.Collections.Generic;

/// <summary>
/// A red packet as its notice brings it (id, sender, channel, total) and, once asked for, who
/// received how much of it; whether the host has grabbed it and how much.
/// </summary>
public class RedPacketInfo
{
    public uint mRedPacketID;
    public long mSenderID;
    public string mSenderName;
    public RedPacketType mType;
    public int mTotalAmout;
    public bool mHasReceived;
    public int mReceivedAmount;
    public RedPacketReceivedInfo mReceivedInfo;

    public RedPacketInfo(uint id, long senderId, string senderName, RedPacketType type, int totalAmount)
    {
        mRedPacketID = id;
        mSenderID = senderId;
        mSenderName = senderName;
        mType = type;
        mTotalAmout = totalAmount;
    }

    public bool HasReceived()
    {
        return mHasReceived;
    }

    public void AddReceiverInfo(RedPacketReceivedInfo info)
    {
        mReceivedInfo = info;
    }
}

/// <summary>
/// The receivers of a red packet: how many took part of it out of how many, and its luckiest.
/// </summary>
public class RedPacketReceivedInfo
{
    public byte mSenderProf;
    public byte mSenderGender;
    public int mReceivedNum;
    public int mTotalNum;
    public string mLuckyDogName;
    public int mLuckyDogAmount;
    public List<RedPacketSingleReceiverInfo> mReceiverList = new List<RedPacketSingleReceiverInfo>();
}

public class RedPacketSingleReceiverInfo
{
    public string mReceiverName;
    public int mReceivedAmount;
}
