/*
 * Loads purchasable charge items from a root XML element and selects the ones for the current
 * platform. ParseData keeps items whose channelID equals the platform GameID and holds items with
 * no channelID as a fallback. Items for other channels are dropped. The lookup methods then read
 * the resulting data list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BelraVex;
using UEngine;
using UnityEngine;


// 充值配置, 需要根据平台不同，来切换数据, 使用平台设置的ID

public class UEChargeConf : UEXmlConfigBase
{
    public List<ItemConf> data = new List<ItemConf>();

    public UEChargeConf()
    {}

    protected override void ParseData(XmlDocument document)
    {
        data.Clear();
        // Holds items without a channelID, which are used only if no item matches the platform.
        List<ItemConf> backupList = new List<ItemConf>();
        XmlElement root = document["root"];
        foreach (XmlElement itemNode in root)
        {
            ItemConf itemConf = new ItemConf();
            itemConf.itemID = UEXmlTools.GetStr(itemNode, "itemID", true);
            itemConf.itemName = UEXmlTools.GetStr(itemNode, "itemName", true);
            itemConf.itemDes = UEXmlTools.GetStr(itemNode, "itemDes", true);
            itemConf.itemPrice = UEXmlTools.GetStr(itemNode, "itemPrice", true);
            itemConf.priceRate = UEXmlTools.GetStr(itemNode, "priceRate", true);
            itemConf.activityID = UEXmlTools.GetInt(itemNode, "activityID", true);
            itemConf.cashAdd = UEXmlTools.GetStr(itemNode, "cashAdd", true);
            itemConf.itemType = (ItemType)UEXmlTools.GetInt(itemNode, "itemType", true);
            itemConf.itemSubType = UEXmlTools.GetInt(itemNode, "itemSubType", true);
            itemConf.vipWeight = UEXmlTools.GetStr(itemNode, "vipWeight", true);
            itemConf.channelID = UEXmlTools.GetStr(itemNode, "channelID", false);
            if (String.IsNullOrEmpty(itemConf.channelID))
            {
                backupList.Add(itemConf);
            }
            else if (itemConf.channelID.Equals(UEPlatform.Platform.GameID.ToString()))
            {
                data.Add(itemConf);
            }
            // This is set after the item was added, which still works because the list holds the
            // same object.
            itemConf.reportID = UEXmlTools.GetInt(itemNode, "reportId", false);
        }
        // With no item tagged for this GameID, data becomes the list of untagged items. If any
        // tagged item matches, the untagged ones are discarded.
        if (data.Count < 1)
        {
            data = backupList;
        }
    }

    /// <summary>
    /// A linear search by itemID returns the first match, or null when none matches.
    /// </summary>
    public ItemConf GetChargeItemData(string itemID)
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].itemID.Equals(itemID))
            {
                return data[i];
            }
        }
        return null;
    }

    public ItemConf GetChargeItemData(int index)
    {
        // An index at or past the end returns null instead of throwing.
        if (index < data.Count)
        {
            return data[index];
        }
        else
        {
            return null;
        }
    }

    public enum ItemType
    {
        ACTIVITY,
        CASH
    }

    public class ItemConf
    {
        public string itemID;
        public string itemName;
        public string itemDes;
        public string itemPrice;
        public string priceRate;
        public int activityID;
        public string cashAdd;
        public  ItemType itemType;
        public int itemSubType;
        public string vipWeight;
        public string channelID;
        public int reportID;
    }
}
