/// <summary>
/// Why a member left a team: by choice, kicked out, the team dismissed, or kept (the team goes on
/// without it).
/// </summary>
public enum TEAM_LEAVE_REASON
{
    TEAM_LEAVE_REASON_VOLUNTARILY = 0,
    TEAM_LEAVE_REASON_KICKOUT,
    TEAM_LEAVE_REASON_DISMISS,
    TEAM_LEAVE_REASON_KEEP,
}
