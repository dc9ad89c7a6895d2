/*
 * Indexes each child element of Links by its id attribute and returns the raw element on request,
 * or null for an unknown id.
 */
using BelraVex;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// link操作
/// </summary>
public class UELinkOperateConfig : UEXmlConfigBase
{

	private Dictionary<int, XmlElement> linkMap = new Dictionary<int, XmlElement>();
	
	public UELinkOperateConfig()
	{

	}

    protected override void ParseData(XmlDocument document)
    {
        XmlElement root = document["Links"];
		int id = -1;
		
		foreach (XmlElement node in root ) 
		{
			id = UEXmlTools.GetInt(node,"id", true);
			if (linkMap.ContainsKey(id)) {
				UELogMan.LogError("LinkOperate.xml id不能重复 "+id);
			}
			// A repeated id is logged but still stored, so the later element replaces the earlier
			// one.
			linkMap[id] = node;
		}

	}
	
	public XmlElement GetLinkInfoById(int linkId)
	{
		XmlElement element;

		linkMap.TryGetValue(linkId, out element);

		return element;
	}
}
