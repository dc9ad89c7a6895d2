/*
 * Loads item purchase terms from two price lists, one for bound cash and one for cash, into a
 * single table keyed by item tid. It answers price, purchase limit and currency lookups from that
 * table. Each parse builds a fresh table, and lookups need ParseData to have run, since the table
 * starts null.
 */
using BelraVex;
using System.Collections.Generic;
using System.Xml;
public class UEItemPriceConf : UEXmlConfigBase
{
    public enum CostType
    {
        INVALID = -1,
        BIND_CASH = 0,
        CASH=1
    }

    /// <summary>
    /// Purchase terms for one item; costType records which list the item came from.
    /// </summary>
    class ItemBuyInfo
    {
        public CostType costType;
        public int price;
        public int maxCount;
    }

    private Dictionary<int, ItemBuyInfo> mDictItemPrice = null;

    public UEItemPriceConf()
    {
    }
    
    void InitDic()
    {
        mDictItemPrice = new Dictionary<int,ItemBuyInfo>();
    }

    protected override void ParseData(XmlDocument document)
    {

        InitDic();

        XmlElement root = document["ItemPriceConfig"];

        // Only the first BindCashPriceList found at any depth is read, and every child element of
        // it is one item entry.
        XmlNodeList itemPriceListNode = root.GetElementsByTagName("BindCashPriceList");

        mDictItemPrice.Clear();

        if (itemPriceListNode!=null && itemPriceListNode.Count>0)
        {
            XmlNode listnode = itemPriceListNode[0];

            if (listnode!=null)
            {
                foreach (XmlElement iter in listnode) 
                {
                    int itemtid = UEXmlTools.GetInt(iter, "tid", true);
                    int price=UEXmlTools.GetInt(iter, "needCash",true);
                    int maxCount=UEXmlTools.GetInt(iter,"maxCount",false);

                    ItemBuyInfo info=new ItemBuyInfo();
                    info.costType=CostType.BIND_CASH;
                    info.maxCount=maxCount;
                    info.price=price;

                    // Add throws on a repeated tid, including a tid that appears in both lists, so
                    // each item may be priced only once.
                    mDictItemPrice.Add(itemtid, info);
                }
            }
        }

        // Cash entries go into the same table after the bound-cash ones.
        itemPriceListNode = root.GetElementsByTagName("CashPriceList");
        if (itemPriceListNode != null && itemPriceListNode.Count > 0)
        {
            XmlNode listnode = itemPriceListNode[0];

            if (listnode != null)
            {
                foreach (XmlElement iter in listnode)
                {
                    int itemtid = UEXmlTools.GetInt(iter, "tid", true);
                    int price = UEXmlTools.GetInt(iter, "needCash", true);
                    int maxCount = UEXmlTools.GetInt(iter, "maxCount", false);

                    ItemBuyInfo info = new ItemBuyInfo();
                    info.costType = CostType.CASH;
                    info.maxCount = maxCount;
                    info.price = price;

                    mDictItemPrice.Add(itemtid, info);
                }
            }
        }
    }


    /// <summary>
    /// A missing tid returns 0 here, -1 from GetMaxCount and INVALID from GetCostType.
    /// </summary>
    public 	int	GetPrice(int	tid)
    {
        ItemBuyInfo info = null;
        mDictItemPrice.TryGetValue(tid,out info);
        if (info == null)
        {
            return 0;
        }
        return info.price;
    }

    public  int GetMaxCount(int tid)
    {
        ItemBuyInfo info = null;
        mDictItemPrice.TryGetValue(tid,out info);
        if (info == null)
        {
            return -1;
        }
        return info.maxCount;
    }

    public CostType GetCostType(int tid)
    {
        ItemBuyInfo info = null;
        mDictItemPrice.TryGetValue(tid,out info);
        if (info == null)
        {
            return CostType.INVALID;
        }

        return info.costType;
    }
}
