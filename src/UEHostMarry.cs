/// <summary>
/// The host's marriage as the server last sent it: the couple, and the intimacy (the marriage's
/// reputation) that tasks ask for.
/// </summary>
public class UEHostMarry
{
    public LANRAREL.Rpcdata.CoupleMember CoupleInfo;

    public int GetCurMarryRepu()
    {
        return CoupleInfo == null ? 0 : CoupleInfo.intimacy;
    }

    public long GetSpouseID()
    {
        if (CoupleInfo == null)
            return 0;
        return CoupleInfo.husband == UEGlobal.GetHostPlayerID() ? CoupleInfo.wife : CoupleInfo.husband;
    }
}
