namespace UEPlatform
{
    /// <summary>
    /// The build's game id. Ids from 100 up are channel builds that log in through the channel
    /// SDK; SPECIAL builds read the server list and notice that come with the client.
    /// </summary>
    public enum GAME_ID
    {
        DEFAULT = 0,
        SPECIAL = 1,
    }
}
