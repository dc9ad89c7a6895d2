/// <summary>
/// Bits of a role's spread status: the role invited others (master) or was invited (follower).
/// </summary>
public enum RoleInfoSpreadStatus
{
    ROLE_STATUS_SPREAD_MASTER = 1,
    ROLE_STATUS_SPREAD_FOLLOWER = 2,
}
