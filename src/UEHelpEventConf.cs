/*
 * Maps game events to help hint IDs read from an XML config. ParseData fills one lookup per event
 * kind, keyed by level, task ID, item ID, talk ID or dialog name, plus a list of buff-and-level
 * triples. Accepted tasks also get a fuller record with check, tick and count settings.
 * GetEventHelpID picks a lookup by a HelpEventType code and returns the matching help hint ID or
 * -1, and GetEventInfo returns the accepted-task record. ParseData must run before either lookup
 * is used, because the private collections are only created there.
 */
using System.Collections.Generic;
using UEngine;
using System.Xml;

public class UEHelpEventConf : UEXmlConfigBase
{
    /// <summary>
    /// Each private lookup maps one event parameter to a help hint ID. All of them are created by
    /// InitDic, so they are null until the first parse.
    /// </summary>
    private Dictionary<int, int> mDictReachLevel;
    private Dictionary<int, int> mDictTaskAccept;
    private Dictionary<int, int> mDictTaskFinish;
    private Dictionary<int, int> mDictGainSpecItem;
    private Dictionary<int, int> mDictUseSpecItem;
    private Dictionary<int, int> mDictEquipSpecItem;
    private Dictionary<int, int> mDictFinishSpecTalk;
    /// <summary>
    /// Keyed by task ID, like mDictTaskAccept. Unlike the private lookups, it is created once with
    /// the object and is never replaced or cleared. A later parse overwrites entries per task ID
    /// but keeps entries for tasks it no longer lists.
    /// </summary>
    public Dictionary<int, TaskAcceptEventInfo> TaskAcceptEventDic = new Dictionary<int, TaskAcceptEventInfo>();
    private Dictionary<int, int> mDictNoParam;
    private Dictionary<int, int> mDictStartSpecTalk;
    private Dictionary<string, int> mDictOpenSpecDlg;
    /// <summary>
    /// Kept as a list that GetEventHelpID searches on buff ID and level together.
    /// </summary>
    private List<BuffPair> mListBuffLevel;

    /// <summary>
    /// Replaces every private collection with a new empty one, so nothing from an earlier parse
    /// survives; TaskAcceptEventDic is not touched here.
    /// </summary>
    private void InitDic()
    {
        mDictReachLevel = new Dictionary<int, int>();
        mDictTaskAccept = new Dictionary<int, int>();
        mDictTaskFinish = new Dictionary<int, int>();
        mDictGainSpecItem = new Dictionary<int, int>();
        mDictUseSpecItem = new Dictionary<int, int>();
        mDictEquipSpecItem = new Dictionary<int, int>();
        mDictFinishSpecTalk = new Dictionary<int, int>();
        mDictNoParam = new Dictionary<int, int>();
        mListBuffLevel = new List<BuffPair>();
        mDictStartSpecTalk = new Dictionary<int, int>();
        mDictOpenSpecDlg = new Dictionary<string, int>();
    }

    protected override void ParseData(XmlDocument document)
    {
        // Must run first, because the Clear and Add calls below use these collections.
        InitDic();

        XmlElement root = document["HelpEventConf"];

        //Para none
        XmlNodeList eleList = root.GetElementsByTagName("NoParamList");
        mDictNoParam.Clear();
        // GetElementsByTagName searches all descendants by tag name, and only the first match is
        // read. A missing section leaves its lookup empty, and the same pattern repeats for every
        // section below.
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                // Each child element gives one key and one help hint ID. Add throws on a repeated
                // key, so keys must be unique within a section, and this holds for every
                // dictionary section below.
                foreach (XmlElement ele in xmlNode)
                {
                    // This is the key looked up by evtparam when the event type is NO_PARAM.
                    int evtId = UEXmlTools.GetInt(ele, "eventID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictNoParam.Add(evtId, helpId);
                }
            }
        }

