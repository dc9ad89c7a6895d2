/*
 * Parses buff visual settings from a BuffVisualList XML root into a static dictionary keyed by id,
 * which GetBuffVisualById reads. Because the dictionary is static, a parse on any instance
 * replaces the data that every caller sees.
 */
using System.Collections.Generic;
using System.Xml;
using BelraVex;
using UEngine;

public class UEBuffVisual
{
    public int id;
    public string actName;
    public int actDuration;
    public string effectName;
    public string bindPoint;
    public bool isFollow;
    /// <summary>
    /// Every parse overwrites this with the changeScale value.
    /// </summary>
    public float setScale = 1.0f;
    public BuffVisualShaderType shaderType;
}

public class UEBuffVisualConfig : UEXmlConfigBase
{
    static Dictionary<int, UEBuffVisual> _buffVisualDic = new Dictionary<int, UEBuffVisual>();

    public UEBuffVisualConfig()
    {
    }

    public static UEBuffVisual GetBuffVisualById(int id)
    {
        UEBuffVisual res = null;
        _buffVisualDic.TryGetValue(id, out res);
        return res;
    }

    protected override void ParseData(XmlDocument document)
    {
        _buffVisualDic.Clear();
        XmlElement root = document["BuffVisualList"];
        foreach (XmlElement groupNode in root)
        {
            UEBuffVisual buffVisual = new UEBuffVisual();
            buffVisual.id = UEXmlTools.GetInt(groupNode, "id");
            buffVisual.actName = UEXmlTools.GetStr(groupNode, "actName", false);
            buffVisual.actDuration = UEXmlTools.GetInt(groupNode, "actDuration", false);
            buffVisual.effectName = groupNode.SelectSingleNode("effectPath").InnerText;
            buffVisual.bindPoint = UEXmlTools.GetStr(groupNode, "bindPoint", false);
            // Any value above zero turns following on; zero or a negative value leaves it off.
            buffVisual.isFollow = UEXmlTools.GetInt(groupNode, "isFollow") > 0;
            buffVisual.setScale = UEXmlTools.GetFloat(groupNode, "changeScale");
            // The integer is cast directly to the enum, so the XML must use the enum's numeric
            // values.
            buffVisual.shaderType = (BuffVisualShaderType)UEXmlTools.GetInt(groupNode, "shaderType", false);
            // A repeated id keeps the first visual and logs an error for the later one.
            if (!_buffVisualDic.ContainsKey(buffVisual.id))
            {
                _buffVisualDic.Add(buffVisual.id, buffVisual);
            }
            else
            {
                UELogMan.LogError("BuffVisualConfig Error, already Contains key " + buffVisual.id, LoggerFile.LF_DEFAULT);
            }
        }
    }
}
