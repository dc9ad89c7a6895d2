/*
 * Reads local notification definitions from an XML document into three public lists: one-off
 * notifications at a fixed date, notifications that repeat daily at a clock time, and
 * notifications timed from a day's start plus an offset. ParseData is the override that receives
 * the loaded document. It fills each list from the first matching group element under the
 * NotifyMsgList root, replacing what the list held before. If that root is missing it returns
 * before any list is cleared, so the lists keep their earlier contents.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class UELocalNotifyConf : UEXmlConfigBase
{
    public class FixDateNotify
    {
        public string Content;
        /// <summary>
        /// Set by DateTime.TryParse on the date text, so the date follows the parse rules of the
        /// current culture.
        /// </summary>
        public DateTime Date;
    }
    public class DayRepeatNotify
    {
        public string Content;
        public int Hour;
        public int Minute;
        public int Second;
    }
    public class FirstLoginNotify
    {
        public string Content;
        public int DayBeginHour;
        public int DayBeginMinute;
        public int OffsetSeconds;
    }

    public List<FixDateNotify> LstFixDateNotify = new List<FixDateNotify>();
    public List<DayRepeatNotify> LstDayRepeatNotify = new List<DayRepeatNotify>();
    public List<FirstLoginNotify> LstFirstLoginNotify = new List<FirstLoginNotify>();

    public UELocalNotifyConf()
        : base()
    {
    }

    protected override void ParseData(XmlDocument document)
    {
        XmlElement rootNode = document["NotifyMsgList"];
        if (rootNode == null)
            return;

        //parse FixDateNotify
        LstFixDateNotify.Clear();
        // GetElementsByTagName searches all descendants, but only the first FixDateNotify match is
        // read. Its child elements are the entries, and the foreach casts every child node to
        // XmlElement.
        XmlNodeList xmlNodeList = rootNode.GetElementsByTagName("FixDateNotify");
        if ((xmlNodeList != null) && (xmlNodeList.Count > 0))
        {
            foreach (XmlElement element in xmlNodeList[0])
            {
                string content = UEXmlTools.GetStr(element, "content", true);
                string dateStr = UEXmlTools.GetStr(element, "date", true);

                DateTime date;
                // An entry whose date text does not parse is skipped without a log, so it never
                // reaches LstFixDateNotify.
                if (DateTime.TryParse(dateStr, out date))
                {
                    FixDateNotify info = new FixDateNotify();
                    info.Content = content;
                    info.Date = date;
                    LstFixDateNotify.Add(info);
                }
            }
        }

        //parse DayRepeatNotify
        LstDayRepeatNotify.Clear();
        xmlNodeList = rootNode.GetElementsByTagName("DayRepeatNotify");
        if ((xmlNodeList != null) && (xmlNodeList.Count > 0))
        {
            foreach (XmlElement element in xmlNodeList[0])
            {
                DayRepeatNotify info = new DayRepeatNotify();
                info.Content = UEXmlTools.GetStr(element, "content", true);

                string timeStr = UEXmlTools.GetStr(element, "time", true);

                // "20:30" splits into two parts and gives Hour 20, Minute 30, Second 0, while
                // "20:30:15" gives Second 15. Any other part count, such as "20", skips the entry,
                // and int.Parse throws on a part that is not a number.
                string[] tempArr = timeStr.Split(':');
                if (tempArr.Length == 2)
                {
                    info.Hour = int.Parse(tempArr[0]);
                    info.Minute = int.Parse(tempArr[1]);
                    info.Second = 0;
                }
                else if (tempArr.Length == 3)
                {
                    info.Hour = int.Parse(tempArr[0]);
                    info.Minute = int.Parse(tempArr[1]);
                    info.Second = int.Parse(tempArr[2]);
                }
                else
                {
                    continue;
                }

                LstDayRepeatNotify.Add(info);
            }
        }

        //parse FirstLoginNotify
        LstFirstLoginNotify.Clear();
        xmlNodeList = rootNode.GetElementsByTagName("FirstLoginNotify");
        if ((xmlNodeList != null) && (xmlNodeList.Count > 0))
        {
            foreach (XmlElement element in xmlNodeList[0])
            {
                FirstLoginNotify info = new FirstLoginNotify();

                info.Content = UEXmlTools.GetStr(element, "content", true);
                // Each of the three numbers goes through int.Parse, so a non-numeric value throws
                // out of ParseData instead of skipping the entry.
                info.DayBeginHour = int.Parse(UEXmlTools.GetStr(element, "dayBeginHour", true));
                info.DayBeginMinute = int.Parse(UEXmlTools.GetStr(element, "dayBeginMinute", true));
                info.OffsetSeconds = int.Parse(UEXmlTools.GetStr(element, "offsetSeconds", true));

                LstFirstLoginNotify.Add(info);
            }
        }
    }


}
