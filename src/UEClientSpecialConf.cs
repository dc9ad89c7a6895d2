/*
 * Reads client-only settings from the ClientSpecialConf element of an XML document into read-only
 * properties, one UEXmlTools getter per property. ParseData, an override of UEXmlConfigBase, is
 * the only place in this class that sets them.
 */
using System.Xml;

/// <summary>
/// Client-only constants: Config&amp;ClientSpecialConf, root ClientSpecialConf, one attribute each.
/// </summary>
public class UEClientSpecialConf : UEXmlConfigBase
{
    // A chat text from the server may carry a lua table text key: LuaTableKeyMark starts the key,
    // LuaTableParamMark separates its parameters.
    public string LuaTableKeyMark { get; private set; }
    public string LuaTableParamMark { get; private set; }
    public bool CleanUpMemeryOnRleaseUIAsset { get; private set; }
    public int EquipRefinceLevel { get; private set; }
    public int FightPowerDecShowLvLimit { get; private set; }
    public int MountRedPointLvLimit { get; private set; }
    public int PlayerMaxLevel { get; private set; }
    public int SpecialLeagueWarMapid { get; private set; }
    /// <summary>
    /// The getter hands out the array itself, so a caller can change its elements even though the
    /// property has a private setter.
    /// </summary>
    public int[] homeLandInstanceIds { get; private set; }
    public int[] houseInstanceIds { get; private set; }

    protected override void ParseData(XmlDocument document)
    {
        // The indexer returns null when the document has no ClientSpecialConf element, and every
        // read below takes this root.
        XmlElement root = document["ClientSpecialConf"];
        LuaTableKeyMark = UEXmlTools.GetStr(root, "LuaTableKeyMark");
        LuaTableParamMark = UEXmlTools.GetStr(root, "LuaTableParamMark");
        CleanUpMemeryOnRleaseUIAsset = UEXmlTools.GetBool(root, "CleanUpMemeryOnRleaseUIAsset", false);
        EquipRefinceLevel = UEXmlTools.GetInt(root, "EquipRefinceLevel", false);
        FightPowerDecShowLvLimit = UEXmlTools.GetInt(root, "FightPowerDecShowLvLimit", false);
        MountRedPointLvLimit = UEXmlTools.GetInt(root, "MountRedPointLvLimit", false);
        // Unlike the other int reads, this one passes no trailing false, so it uses the getter's
        // default for that parameter.
        PlayerMaxLevel = UEXmlTools.GetInt(root, "PlayerMaxLevel");
        SpecialLeagueWarMapid = UEXmlTools.GetInt(root, "SpecialLeagueWarMapid", false);
        homeLandInstanceIds = UEXmlTools.GetIntArray(root, "homeLandInstanceIds", false);
        houseInstanceIds = UEXmlTools.GetIntArray(root, "houseInstanceIds", false);
    }
}
