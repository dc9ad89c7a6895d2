/*
 * Loads gem composition data from an XML config. Each child of the Root element becomes a gem type
 * with a localized name and an icon. Each child of a type becomes a gem entry with an ID, a
 * localized name, an icon and the ID of its material gem. Names are stored as display text looked
 * up through the config manager, not as raw keys.
 */
using System.Collections.Generic;
using System.Xml;


public class UEGemComposeConf : UEXmlConfigBase
{
    public List<GemTypeInfo> typeList = new List<GemTypeInfo>();

    protected override void ParseData(XmlDocument document)
    {
        XmlElement xmlDocRoot = document["Root"];
        // Gem_Type
        foreach(XmlElement GemTypeNode in xmlDocRoot)
        {
            GemTypeInfo gemTypeInfo = new GemTypeInfo();
            string uiKey = UEXmlTools.GetStr(GemTypeNode, "name");
            // The name attribute holds a text key; the stored name is the text that key resolves
            // to.
            gemTypeInfo.name = UEXmlConfigMan.GetInstance().GetConfigText(uiKey);
            gemTypeInfo.icon = UEXmlTools.GetStr(GemTypeNode, "icon");
            gemTypeInfo.Gems = new List<GemComposeInfo>();

            // Gem_Info
            foreach (XmlElement GemInfoNode in GemTypeNode)
            {
                GemComposeInfo gemInfo = new GemComposeInfo();

                gemInfo.id = UEXmlTools.GetUInt(GemInfoNode, "id");
                uiKey = UEXmlTools.GetStr(GemInfoNode, "name");
                gemInfo.name = UEXmlConfigMan.GetInstance().GetConfigText(uiKey);
                gemInfo.icon = UEXmlTools.GetStr(GemInfoNode, "icon");
                gemInfo.matrrialGemId = UEXmlTools.GetUInt(GemInfoNode, "materialGemId");

                gemTypeInfo.Gems.Add(gemInfo);
            }

            typeList.Add(gemTypeInfo);
        }
    }

    public struct GemComposeInfo
    {
        public uint id;
        public string icon;
        public string name;
        public uint matrrialGemId;
    };

    public struct GemTypeInfo
    {
        public string name;
        public string icon; //按钮的字体图片
        public List<GemComposeInfo> Gems;
    };
}
