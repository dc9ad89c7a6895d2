/// <summary>
/// Frames per second, counted over each second of ticks.
/// </summary>
public class UEFPSInfo
{
    private uint mTime;
    private int mFrames;

    public float FPS { get; private set; }

    public void Tick(uint deltime)
    {
        mFrames++;
        mTime += deltime;
        if (mTime >= 1000)
        {
            FPS = mFrames * 1000.0f / mTime;
            mFrames = 0;
            mTime = 0;
        }
    }
}
