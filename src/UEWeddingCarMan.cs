/// <summary>
/// Keeps the wedding parade under way: who marries and when it started.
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

    public void Parade(long brideId, long groomId, int startTime, int weddingIndex)
    {
        BrideId = brideId;
        GroomId = groomId;
        StartTime = startTime;
        WeddingIndex = weddingIndex;
    }

    public override bool OnLeaveWorld()
    {
        BrideId = 0;
        GroomId = 0;
        return true;
    }
}
