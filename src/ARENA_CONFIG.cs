/// <summary>
/// Arena config listing its open windows, each running from one weekday time to another.
/// </summary>
public class ARENA_CONFIG : DATA_BASE
{
    public OPEN_TIME[] openTimes;

    public class OPEN_TIME
    {
        public WEEKDAY_TIME start;
        public WEEKDAY_TIME end;
    }
}
