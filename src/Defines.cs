/// <summary>
/// Values the game names in common: an id that is no player's.
/// </summary>
public static class Defines
{
    public const long INVALID_CID = -1;
}
