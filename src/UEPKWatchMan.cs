/// <summary>
/// Watching another's PK: whether the host is watching one now, and whom.
/// </summary>
public class UEPKWatchMan
{
    public bool PKWatchOn;
    public long WatchedRoleID;

    public void StartWatch(long roleId)
    {
        WatchedRoleID = roleId;
        PKWatchOn = true;
    }
}
