/// <summary>
/// Walks a bezier path over time: bound to a path, started, and ticked, it tells how long it has
/// walked and how long the path takes (the time of its last sample), in milliseconds.
/// </summary>
public class UEBezierWalker
{
    private BelraVex.UEScnDataBezier mBezier;
    private bool mWalking;
    private bool mLoop;

    public int TotalTime { get; private set; }
    public int TimeCnt { get; private set; }

    public bool BindBezier(BelraVex.UEScnDataBezier bezier)
    {
        if (bezier == null || bezier.LstPathMoveSamples == null || bezier.LstPathMoveSamples.Count == 0)
            return false;
        mBezier = bezier;
        TotalTime = (int)(bezier.LstPathMoveSamples[bezier.LstPathMoveSamples.Count - 1].Time * 1000);
        TimeCnt = 0;
        mWalking = false;
        return true;
    }

    /// <summary>
    /// Starts from the path's head; a looping walk goes on from the head when it ends.
    /// </summary>
    public void StartWalk(bool loop, bool fromHead)
    {
        if (mBezier == null)
            return;
        mLoop = loop;
        if (fromHead)
            TimeCnt = 0;
        mWalking = true;
    }

    public void Tick(uint deltime)
    {
        if (!mWalking)
            return;
        TimeCnt += (int)deltime;
        if (TimeCnt >= TotalTime)
        {
            if (mLoop && TotalTime > 0)
            {
                TimeCnt %= TotalTime;
            }
            else
            {
                TimeCnt = TotalTime;
                mWalking = false;
            }
        }
    }
}
