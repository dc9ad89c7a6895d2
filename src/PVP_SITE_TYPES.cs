/// <summary>
/// The sites leagues fight for and hold (UEGlobal.GetOccupationLeagueID's site).
/// </summary>
public enum PVP_SITE_TYPES
{
    MGF_NONE = 0,
    MGF_MONOPOLY,
}
