using LANRAREL.Common;

/// <summary>
/// One altar of the league's sacrifice: how far it is, and who helped finish it.
/// </summary>
public class SacrificeAltarInfo
{
    public uint sacrifice_id;
    public byte status;
    public long helper;

    public void Marshal(OctetsStreamLE os)
    {
        os.marshal(sacrifice_id);
        os.marshal(status);
        os.marshal(helper);
    }

    public void UnMarshal(OctetsStreamLE os)
    {
        sacrifice_id = os.unmarshal_uint();
        status = os.unmarshal_byte();
        helper = os.unmarshal_long();
    }
}

/// <summary>
/// The host's sacrifice altars as the server last sent them and when they refresh. The red point
/// warns while an altar is not finished and the refresh is near.
/// </summary>
public class UESacrificeMan
{
    public enum SacrificeState
    {
        None = 0,
        Complete_Selt,
        Complete_Other,
    }

    // How many times a day the host can help others.
    public const int MAX_HELP_NUM = 3;
    // How long before the refresh an unfinished altar is warned of, in seconds.
    public const int WARNING_SECONDS = 3600;

    public SacrificeAltarInfo[] AltarInfo = new SacrificeAltarInfo[0];
    // The server time at which the altars are refreshed.
    public int mRefreshTime;

    public int GetMaxHelpNum()
    {
        return MAX_HELP_NUM;
    }

    public bool IsRemainingTimeWarning()
    {
        if (AltarInfo == null || mRefreshTime <= 0)
            return false;
        int left = mRefreshTime - UETimeUtil.GetTime();
        if (left <= 0 || left > WARNING_SECONDS)
            return false;
        for (int i = 0; i < AltarInfo.Length; i++)
        {
            if (AltarInfo[i] != null && AltarInfo[i].status == (byte)SacrificeState.None)
                return true;
        }
        return false;
    }
}
