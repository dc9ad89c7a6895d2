/// <summary>
/// Where the host stands with a house, as the server's house_state tells it; unknown before the
/// host's house info has come.
/// </summary>
public enum UEHostHomeState
{
    HOME_PLAYER_UNKNOW = -1,
    HOME_PLAYER_NONE = 0,
    HOME_PLAYER_BIDDING,
    HOME_PLAYER_OWNER,
}
