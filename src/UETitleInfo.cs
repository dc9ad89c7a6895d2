/// <summary>
/// A title the host owns, and until when (0 for ever).
/// </summary>
public class UETitleInfo
{
    public int id;
    public int expireTime;
}
