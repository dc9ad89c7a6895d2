/*
 * Collects mount ids: ParseData adds the id of each child under the first MountConf element of the
 * Minions root to LstMountConf.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class UEMountConf : UEXmlConfigBase
{
    public List<int> LstMountConf = new List<int>();

    public UEMountConf()
        : base()
    {
    }

    protected override void ParseData(XmlDocument document)
    {
        XmlElement rootNode = document["Minions"];
        if (rootNode == null)
            return;

        XmlNodeList xmlNodeList = rootNode.GetElementsByTagName("MountConf");
        if ((xmlNodeList != null) && (xmlNodeList.Count > 0))
        {
            foreach (XmlElement element in xmlNodeList[0])
            {
                // The list is not cleared here, so each parse appends to the ids already held.
                int id = UEXmlTools.GetInt(element, "id", true);
                LstMountConf.Add(id);
            }
        }
    }
}
