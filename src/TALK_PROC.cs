/// <summary>
/// A DATA_BASE record with one TalkType value, NORMAL (0) or FULL_SCREEN (1).
/// </summary>
public class TALK_PROC : DATA_BASE
{
    public TalkType type;

    public enum TalkType
    {
        NORMAL = 0,
        FULL_SCREEN = 1,
    }
}
