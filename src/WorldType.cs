/// <summary>
/// World types, where only the game world, with value 0, is defined.
/// </summary>
public enum WorldType
{
    WORLD_TYPE_GAME = 0,
}
