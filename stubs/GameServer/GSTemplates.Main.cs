// Stands in for the game server's templates: a profession's base props, from its class config.
using System;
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
}
