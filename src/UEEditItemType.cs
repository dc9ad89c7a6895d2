/// <summary>
/// The kinds of item a chat line can carry as a link.
/// </summary>
public enum UEEditItemType
{
    None = 0,
    IvtrItem,
    Voice,
    AnnounceCoord,
    Sacrifice,
    HomeNewWorld,
    HomeHouseBuy,
    IndoorUpdate,
    RedPacket_world_link,
    RedPacket_league_link,
}
