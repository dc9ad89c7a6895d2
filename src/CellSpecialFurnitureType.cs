/// <summary>
/// Special furniture kinds of a cell: NONE (0) or RAISE (1).
/// </summary>
public enum CellSpecialFurnitureType
{
    NONE = 0,
    RAISE,
}
