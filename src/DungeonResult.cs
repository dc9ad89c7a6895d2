/// <summary>
/// Result codes: SUCCESS is 0, then LEVEL_LOW, NO_TIMES and IN_DUNGEON are numbered 1 to 3.
/// </summary>
public enum DungeonResult
{
    SUCCESS = 0,
    LEVEL_LOW,
    NO_TIMES,
    IN_DUNGEON,
}
