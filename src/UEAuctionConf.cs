/*
 * Builds a three-level auction category tree from a root XML element. Top-level nodes go into
 * DataList, and their children and grandchildren go into nested subList collections.
 */
using System.Collections.Generic;
using System.Xml;

public class UEAuctionConf : UEXmlConfigBase
{
	public class AuctionConfType
	{
		public string name;
		public int id;
		public List<AuctionConfType> subList = new List<AuctionConfType>();
	}
	
	public List<AuctionConfType> DataList = new List<AuctionConfType>();
	public UEAuctionConf()
	{
	}
	
	protected override void ParseData(XmlDocument document)
    {
        XmlElement root = document["root"];
        foreach (XmlElement iternode in root)
        {
			AuctionConfType node = GetInfo(iternode);
			DataList.Add(node);
			foreach (XmlElement child in iternode)
			{
				AuctionConfType childNode = GetInfo(child);
				node.subList.Add(childNode);
				
				foreach (XmlElement child2 in child)
				{
					AuctionConfType childNode2 = GetInfo(child2);
					childNode.subList.Add(childNode2);
				}
			}
        }
    }
	/// <summary>
	/// Resolves the name attribute through the config manager's GetConfigText before storing it, so
	/// node.name holds the looked-up text, not the raw key.
	/// </summary>
	private AuctionConfType GetInfo(XmlElement conf)
	{
		AuctionConfType node = new AuctionConfType();
		string name = UEXmlTools.GetStr(conf, "name");
        node.name = UEXmlConfigMan.GetInstance().GetConfigText(name);
        node.id = UEXmlTools.GetInt(conf, "id");
		return node;
	}
}
