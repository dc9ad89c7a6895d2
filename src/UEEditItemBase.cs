
/// <summary>
/// An item carried by a chat line as a link: written into the text as
/// "[url=TYPE:DATA]TEXT[/url]", where TYPE is its kind's number, DATA what the link needs to act
/// ('|' between fields) and TEXT what the line shows.
/// </summary>
public class UEEditItemBase
{
    public const string URL_BEGIN = "[url=";
    public const string URL_END = "[/url]";

    public UEEditItemType ItemType { get; protected set; }
    // What the line shows for it.
    protected string mShowText = string.Empty;

    protected UEEditItemBase(UEEditItemType type)
    {
        ItemType = type;
    }

    public static UEEditItemBase CreateItem(UEEditItemType type)
    {
        switch (type)
        {
            case UEEditItemType.Voice: return new UELinkVoice();
            case UEEditItemType.Sacrifice: return new UESacrificeHelp();
            case UEEditItemType.IvtrItem: return new UELinkIvtrItem();
            case UEEditItemType.AnnounceCoord: return new UELinkCoordBase(type);
            case UEEditItemType.HomeNewWorld: return new UEHomeNewWorldOpenMsg(type);
            case UEEditItemType.HomeHouseBuy: return new UEHomeHouseBuyMsg(type);
            case UEEditItemType.IndoorUpdate: return new UEIndoorUpdateMsg(type);
            case UEEditItemType.RedPacket_world_link: return new UERedPacketWorldLink(type);
            case UEEditItemType.RedPacket_league_link: return new UERedPacketLeagueLink(type);
        }
        return null;
    }

    /// <summary>
    /// The fields the link carries.
    /// </summary>
    protected virtual string[] Fields()
    {
        return new string[0];
    }

    /// <summary>
    /// Builds what the line shows from the fields set.
    /// </summary>
    public virtual void CreateContent()
    {
    }

    public string Serialize()
    {
        return (int)ItemType + ":" + string.Join("|", Fields());
    }

    public virtual string GetText()
    {
        return URL_BEGIN + Serialize() + "]" + mShowText + URL_END;
    }

    /// <summary>
    /// The url part of the first link in a chat line; empty when it has none.
    /// </summary>
    public static string GetUrl(string msg)
    {
        if (string.IsNullOrEmpty(msg))
            return string.Empty;
        int begin = msg.IndexOf(URL_BEGIN);
        if (begin < 0)
            return string.Empty;
        begin += URL_BEGIN.Length;
        int end = msg.IndexOf(']', begin);
        return end < 0 ? string.Empty : msg.Substring(begin, end - begin);
    }

    public static UEEditItemType UnserializeItemType(string url)
    {
        if (string.IsNullOrEmpty(url))
            return UEEditItemType.None;
        int colon = url.IndexOf(':');
        int type;
        if (!int.TryParse(colon < 0 ? url : url.Substring(0, colon), out type))
            return UEEditItemType.None;
        return (UEEditItemType)type;
    }

    public static string[] UnserializeFields(string url)
    {
        int colon = url == null ? -1 : url.IndexOf(':');
        return colon < 0 ? new string[0] : url.Substring(colon + 1).Split('|');
    }
}
