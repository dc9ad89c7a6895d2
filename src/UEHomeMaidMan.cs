using System.Collections.Generic;

/// <summary>
/// The maids of the host's home: those unlocked (by template) and the one active in its slot.
/// </summary>
public class UEHomeMaidMan
{
    public List<uint> unlockMaid = new List<uint>();
    public int ActiveIndex = -1;
    public uint ActiveMaidTid;

    public UEGSS2CHomeGetMaidRe LastGetMaidRe { get; private set; }
    public UEGSS2CHomeActiveMaidRe LastActiveMaidRe { get; private set; }

    public void AddMaid(uint tid)
    {
        if (!unlockMaid.Contains(tid))
            unlockMaid.Add(tid);
    }

    public void ActiveMaid(int index, uint tid)
    {
        AddMaid(tid);
        ActiveIndex = index;
        ActiveMaidTid = tid;
    }

    public void OnMsgHomeGetMaidRe(UEGSS2CHomeGetMaidRe cmd)
    {
        LastGetMaidRe = cmd;
    }

    public void OnMsgHomeActiveMaidRe(UEGSS2CHomeActiveMaidRe cmd)
    {
        LastActiveMaidRe = cmd;
    }
}
