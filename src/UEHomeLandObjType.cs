/// <summary>
/// Its value fills the low byte of UEHomeLandObjMan's key.
/// </summary>
public enum UEHomeLandObjType
{
    Just_For_Pathfinding = 0,
}
