/// <summary>
/// Furniture kinds: ERROR is -1, NORMAL 0, then FLOOR 1 onward.
/// </summary>
public enum UEHomeFurnitureType
{
    ERROR = -1,
    NORMAL = 0,
    FLOOR,
    WALL,
    CEILING,
    DOOR,
    WINDOW,
    CARPET,
    MURAL,
    DROPLIGHT,
    FIREPLACE,
}
