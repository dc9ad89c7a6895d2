using System.Xml;

/// <summary>
/// What to preload at given moments of the game: Config&amp;GamePreLoadConfig, in the layout of
/// the scene preload config, each entry's id being a GAME_PRECACHE_DEFINE value. The lists go to
/// UEPreCacheMan.GamePreCacheMan.
/// </summary>
public class UEGamePreCacheConfig : UEScnPreCacheConfig
{
    protected override void ParseData(XmlDocument document)
    {
        base.ParseData(document);
        UEPreCacheMan.GamePreCacheMan.DicCacheInfo = mCacheMap;
    }
}
