/*
 * Builds the list of league boss entries from the first LeagueBoss element under Root. Its BossNum
 * value says how many indexed entries to read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class UEUIMiscConf : UEXmlConfigBase
{
    public List<LeagueBossConf> LstLeagueBossConf;

    public class LeagueBossConf
    {
        public string bossName;
        public string bossIconPath;
        public string awardDesc;
    }

    protected override void ParseData(XmlDocument document)
    {
        XmlElement root = document["Root"];
        XmlNodeList leagueBosslList = root.GetElementsByTagName("LeagueBoss");

        if (leagueBosslList != null && leagueBosslList.Count > 0)
        {
            XmlNode leagueBoss = leagueBosslList[0];
            // Entry i is read from BossName{i}, BossIconPath{i} and AwardDesc{i}. With BossNum 2,
            // indices 0 and 1 are read; a count of 0 or less gives an empty list.
            int num = UEXmlTools.GetInt(leagueBoss as XmlElement, "BossNum");

            LstLeagueBossConf = new List<LeagueBossConf>();
            for (int i = 0; i < num; i++)
            {
                LeagueBossConf item = new LeagueBossConf();

                string strName = UEXmlTools.GetStr(leagueBoss as XmlElement, "BossName" + i);
                // Name and award values are keys into the text map, which LoadAll fills before any
                // config is parsed.
                item.bossName = UEXmlConfigMan.GetInstance().GetConfigText(strName);

                item.bossIconPath = UEXmlTools.GetStr(leagueBoss as XmlElement, "BossIconPath" + i);

                string strAward = UEXmlTools.GetStr(leagueBoss as XmlElement, "AwardDesc" + i);
                item.awardDesc = UEXmlConfigMan.GetInstance().GetConfigText(strAward);

                // Backslashes become '&', the separator used in the asset paths of UEXmlConfigMan.
                item.bossIconPath = item.bossIconPath.Replace("\\", "&");
                LstLeagueBossConf.Add(item);
            }
        }
    }
}
