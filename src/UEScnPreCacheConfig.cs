/*
 * Builds, per scene instance id, the list of assets to precache. ParseData turns each child of the
 * ScnPreCacheList root into a PreCacheInfo and stores it in mCacheMap. Each child element of that
 * entry becomes one UEPreCacheItem. GetPreCacheInfo then looks entries up by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using BelraVex;

public class PreCacheInfo
{
    public int InstID;
    public string Name;

    public List<UEPreCacheItem> LstCache = new List<UEPreCacheItem>();
}

public class UEScnPreCacheConfig : UEXmlConfigBase
{
    protected Dictionary<int, PreCacheInfo> mCacheMap = new Dictionary<int, PreCacheInfo>();

    public UEScnPreCacheConfig() 
        : base()
    {
    }

    /// <summary>
    /// Logs an error and returns null when no entry with that id was loaded.
    /// </summary>
    public PreCacheInfo GetPreCacheInfo(int instanceId)
    {
        PreCacheInfo cacheInfo = null;
        mCacheMap.TryGetValue(instanceId, out cacheInfo);

        if (cacheInfo == null)
        {
            UELogMan.LogError("couldn't get the PreCacheInfo info, id = " + instanceId,
                                LoggerFile.LF_DEFAULT);
        }

        return cacheInfo;
    }

    protected override void ParseData(XmlDocument document)
    {
        mCacheMap.Clear();

        // The root is not null-checked, so the document must contain ScnPreCacheList.
        XmlElement rootElement = document["ScnPreCacheList"];
        foreach (XmlElement element in rootElement)
        {
            PreCacheInfo info = new PreCacheInfo();
            info.InstID = UEXmlTools.GetInt(element, "id", true);
            info.Name = UEXmlTools.GetStr(element, "name", true);

            foreach (XmlElement itemelement in element)
            {
                // The item's asset path is the element text, and its type, stay type and priority
                // are read as integers and cast to the enums with no range check.
                string path = itemelement.InnerText;
                int type = UEXmlTools.GetInt(itemelement, "PreCacheType", true);
                int stayType = UEXmlTools.GetInt(itemelement, "StayType", true);
                int priority = UEXmlTools.GetInt(itemelement, "Priority", true);

                UEPreCacheItem cacheItem = new UEPreCacheItem(path, (PRECACHETYPE)type,
                                                        (ASSET_STAY_TYPE)stayType,
                                                        (LOADPRIORITY)priority);

                info.LstCache.Add(cacheItem);
            }

            // A repeated id keeps the first entry; the later one is logged and dropped.
            if (!mCacheMap.ContainsKey(info.InstID))
            {
                mCacheMap.Add(info.InstID, info);
            }
            else
            {
                UELogMan.LogError("Load scn PreCacheInfo data error :\u3000PreCacheInfo.ContainsKey, instanceInfo.InstID == " + info.InstID,
                                LoggerFile.LF_DEFAULT);
            }
        }
    }
}
