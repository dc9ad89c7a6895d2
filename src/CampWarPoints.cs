/// <summary>
/// The kinds of a camp war map's points (their PointType): the two camps' towers, then the
/// fortified strongpoints.
/// </summary>
public enum CampWarPoints
{
    E_NONE = 0,
    E_TOWER_A = 1,
    E_TOWER_B = 2,
    E_FORTIFIED = 3,
}
