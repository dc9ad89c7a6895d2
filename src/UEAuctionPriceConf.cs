/*
 * Reads price ranges from a root XML element into Data, keyed by id.
 */
using System.Collections.Generic;
using System.Xml;

public class UEAuctionPriceConf : UEXmlConfigBase 
{
	public struct PriceSection
	{
		public int LowPrice;
		public int HightPrice;
	}
	
	public Dictionary<int, PriceSection> Data = new Dictionary<int, PriceSection>();
	public UEAuctionPriceConf()
	{
	}
	
	protected override void ParseData(XmlDocument document) 
	{
		XmlElement root = document["root"];
		foreach (XmlElement groupNode in root) 
		{
        	PriceSection tempNode;
			tempNode.LowPrice = UEXmlTools.GetInt(groupNode, "lowPrice");
			tempNode.HightPrice = UEXmlTools.GetInt(groupNode, "hightPrice");
			int id = UEXmlTools.GetInt(groupNode, "id");
			// Assigning through the indexer overwrites, so for a repeated id the last element's
			// range wins.
			Data[id] = tempNode;
		}
    }
}