        //Reach level
        eleList = root.GetElementsByTagName("ReachLevelList");
        mDictReachLevel.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    // Keyed by exact level: GetEventHelpID finds a hint only when evtparam equals
                    // a listed level, with no range match.
                    int level = UEXmlTools.GetInt(ele, "level");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictReachLevel.Add(level, helpId);
                }
            }
        }
        //Accept task
        eleList = root.GetElementsByTagName("TaskAcceptList");
        mDictTaskAccept.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int taskId = UEXmlTools.GetInt(ele, "taskID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    // Add throws on a repeated task ID before the record below is stored, so the
                    // indexer write into TaskAcceptEventDic never meets a duplicate from the same
                    // parse.
                    mDictTaskAccept.Add(taskId, helpId);

					TaskAcceptEventInfo eventinfo = new TaskAcceptEventInfo();
					eventinfo.TaskId = taskId;
					eventinfo.helpHintId = helpId;
					eventinfo.needCheckComplete = UEXmlTools.GetBool(ele, "needCheckComplete",false);
					eventinfo.tickSeconds = UEXmlTools.GetInt(ele, "tickSeconds",false);
					// The maxCount attribute is stored in MaxTime.
					eventinfo.MaxTime = UEXmlTools.GetInt(ele, "maxCount", false);

                    TaskAcceptEventDic[taskId] = eventinfo;
                }
            }
        }
        //Finish task
        eleList = root.GetElementsByTagName("TaskFinishList");
        mDictTaskFinish.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int taskId = UEXmlTools.GetInt(ele, "taskID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    // Finish-task hints have their own lookup, so one task ID can map to different
                    // hints on accept and on finish.
                    mDictTaskFinish.Add(taskId, helpId);
                }
            }
        }

        //Gain spec item
        eleList = root.GetElementsByTagName("GainSpecItemList");
        mDictGainSpecItem.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int itemId = UEXmlTools.GetInt(ele, "itemID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    // The same item ID may appear in the gain, use and equip sections, each
                    // mapping to its own hint.
                    mDictGainSpecItem.Add(itemId, helpId);
                }
            }
        }
        //Use spec item
        eleList = root.GetElementsByTagName("UseSpecItemList");
        mDictUseSpecItem.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int itemId = UEXmlTools.GetInt(ele, "itemID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictUseSpecItem.Add(itemId, helpId);
                }
            }
        }
        //Equip spec item
        eleList = root.GetElementsByTagName("EquipSpecItemList");
        mDictEquipSpecItem.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int itemId = UEXmlTools.GetInt(ele, "itemID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictEquipSpecItem.Add(itemId, helpId);
                }
            }
        }
        //Finish spec talk
        eleList = root.GetElementsByTagName("FinishSpecTalkList");
        mDictFinishSpecTalk.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    // These talk IDs are for finished talks; started talks go into a separate
                    // lookup below.
                    int talkId = UEXmlTools.GetInt(ele, "talkID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictFinishSpecTalk.Add(talkId, helpId);
                }
            }
        }
        // Unlike the other sections, entries go into a list with no duplicate check, so the same
        // buff and level may be listed more than once.
        eleList = root.GetElementsByTagName("BuffToSpecLevel");
        mListBuffLevel.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int buffId = UEXmlTools.GetInt(ele, "buffID");
                    int level = UEXmlTools.GetInt(ele, "level");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    BuffPair pair = new BuffPair(buffId, level, helpId);
                    mListBuffLevel.Add(pair);
                }
            }
        }
        eleList = root.GetElementsByTagName("StartSpecTalk");
        mDictStartSpecTalk.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    int talkId = UEXmlTools.GetInt(ele, "talkID");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictStartSpecTalk.Add(talkId, helpId);
                }
            }
        }

        eleList = root.GetElementsByTagName("OpenSpecDlg");
        mDictOpenSpecDlg.Clear();
        if (eleList != null && eleList.Count > 0)
        {
            XmlNode xmlNode = eleList[0];
            if (xmlNode != null)
            {
                foreach (XmlElement ele in xmlNode)
                {
                    // Dialog names are matched case-sensitively by the dictionary's default string
                    // comparer.
                    string dlgname = UEXmlTools.GetStr(ele, "dlgName");
                    int helpId = UEXmlTools.GetInt(ele, "helpHintID");
                    mDictOpenSpecDlg.Add(dlgname, helpId);
                }
            }
        }

    }

    /// <summary>
    /// Returns the help hint ID for one event, or -1 when the type is unknown or nothing matches.
    /// evttype picks the lookup, and evtparam is the key for every type except OPEN_SPEC_DLG.
    /// extraParam is used only with BUFF_TO_SPEC_LEVEL, and strparam only with OPEN_SPEC_DLG. For
    /// example, ACCEPT_TASK with evtparam 1001 returns the helpHintID listed for taskID 1001.
    /// </summary>
    public int GetEventHelpID(int evttype, int evtparam, int extraParam, string strparam = null)
    {
        // -1 is the not-found result. TryGetValue writes intret even on a miss, so ret is set only
        // after a hit.
        int ret = -1;
        bool isContain = false;
        int intret = 0;
        switch (evttype)
        {
            case HelpEventType.REACH_LEVEL:
                isContain = mDictReachLevel.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.ACCEPT_TASK:
                isContain = mDictTaskAccept.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.FINISH_TASK:
                isContain = mDictTaskFinish.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.GAIN_SPEC_ITEM:
                isContain = mDictGainSpecItem.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.USE_SPEC_ITEM:
                isContain = mDictUseSpecItem.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.EQUIP_SPEC_ITEM:
                isContain = mDictEquipSpecItem.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.FINISH_SPEC_TALK:
                isContain = mDictFinishSpecTalk.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.NO_PARAM:
                isContain = mDictNoParam.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.BUFF_TO_SPEC_LEVEL:
                {
                    // Scans the whole list without stopping, so the last matching pair wins: with
                    // (7, 3, 50) followed by (7, 3, 60), buff 7 at level 3 gives 60.
                    for (int i = 0; i < mListBuffLevel.Count; i ++)
                    {
                        if (mListBuffLevel[i].buffID == evtparam && mListBuffLevel[i].level == extraParam)
                        {
                            ret = mListBuffLevel[i].helphintID;
                        }
                    }
                    break;
                }
            case HelpEventType.START_SPEC_TALK:
                isContain = mDictStartSpecTalk.TryGetValue(evtparam, out intret);
                if (isContain)
                {
                    ret = intret;
                }
                break;
            case HelpEventType.OPEN_SPEC_DLG:
                // A null or empty name returns -1 without a lookup; a null key would make
                // TryGetValue throw.
                if (strparam != null && strparam != string.Empty)
                {
                    isContain = mDictOpenSpecDlg.TryGetValue(strparam, out intret);
                    if (isContain)
                    {
                        ret = intret;
                    }
                }
                break;
            // Codes outside 0 to 10 land here and give -1.
            default:
                break;
        }
        return ret;
    }

    /// <summary>
    /// Despite the parameter name, the key is a task ID, because ParseData stores records under
    /// taskID. Returns null when the task has no record. The returned object is the stored
    /// instance, so changes to it are seen by later calls.
    /// </summary>
    public  TaskAcceptEventInfo GetEventInfo(int EventId)
    {
        if (TaskAcceptEventDic.ContainsKey(EventId))
            return TaskAcceptEventDic[EventId];
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Holds one accepted-task entry as read from TaskAcceptList.
    /// </summary>
    public class TaskAcceptEventInfo
    {
        public int EventId;
        public int TaskId;
        public int helpHintId;
        public bool needCheckComplete;
        public int tickSeconds;
        public int MaxTime;
    }
}
