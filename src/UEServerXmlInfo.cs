/*
 * Configuration type on UEXmlConfigBase whose ParseData takes nothing from the document.
 */
using UnityEngine;
using System.Xml;
using BelraVex;

public class UEServerXmlInfo : UEXmlConfigBase
{
    public UEServerXmlInfo()
        : base()
    {
    }

    protected override void ParseData(XmlDocument document)
    {
    }
}
