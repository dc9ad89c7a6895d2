// Stands in for the game server's templates: a profession's base props, from its class config, the exp
// that each level needs and the VIP level's bounty exp ratio.
using System;
using System.Globalization;
using System.Xml;

public partial class GSTemplates
{
    // The prop's value in the class config of the profession, plus its gain (name_lvlup) for each
    // level above the first.
    public int BaseProp(int prof, int level, string name)
    {
        XmlElement conf = Find("CHARACTER_CLASS_CONFIG", (UEDataUtil.CHARACTER_CLASS_CONFIG_ID + (uint)prof).ToString());
        return Attr(conf, name) + Attr(conf, name + "_lvlup") * Math.Max(0, level - 1);
    }

    // The exp that a role of the level needs for the next, the level's row of the level-exp config
    // as the client reads it; 0 past its last row.
    public long LevelExp(int level)
    {
        XmlElement conf = Find("PLAYER_LEVELEXP_CONFIG", UEDataUtil.PLAYER_LEVELEXP_CONFIG_ID.ToString());
        XmlNodeList rows = conf == null ? null : conf.GetElementsByTagName("player_levels");
        return rows != null && level >= 0 && level < rows.Count ? Attr((XmlElement)rows[level], "need_exp") : 0;
    }

    // The bounty exp ratio of the VIP level, its row of the VIP config as the client reads it
    // (UEHostVip.GetExpAddition); 1 without one.
    public float BountyExpRatio(int vipLevel)
    {
        XmlElement conf = Find("VIP_CONFIG", UEDataUtil.VIP_CONFIG_ID.ToString());
        XmlNodeList rows = conf == null ? null : conf.GetElementsByTagName("level_conf");
        float ratio = 1.0f;
        if (rows != null && vipLevel >= 0 && vipLevel < rows.Count)
        {
            float.TryParse(((XmlElement)rows[vipLevel]).GetAttribute("bounty_exp_ratio"), NumberStyles.Float, CultureInfo.InvariantCulture, out ratio);
        }
        return ratio;
    }
}
