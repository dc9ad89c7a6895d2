// Stands in for the game server's templates: the few its rules read, from the game's own data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class GSTemplates
{
    private const string DATA_FILE = "Resources/Data/elements.xml";
    // The id that the client reads the reinforce caps under (UEDataUtil.ENHANCE_LEVEL_LIMIT_CONFIG_ID).
    private static readonly string ENHANCE_LEVEL_LIMIT_CONFIG_ID = UEDataUtil.ENHANCE_LEVEL_LIMIT_CONFIG_ID.ToString();

    private readonly Dictionary<string, XmlElement> mTemplates = new Dictionary<string, XmlElement>();

    // The data file that the GAMESERVER_DATA setting names, else the one found above the program or
    // the working folder; none gives no templates.
    public static GSTemplates Load()
    {
        GSTemplates templates = new GSTemplates();
        string setting = Environment.GetEnvironmentVariable("GAMESERVER_DATA");
        if (!string.IsNullOrEmpty(setting))
        {
            templates.Read(setting);
            return templates;
        }
        foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, DATA_FILE);
                if (File.Exists(path))
                {
                    templates.Read(path);
                    return templates;
                }
            }
        }
        return templates;
    }

    // The game's Resources folder that the data file lies in; null without one.
    public string ResourcesDir { get; private set; }

    private void Read(string path)
    {
        ResourcesDir = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(path)));
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            XmlElement elem = node as XmlElement;
            if (elem != null && elem.HasAttribute("id"))
            {
                mTemplates[elem.Name + ":" + elem.GetAttribute("id")] = elem;
            }
        }
    }

    private XmlElement Find(string kind, string id)
    {
        XmlElement elem;
        mTemplates.TryGetValue(kind + ":" + id, out elem);
        return elem;
    }

    private static int Attr(XmlElement elem, string name)
    {
        int value;
        return elem != null && int.TryParse(elem.GetAttribute(name), out value) ? value : 0;
    }

    public bool IsEquipment(int tid)
    {
        return Find("EQUIPMENT_ESSENCE", tid.ToString()) != null;
    }

    // How many gems an equipment holds.
    public int GemSlots(int equipTid)
    {
        return Attr(Find("EQUIPMENT_ESSENCE", equipTid.ToString()), "gem_slot_num");
    }

    // What reinforcing an equipment from this level costs; false when it cannot go higher: the
    // level after it has no step of its own, or the role's level caps it (ENHANCE_LEVEL_LIMIT_CONFIG,
    // by role level, as the client reads it).
    public bool ReinforceCost(int equipTid, int level, int roleLevel, out int materialTid, out int count, out int money)
    {
        materialTid = count = money = 0;
        XmlElement equip = Find("EQUIPMENT_ESSENCE", equipTid.ToString());
        XmlElement ratio = equip == null ? null : Find("ENHANCE_RATIO_CONFIG", equip.GetAttribute("id_enhance_data_conf"));
        XmlNodeList steps = ratio == null ? null : ratio.GetElementsByTagName("data_conf");
        if (steps == null || level < 0 || level + 1 >= steps.Count)
        {
            return false;
        }
        XmlElement limit = Find("ENHANCE_LEVEL_LIMIT_CONFIG", ENHANCE_LEVEL_LIMIT_CONFIG_ID);
        if (limit != null)
        {
            string[] caps = limit.GetAttribute("level_limit").Split(',');
            int cap;
            if (roleLevel < 0 || roleLevel >= caps.Length || !int.TryParse(caps[roleLevel], out cap) || level >= cap)
            {
                return false;
            }
        }
        XmlElement step = (XmlElement)steps[level];
        materialTid = Attr(step, "enhance_item_id1");
        count = Attr(step, "enhance_item_num");
        money = Attr(step, "enhance_item_money");
        return true;
    }

    // What an exchange gives and what it costs (money, and items as tid and count); false when there
    // is no such exchange.
    public bool Exchange(int configId, out int itemTid, out int itemCount, out int money, out List<int[]> costs)
    {
        XmlElement conf = Find("ITEM_EXCHANGE_CONFIG", configId.ToString());
        itemTid = Attr(conf, "item_id");
        itemCount = Math.Max(1, Attr(conf, "item_count"));
        money = Attr(conf, "cost_money");
        costs = new List<int[]>();
        if (conf == null)
        {
            return false;
        }
        foreach (XmlElement cost in conf.GetElementsByTagName("cost_items"))
        {
            costs.Add(new int[] { Attr(cost, "id"), Attr(cost, "count") });
        }
        return true;
    }

    // An attribute of a template, or of its first child of that name ("Child/attr"); 0 when it has
    // none.
    public double Value(string kind, uint id, string name)
    {
        XmlElement elem = Find(kind, id.ToString());
        int slash = name.IndexOf('/');
        if (elem != null && slash > 0)
        {
            elem = elem[name.Substring(0, slash)];
            name = name.Substring(slash + 1);
        }
        double value;
        return elem != null && double.TryParse(elem.GetAttribute(name), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0;
    }
}
