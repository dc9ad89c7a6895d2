/// <summary>
/// The general limits (UEGlobal.IsLimited ids) that code names: helping a league member's
/// sacrifice is the sacrifice's limit.
/// </summary>
public static class limitType
{
    public const int HELPSACRIFICE = 58;
}
