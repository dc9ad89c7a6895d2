/*
 * Reads action name tables from an ActionNames XML root into five id-to-name dictionaries. Each
 * child section is routed by its name attribute to the player, NPC, matter, action-format or wing
 * dictionary. That section's own children supply the id and name pairs.
 */
using System.Collections.Generic;
using System.Xml;

public class UEActionNameConf : UEXmlConfigBase
{   
    public Dictionary<int, string> DictPlayerNormalAct = new Dictionary<int, string>();
    public Dictionary<int, string> DictNPCNormalAct = new Dictionary<int, string>();
    public Dictionary<int, string> DictMatterNormalAct = new Dictionary<int, string>();
    public Dictionary<int, string> DictActFormat = new Dictionary<int, string>();
    public Dictionary<int, string> DictWingAct = new Dictionary<int, string>();

	public UEActionNameConf()
	{
	}

	protected override void ParseData(XmlDocument document)
    {
        // All dictionaries are cleared so that a second parse starts from empty.
        DictPlayerNormalAct.Clear();
        DictNPCNormalAct.Clear();
        DictMatterNormalAct.Clear();
        DictActFormat.Clear();
        DictWingAct.Clear();
        XmlElement root = document["ActionNames"];

        // Sections whose name matches none of the five branches are ignored without a log.
        foreach (XmlElement item in root)
        {
            string name = UEXmlTools.GetStr(item, "name");
            if (name == "PlayerNames")
            {
                foreach (XmlElement playerNames in item)
                {
                    int id = UEXmlTools.GetInt(playerNames, "id");
                    string pName = UEXmlTools.GetStr(playerNames, "name");
                    // Dictionary.Add throws on a repeated id, so ids must be unique within one
                    // section. The same id may appear in different sections, since each section
                    // has its own dictionary.
                    DictPlayerNormalAct.Add(id, pName);
                }
            }
            else if (name == "NPCNames")
            {
                foreach (XmlElement npcNames in item)
                {
                    int id = UEXmlTools.GetInt(npcNames, "id");
                    string pName = UEXmlTools.GetStr(npcNames, "name");
                    DictNPCNormalAct.Add(id, pName);
                }
            }
            else if (name == "MatterNames")
            {
                foreach (XmlElement matterNames in item)
                {
                    int id = UEXmlTools.GetInt(matterNames, "id");
                    string pName = UEXmlTools.GetStr(matterNames, "name");
                    DictMatterNormalAct.Add(id, pName);
                }
            }
            else if (name == "ActionFormat")
            {
                // This section uses the same id and name attributes as the others; only the target
                // dictionary differs.
                foreach (XmlElement node in item)
                {
                    int id = UEXmlTools.GetInt(node, "id");
                    string name0 = UEXmlTools.GetStr(node, "name");
                    DictActFormat.Add(id, name0);
                }
            }
            else if (name == "WingNames")
            {
                // This fills DictWingAct, and as in the other sections, a repeated id here makes
                // Add throw.
                foreach (XmlElement node in item)
                {
                    int id = UEXmlTools.GetInt(node, "id");
                    string name0 = UEXmlTools.GetStr(node, "name");
                    DictWingAct.Add(id, name0);
                }
            }
        }
    }
}
