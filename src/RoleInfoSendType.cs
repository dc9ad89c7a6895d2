/// <summary>
/// Reasons role info is sent; SDKMan.LoginRoleInfo uses each member's name as the event name.
/// </summary>
public enum RoleInfoSendType
{
    LOGIN,
    CREATE_NEW_ROLE,
    INFO_CHANGE,
}
