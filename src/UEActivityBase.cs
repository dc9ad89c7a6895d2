/// <summary>
/// An activity of the host, by its template id: whether it has not begun, is on or is over.
/// </summary>
public class UEActivityBase
{
    public enum ActivityState
    {
        NotStart = 0,
        Doing,
        End,
    }

    public long ID { get; protected set; }
    // Server times (seconds); 0 is open-ended.
    public int BeginTime;
    public int EndTime;

    public UEActivityBase(long id)
    {
        ID = id;
    }

    public int GetID()
    {
        return (int)ID;
    }

    public virtual ActivityState GetState()
    {
        int now = UEGlobal.GetGame() != null ? UEGlobal.GetGame().GetServGMTTime() : UETimeUtil.GetTime();
        if (BeginTime > 0 && now < BeginTime)
            return ActivityState.NotStart;
        if (EndTime > 0 && now >= EndTime)
            return ActivityState.End;
        return ActivityState.Doing;
    }
}
