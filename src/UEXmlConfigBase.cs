/*
 * Base class for XML configs. LoadData parses a TextAsset into an XmlDocument and hands it to the
 * subclass's ParseData, turning any load or parse exception into a logged false result.
 */
using System;
using System.Xml;
using System.IO;
using UnityEngine;
using BelraVex;

public abstract class UEXmlConfigBase
{
    public bool LoadData(TextAsset textAsset)
    {
        if (textAsset == null)
            return false;

        XmlDocument document = new XmlDocument();
        XmlReaderSettings settings = new XmlReaderSettings();
        // Comments are dropped from the tree, and a null resolver keeps external DTDs and entities
        // from being fetched.
        settings.IgnoreComments = true;
        settings.XmlResolver = null;
        XmlReader reader = XmlReader.Create(new MemoryStream(textAsset.bytes), settings);
        try
        {
            if (textAsset != null)
            {
                document.Load(reader);
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            UELogMan.LogError("Load " + textAsset.name + " error: " + ex.ToString());
            return false;
        }

        // parse data
        try
        {
            ParseData(document);
        }
        catch (Exception ex)
        {
            UELogMan.LogError("Parse Xml conf Error " + textAsset.name + " error: " + ex.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Subclasses fill their fields here and may throw; LoadData catches the exception.
    /// </summary>
    protected abstract void ParseData(XmlDocument document);
}
