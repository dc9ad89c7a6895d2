/// <summary>
/// Watching another's PK: whether the host is watching one now.
/// </summary>
public class UEPKWatchMan
{
    public bool PKWatchOn;
}
