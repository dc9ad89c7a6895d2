// Stands in for the game server's templates: a wing's activation, training and quenching, from
// its WING_CONFIG and the upgrade and quenching templates that it names.
using System.Xml;

public partial class GSTemplates
{
    public class Wing
    {
        public int unlockLevel;
        public int activeItem;
        public int activeNum;
        public int activeMoney;
        // By attribute: open or not, what a training step adds, the most it reaches.
        public bool[] open;
        public int[] incr;
        public int[] max;
        // By item index: what a training step takes.
        public int[] reqItems;
        public int[] reqNums;
        // No quenching template gives no points.
        public int quenchFee;
        public int quenchItem;
        public int quenchNum;
        public int quenchPoints;
    }

    // The wing's templates; null when it has no upgrade template.
    public Wing FindWing(int wingTid)
    {
        XmlElement wing = Find("WING_CONFIG", wingTid.ToString());
        XmlElement up = wing == null ? null : Find("WING_UPGRADE_CONFIG", wing.GetAttribute("upgrade_tid"));
        if (up == null)
        {
            return null;
        }
        Wing w = new Wing();
        w.unlockLevel = Attr(wing, "unlock_level");
        w.activeItem = Attr(up, "active_need_item_id");
        w.activeNum = Attr(up, "active_need_item_num");
        w.activeMoney = Attr(up, "active_need_money");
        XmlNodeList attrs = up.GetElementsByTagName("attr_item");
        w.open = new bool[attrs.Count];
        w.incr = new int[attrs.Count];
        w.max = new int[attrs.Count];
        for (int i = 0; i < attrs.Count; i++)
        {
            w.open[i] = Attr((XmlElement)attrs[i], "is_open_attr") > 0;
            w.incr[i] = Attr((XmlElement)attrs[i], "incr_attr_each_up");
            w.max[i] = Attr((XmlElement)attrs[i], "attr_max_num");
        }
        XmlNodeList reqs = up.GetElementsByTagName("up_req_item");
        w.reqItems = new int[reqs.Count];
        w.reqNums = new int[reqs.Count];
        for (int i = 0; i < reqs.Count; i++)
        {
            w.reqItems[i] = Attr((XmlElement)reqs[i], "up_req_item_tid");
            w.reqNums[i] = Attr((XmlElement)reqs[i], "up_req_item_num");
        }
        XmlElement quench = Find("WING_QUENCHING_CONFIG", wing.GetAttribute("quenching_tid"));
        w.quenchFee = Attr(quench, "fee");
        w.quenchItem = Attr(quench, "consumeItemTid");
        w.quenchNum = Attr(quench, "consumeItemNum");
        w.quenchPoints = Attr(quench, "quench_point_count");
        return w;
    }
}
