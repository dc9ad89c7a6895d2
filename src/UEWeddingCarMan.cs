/// <summary>
/// Keeps the wedding parade under way: who marries and when it started; the host who marries rides
/// in it until it ends.
/// </summary>
public class UEWeddingCarMan : UEManager
{
    public UEWeddingCarMan(UEWorld world) : base(world)
    {
    }

    public long BrideId { get; private set; }
    public long GroomId { get; private set; }
    public int StartTime { get; private set; }
    public int WeddingIndex { get; private set; }

    /// <summary>
    /// Records the wedding, then puts the host into the parade state only when he is its bride or
    /// groom and not already in a parade, so a repeated call leaves a running parade as it is.
    /// </summary>
    public void Parade(long brideId, long groomId, int startTime, int weddingIndex)
    {
        BrideId = brideId;
        GroomId = groomId;
        StartTime = startTime;
        WeddingIndex = weddingIndex;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.FSM != null && (host.CID == brideId || host.CID == groomId) && !host.IsInParade())
        {
            host.FSM.ChangeCurState(STATE_ID.STATE_WEDDINGPARADE, EVENT_ID.EVENT_UNKNOWN);
        }
    }

    /// <summary>
    /// Sends a host who is in a parade back to standing; only the two ids are reset to 0, while
    /// StartTime and WeddingIndex keep their last values.
    /// </summary>
    public void EndParade()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.IsInParade())
        {
            host.FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        }
        BrideId = 0;
        GroomId = 0;
    }

    /// <summary>
    /// Clears the ids as EndParade does but leaves the host's state alone.
    /// </summary>
    public override bool OnLeaveWorld()
    {
        BrideId = 0;
        GroomId = 0;
        return true;
    }
}
