/// <summary>
/// Furniture logic kinds: Error is -1, Normal 0 and SingleFixed 1.
/// </summary>
public enum FurnitureLogicType
{
    Error = -1,
    Normal = 0,
    SingleFixed,
}
