/// <summary>
/// Counts how long the host has fought by the auto fight in this session, in milliseconds.
/// </summary>
public class UEHangUpTick
{
    public ulong HangUpTime { get; private set; }

    public void Tick(uint deltime)
    {
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null && robot.IsRunning())
        {
            HangUpTime += deltime;
        }
    }
}
