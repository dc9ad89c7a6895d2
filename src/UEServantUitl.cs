/// <summary>
/// Servant checks that follow the pack and the servants' stars: whether a servant can be
/// activated (its stone is in the pack), and a shape opened by a servant's new stars.
/// </summary>
public static class UEServantUitl
{
    public static bool CheckCanActiveServant()
    {
        UEHostServant servant = UEGlobal.GetHostServant();
        return servant != null && servant.GetCanActiveServants().Count > 0;
    }

    /// <summary>
    /// Whether the servant's stars now open a shape; the quick action offers it.
    /// </summary>
    public static bool CheckUnlockServantShape(long tid)
    {
        UEHostServant servant = UEGlobal.GetHostServant();
        return servant != null && servant.CanUnlockServantShape();
    }
}
