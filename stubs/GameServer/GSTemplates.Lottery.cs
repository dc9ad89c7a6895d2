// Stands in for the game server's templates: the lucky draw's (a LUCKY_DRAW_CONFIG a fund).
using System;
using System.Xml;

public partial class GSTemplates
{
    // A draw of the fund's lucky draw: what it costs, the text it is told in, and the award drawn
    // by the awards' weights; false when the fund has no draw.
    public bool LuckyDraw(int fundType, Random random, out int money, out int text, out int itemTid, out int itemNum)
    {
        money = text = itemTid = itemNum = 0;
        foreach (int id in Ids("LUCKY_DRAW_CONFIG"))
        {
            XmlElement conf = Find("LUCKY_DRAW_CONFIG", id.ToString());
            if (Attr(conf, "fund_type") != fundType)
            {
                continue;
            }
            money = Attr(conf, "draw_money");
            text = Attr(conf, "msg_text");
            int total = 0;
            foreach (XmlElement award in conf.GetElementsByTagName("awards"))
            {
                total += Attr(award, "weight");
            }
            int roll = random.Next(total);
            foreach (XmlElement award in conf.GetElementsByTagName("awards"))
            {
                roll -= Attr(award, "weight");
                if (roll < 0)
                {
                    itemTid = Attr(award, "item_id");
                    itemNum = Attr(award, "item_num");
                    return true;
                }
            }
        }
        return false;
    }
}
