/*
 * Loads background music entries from a MusicList XML root into a dictionary keyed by instance id.
 * ParseData clears the dictionary and builds one UEBackGroundMusicConf per child element.
 * GetInstanceInfo reads from that dictionary, so it returns null until a parse has run.
 */
using System.Collections.Generic;
using System.Xml;
using UEngine;
using BelraVex;

public class UEBackGroundMusicConf
{
    public int InstID;
    public string Name;
    public string Path;
    public float EndTime;
    /// <summary>
    /// ParseData never reads this from XML, so every parsed entry keeps true.
    /// </summary>
    public bool EndToDefault = true;
    /// <summary>
    /// This default stays only when an entry has no info child; otherwise ParseData overwrites it.
    /// </summary>
    public float TransSecond = 5.0f;
}

public class UEBackGroundMusic : UEXmlConfigBase
{
    public Dictionary<int, UEBackGroundMusicConf> mDicBackMusic = new Dictionary<int, UEBackGroundMusicConf>();

    public UEBackGroundMusicConf GetInstanceInfo(int instanceId)
    {
        UEBackGroundMusicConf res = null;
        mDicBackMusic.TryGetValue(instanceId, out res);
        // A missing id is logged and null is returned, so callers must check for null.
        if(res == null)
        {
            UELogMan.LogError("couldn't get the UEBackGroundMusicConf info, id = " + instanceId, LoggerFile.LF_DEFAULT);
        }
        return res;
    }

    protected override void ParseData(XmlDocument document)
    {
        mDicBackMusic.Clear();
        XmlElement root = document["MusicList"];
        foreach (XmlElement StrInstNode in root)
        {
            UEBackGroundMusicConf instanceInfo = new UEBackGroundMusicConf();
            instanceInfo.InstID = UEXmlTools.GetInt(StrInstNode, "id");
            instanceInfo.Name = UEXmlTools.GetStr(StrInstNode, "name");
            instanceInfo.Path = StrInstNode.SelectSingleNode("path").InnerText;
            // All children are scanned for info elements, and if several exist, the last one's
            // values win.
            foreach (XmlElement iternode in StrInstNode)
            {
                if (iternode.Name == "info")
                {
                    instanceInfo.TransSecond = UEXmlTools.GetFloat(iternode, "transSecond");
                    instanceInfo.EndTime = UEXmlTools.GetFloat(iternode, "LastTime");
                }
            }
            // On a duplicate id the first entry is kept and the later one is only logged.
            if(!mDicBackMusic.ContainsKey(instanceInfo.InstID))
            {
                mDicBackMusic.Add(instanceInfo.InstID, instanceInfo);
            }
            else
            {
                UELogMan.LogError("Load UEBackGroundMusic data error :\u3000instanceContainer.ContainsKey, instanceInfo.InstID == " + instanceInfo.InstID, LoggerFile.LF_DEFAULT);
            }
        }
    }
}
