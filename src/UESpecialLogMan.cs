/// <summary>
/// A log of its own for the voice SDK's callbacks; it goes to the game's log.
/// </summary>
public static class UESpecialLogMan
{
    public static void LogError(string msg)
    {
        BelraVex.UELogMan.LogError("[special] " + msg);
    }
}
