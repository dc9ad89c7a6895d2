// Stands in for the game server's templates: the few its rules read, from the game's own data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public partial class GSTemplates
{
    private const string DATA_FILE = "Resources/Data/elements.xml";
    // The id that the client reads the reinforce caps under (UEDataUtil.ENHANCE_LEVEL_LIMIT_CONFIG_ID).
    private static readonly string ENHANCE_LEVEL_LIMIT_CONFIG_ID = UEDataUtil.ENHANCE_LEVEL_LIMIT_CONFIG_ID.ToString();

    private const string PRICE_FILE = "Config/ItemPriceConfig.xml";

    private readonly Dictionary<string, XmlElement> mTemplates = new Dictionary<string, XmlElement>();
    private readonly Dictionary<int, int> mPrices = new Dictionary<int, int>();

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
        string path = FindData(DATA_FILE);
        if (path != null)
        {
            templates.Read(path);
        }
        return templates;
    }

    // A file of the game's data, in the first folder above the program or the working folder that
    // holds it; null when none does.
    public static string FindData(string file)
    {
        foreach (string start in new string[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, file)))
                {
                    return Path.Combine(d.FullName, file);
                }
            }
        }
        return null;
    }

    // The game's Resources folder that the data file lies in; null without one.
    public string ResourcesDir { get; private set; }

    private void Read(string path)
    {
        ResourcesDir = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(path)));
        // The client's item prices lie in its Config folder beside Data.
        string prices = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(path)), PRICE_FILE);
        if (File.Exists(prices))
        {
            XmlDocument priceDoc = new XmlDocument();
            priceDoc.Load(prices);
            foreach (XmlElement item in priceDoc.DocumentElement.GetElementsByTagName("Item"))
            {
                mPrices[Attr(item, "tid")] = Attr(item, "needCash");
            }
        }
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
    // level has no step of its own (a step holds the cost from its level to the next), or the role's level caps it (ENHANCE_LEVEL_LIMIT_CONFIG,
    // by role level, as the client reads it).
    public bool ReinforceCost(int equipTid, int level, int roleLevel, out int materialTid, out int count, out int money)
    {
        materialTid = count = money = 0;
        XmlElement equip = Find("EQUIPMENT_ESSENCE", equipTid.ToString());
        XmlElement ratio = equip == null ? null : Find("ENHANCE_RATIO_CONFIG", equip.GetAttribute("id_enhance_data_conf"));
        XmlNodeList steps = ratio == null ? null : ratio.GetElementsByTagName("data_conf");
        if (steps == null || level < 0 || level >= steps.Count)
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

    // What recasting an equipment costs: money and the items (pairs of tid and count), either its
    // materials or, with use_light, its replacing item; false when it cannot be recast.
    public bool RecastCost(int equipTid, bool useLight, out int money, out int[] costs)
    {
        XmlElement equip = Find("EQUIPMENT_ESSENCE", equipTid.ToString());
        XmlElement conf = equip == null ? null : Find("CASTING_EQUIP_CONFIG", equip.GetAttribute("casting_tmpl_id"));
        money = Attr(conf, "needMoney");
        List<int> list = new List<int>();
        if (useLight)
        {
            list.Add(Attr(conf, "replace_id"));
            list.Add(Attr(conf, "replace_num"));
        }
        else if (conf != null)
        {
            foreach (XmlElement m in conf.GetElementsByTagName("materials"))
            {
                list.Add(Attr(m, "itemId"));
                list.Add(Attr(m, "itemNum"));
            }
        }
        costs = list.ToArray();
        return conf != null;
    }

    // The ids of the templates of a kind.
    public List<int> Ids(string kind)
    {
        List<int> ids = new List<int>();
        foreach (KeyValuePair<string, XmlElement> t in mTemplates)
        {
            if (t.Key.StartsWith(kind + ":"))
            {
                ids.Add(Attr(t.Value, "id"));
            }
        }
        return ids;
    }

    // A gem's kind.
    public int GemType(int gemTid)
    {
        return Attr(Find("GEM_ESSENCE", gemTid.ToString()), "gem_type");
    }

    // A value of the special config (UEDataUtil.SPECIAL_ID_CONFIG_ID), as the client reads it.
    public int Special(string name)
    {
        return Attr(Find("SPECIAL_ID_CONFIG", UEDataUtil.SPECIAL_ID_CONFIG_ID.ToString()), name);
    }

    // The task that a task item gives (its TASKDICE_ESSENCE's task_id), 0 for another item.
    public uint TaskDiceTask(int tid)
    {
        return (uint)Attr(Find("TASKDICE_ESSENCE", tid.ToString()), "task_id");
    }

    // A lattice node as the stand-in's rules read it.
    public class LatticeNode
    {
        public int horcrux;
        public int horcruxLevel;
        public int unlockItem;
        public int unlockNum;
        public int[] powerUpItems;
        public int[] powerUpNums;
        public float[] powerUpRates;
        public int washItem;
        public int washNum;
        public int lockItem;
        public int lockOneNum;
        public int lockTwoNum;
    }

    // Node node (from 1) of the lattice whose nodes the horcrux unlocks; null when none.
    public LatticeNode FindLatticeNode(int horcrux, int node)
    {
        foreach (KeyValuePair<string, XmlElement> t in mTemplates)
        {
            if (!t.Key.StartsWith("LATTICE_HORCRUX_CONFIG:"))
            {
                continue;
            }
            XmlNodeList attrs = t.Value.GetElementsByTagName("attrs");
            bool mine = false;
            foreach (XmlElement a in attrs)
            {
                mine = mine || Attr(a, "unlock_horcrux_id") == horcrux;
            }
            if (!mine || node < 1 || node > attrs.Count)
            {
                continue;
            }
            XmlElement attr = (XmlElement)attrs[node - 1];
            LatticeNode n = new LatticeNode();
            n.horcrux = Attr(attr, "unlock_horcrux_id");
            n.horcruxLevel = Attr(attr, "unlock_horcrux_level");
            n.unlockItem = Attr(attr, "unlock_item_id");
            n.unlockNum = Attr(attr, "unlock_item_num");
            n.powerUpItems = Array.ConvertAll(List(t.Value, "power_up_item_id"), int.Parse);
            n.powerUpNums = Array.ConvertAll(List(t.Value, "power_up_item_num"), int.Parse);
            n.powerUpRates = Array.ConvertAll(List(t.Value, "power_up_success_rate"), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
            n.washItem = Attr(t.Value, "wash_edge_item_id");
            n.washNum = Attr(t.Value, "wash_edge_cost_num");
            n.lockItem = Attr(t.Value, "lock_edge_item_id");
            n.lockOneNum = Attr(t.Value, "lock_one_edge_cost_num");
            n.lockTwoNum = Attr(t.Value, "lock_two_edge_cost_num");
            return n;
        }
        return null;
    }

    private static string[] List(XmlElement elem, string name)
    {
        string v = elem.GetAttribute(name);
        return v.Length == 0 ? new string[0] : v.Split(',');
    }

    // A dungeon's difficulty (DYNAMIC_INSTANCE_CONFIG), 0 when it is not known.
    public int DungeonDifficulty(int tid)
    {
        return Attr(Find("DYNAMIC_INSTANCE_CONFIG", tid.ToString()), "difficulty");
    }

    // A template's name; empty for none.
    public string Name(string kind, uint id)
    {
        XmlElement elem = Find(kind, id.ToString());
        return elem == null ? string.Empty : elem.GetAttribute("name");
    }

    // An item's name, from its essence template; empty for no item.
    public string ItemName(int tid)
    {
        foreach (KeyValuePair<string, XmlElement> t in mTemplates)
        {
            if (t.Key.EndsWith("_ESSENCE:" + tid))
            {
                return t.Value.GetAttribute("name");
            }
        }
        return string.Empty;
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

    // An item's quick-buy price a piece; 0 when it has none.
    public int Price(int tid)
    {
        int price;
        mPrices.TryGetValue(tid, out price);
        return price;
    }

    public int CultivateMaxStage(int cultivateId)
    {
        return Attr(Find("COMMON_CULTIVATE_PACKAGE_CONFIG", cultivateId.ToString()), "max_stage");
    }

    // What upgrading a cultivation from a stage costs (its stage template: id times 100 plus the
    // stage, as UECultivateInfo reads it); false when there is none.
    public bool CultivateStage(int cultivateId, int stage, out int itemTid, out int itemNum, out int money)
    {
        XmlElement conf = Find("COMMON_CULTIVATE_STAGE_CONFIG", (cultivateId * 100 + stage).ToString());
        itemTid = Attr(conf, "need_item_id");
        itemNum = Attr(conf, "need_item_num");
        money = Attr(conf, "cultivate_need_money");
        return conf != null;
    }

    // The stars of a lucky config's first advance and what a star costs (pairs of tid and count);
    // 0 stars when there is no such config.
    public int AwakeStarCost(int lucky, out int[] costs)
    {
        XmlElement conf = Find("AWAKE_LUCKY_CONFIG", lucky.ToString());
        XmlElement advance = conf == null ? null : conf.GetElementsByTagName("advances")[0] as XmlElement;
        List<int> list = new List<int>();
        if (advance != null)
        {
            foreach (XmlElement item in advance.GetElementsByTagName("starItems"))
            {
                list.Add(Attr(item, "id"));
                list.Add(Attr(item, "count"));
            }
        }
        costs = list.ToArray();
        return Attr(advance, "star_num");
    }
}
