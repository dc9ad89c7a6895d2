/*
 * Loads help hint definitions from XML into a dictionary keyed by help ID and serves lookups by
 * ID. Each hint element has optional sections for popup limits, hint content, closing rules, the
 * next hint and a triggered talk. Most sections and attributes that are left out are copied from
 * the entry whose ID is 0, which acts as a template of defaults. That entry must be parsed before
 * any entry that leaves out such a field, and it must give every such field itself. HelpInfoDef
 * holds the integer codes for rectangle sides, frame kinds, hint kinds and close kinds.
 */
using System;
using System.Collections.Generic;
using UEngine;
using BelraVex;
using System.Xml;

public class HelpInfoDef
{
    /// <summary>
    /// Four indices, 0 to 3, one for each side of a rectangle.
    /// </summary>
    public class Rect
    {
        public const int LEFT = 0x00;
        public const int TOP = 0x01;
        public const int RIGHT = 0x02;
        public const int BOTTOM = 0x03;
    }

    public class FrameType
    {
        public const int ALL = 0x00;
        public const int LEFTUP_RIGHTDOWN = 0x01;
        public const int LEFTDOWN_RIGHTUP = 0x02;
        public const int NO = 0x03;
        public const int BUTTON_SURROUD_EEFECT = 0x04;
    }

    /// <summary>
    /// NOHINT and OPENDLG jump to 9 and 10, leaving a gap after ATTACKING.
    /// </summary>
    public class HintType
    {
        public const int ARROW = 0x00;
        public const int PORTRAIT = 0x01;
        public const int MOVING = 0x02;
        public const int ATTACKING = 0x03;
        public const int NOHINT = 9;
        public const int OPENDLG = 10;

    }

    /// <summary>
    /// Codes start at 1, so 0 matches none of them.
    /// </summary>
    public class CloseType
    {
        public const int HINT_CLOSE_UIGESTURE = 1;
        public const int HINT_CLOSE_TIMEOUT = 2;
    }
}

/// <summary>
/// Holds one help hint's settings as read by UEHelpInfoConf; every property is a plain get-set with
/// no checks.
/// </summary>
public class HelpInfo
{
    public int HelpId { set; get; }

    public int ReqProf { set; get; }
    public int ReqLvlMin { set; get; }
    public int ReqLvlMax { set; get; }
    public int TrigTimesMax { set; get; }

    public int DelayStartCnt { set; get; }

    public bool UseCover { set; get; }
    public int CoverType { set; get; }
    public bool SkillUnFold { set; get; }

    public int HintType { set; get; }
    public int ModelID { set; get; }
    public int ModelNameID { set; get; }
    public int AudioID { set; get; }
    public int FrameType { set; get; }
    public string HintText { set; get; }
    public string AlignImg { set; get; }

    public int CellID { set; get; }
    public string AlignDlg { set; get; }
    /// <summary>
    /// When a hint has no HintContentConf section, this array is the same instance as the template
    /// entry's, so changing its elements changes both.
    /// </summary>
    public int[] AlignRect { set; get; }
    public int AlignItemId { set; get; }
    public int SkillBtnId { set; get; }
    public int DungeonId { set; get; }
    public int DungeonButton { set; get; }
    public int ActivityId { set; get; }

    public int CloseType { set; get; }
    public int TimeOutCnt { set; get; }
    public int GestureType { set; get; }
    public int ClickTime { set; get; }
    public string TrigCloseImg { set; get; }
    public int TrigCell { set; get; }
    public int TrigItemId { set; get; }

    public int NextHelp { set; get; }

    /// <summary>
    /// 这步教学触发的对话
    /// </summary>
    public UInt32 TrigTalk { set; get; }
}

public class UEHelpInfoConf : UEXmlConfigBase
{
    /// <summary>
    /// Keyed by HelpId; the entry with key 0 is the template that ParseData reads for absent
    /// fields.
    /// </summary>
    public Dictionary<int, HelpInfo> HelpInfos = new Dictionary<int, HelpInfo>();

    protected override void ParseData(XmlDocument document)
    {

        // The document must have a HelpHintConf element at the top, and only the first
        // HelpHintList found under it is read.
        XmlElement root = document["HelpHintConf"];
        XmlNodeList helpHintListEle = root.GetElementsByTagName("HelpHintList");
        // Cleared before parsing, so a reload starts from nothing and again needs entry 0 to come
        // first.
        HelpInfos.Clear();
        if (helpHintListEle != null && helpHintListEle.Count > 0)
        {
            XmlNode HelpHintList = helpHintListEle[0];
            if (HelpHintList != null)
            {
                // Each child element of the list becomes one HelpInfo, filled section by section
                // before it is stored.
                foreach (XmlElement ele in HelpHintList)
                {
                    HelpInfo info = new HelpInfo();

                    // Read before any fallback, because the HintText key below is built from it.
                    info.HelpId = UEXmlTools.GetInt(ele, "id");
               
                    // SelectSingleNode with a plain name finds a direct child element. A missing
                    // PopLimit copies all eight of its fields from entry 0 in the else branch.
                    XmlElement popRoot = ele.SelectSingleNode("PopLimit") as XmlElement;
                    if (popRoot != null)
                    {
                        info.ReqProf = UEXmlTools.GetInt(popRoot, "profReq", false);
                        // GetAttributeNode returns null only when the attribute is absent, so a
                        // present attribute keeps its own value even when it reads as 0. This
                        // check-then-borrow pattern repeats for most attributes below.
                        // HelpInfos[0] looks up key 0, not the first position, and throws if no
                        // entry with ID 0 has been added yet.
                        if (popRoot.GetAttributeNode("profReq") == null)
                        {
                            info.ReqProf = HelpInfos[0].ReqProf;
                        }

                        info.ReqLvlMin = UEXmlTools.GetInt(popRoot, "lvlReqMin", false);
                        if (popRoot.GetAttributeNode("lvlReqMin") == null)
                        {
                            info.ReqLvlMin = HelpInfos[0].ReqLvlMin;
                        }

                        info.ReqLvlMax = UEXmlTools.GetInt(popRoot, "lvlReqMax", false);
                        if (popRoot.GetAttributeNode("lvlReqMax") == null)
                        {
                            info.ReqLvlMax = HelpInfos[0].ReqLvlMax;
                        }

                        info.TrigTimesMax = UEXmlTools.GetInt(popRoot, "trigTimesMax", false);
                        if (popRoot.GetAttributeNode("trigTimesMax") == null)
                        {
                            info.TrigTimesMax = HelpInfos[0].TrigTimesMax;
                        }

                        info.DelayStartCnt = UEXmlTools.GetInt(popRoot, "delayStartCnt", false);
                        if (popRoot.GetAttributeNode("delayStartCnt") == null)
                        {
                            info.DelayStartCnt = HelpInfos[0].DelayStartCnt;
                        }
                        

                        // Any value other than 1 gives false. Unlike the fields around it, there
                        // is no fallback to entry 0 when PopLimit is present; the same holds for
                        // SkillUnFold.
                        info.UseCover = (UEXmlTools.GetInt(popRoot, "useCover", false) == 1) ? true : false;
                        info.CoverType = UEXmlTools.GetInt(popRoot, "coverType", false);
                        if (popRoot.GetAttributeNode("coverType") == null)
                        {
                            info.CoverType = HelpInfos[0].CoverType;
                        }

                        info.SkillUnFold = (UEXmlTools.GetInt(popRoot, "skillunfold", false) == 1) ? true : false;
                    }
                    else
                    {
                        info.ReqProf = HelpInfos[0].ReqProf;
                        info.ReqLvlMin = HelpInfos[0].ReqLvlMin;
                        info.ReqLvlMax = HelpInfos[0].ReqLvlMax; ;
                        info.TrigTimesMax = HelpInfos[0].TrigTimesMax;
                        info.DelayStartCnt = HelpInfos[0].DelayStartCnt;
                        info.UseCover = HelpInfos[0].UseCover;
                        info.CoverType = HelpInfos[0].CoverType;
                        info.SkillUnFold = HelpInfos[0].SkillUnFold;
                    }

                    // A missing HintContentConf copies all fifteen content fields from entry 0,
                    // including the already resolved HintText, with strings and the AlignRect
                    // array shared by reference.
                    XmlElement contentRoot = ele.SelectSingleNode("HintContentConf") as XmlElement;
                    if (contentRoot != null)
                    {
                        info.HintType =UEXmlTools.GetInt(contentRoot, "hintType", false);
                        if (contentRoot.GetAttributeNode("hintType") == null)
                        {
                            info.HintType = HelpInfos[0].HintType;
                        }

                        info.ModelID = UEXmlTools.GetInt(contentRoot, "modelID", false);
                        if (contentRoot.GetAttributeNode("modelID") == null)
                        {
                            info.ModelID = HelpInfos[0].ModelID;
                        }

                        info.ModelNameID = UEXmlTools.GetInt(contentRoot, "modelNameID", false);
                        if (contentRoot.GetAttributeNode("modelNameID") == null)
                        {
                            info.ModelNameID = HelpInfos[0].ModelNameID;
                        }

                        info.AudioID = UEXmlTools.GetInt(contentRoot, "audioID", false);
                        if (contentRoot.GetAttributeNode("audioID") == null)
                        {
                            info.AudioID = HelpInfos[0].AudioID;
                        }

                        info.FrameType = UEXmlTools.GetInt(contentRoot, "frame", false);
                        if (contentRoot.GetAttributeNode("frame") == null)
                        {
                            info.FrameType = HelpInfos[0].FrameType;
                        }

                        // Hint text is not read from the hint element but from config text under a
                        // key built from the ID, so ID 12 uses HELP_HINT_TEXT_12. This happens
                        // only when HintContentConf is present.
                        string uiKey = string.Format("HELP_HINT_TEXT_{0}", info.HelpId);
                        info.HintText = UEXmlConfigMan.GetInstance().GetConfigText(uiKey);


                        // alignImg is a child element whose inner text is used, not an attribute
                        // like the other fields.
                        if (contentRoot.SelectSingleNode("alignImg") != null)
                        {
                            info.AlignImg = contentRoot.SelectSingleNode("alignImg").InnerText;
                        }
                        else
                        {
                            info.AlignImg = HelpInfos[0].AlignImg;
                        }

                        info.CellID = UEXmlTools.GetInt(contentRoot, "cellID", false);
                        if (contentRoot.GetAttributeNode("cellID") == null)
                        {
                            info.CellID = HelpInfos[0].CellID;
                        }

                        // AlignDlg, AlignRect and, in the close section, TrigCloseImg take
                        // whatever the reader returns, and are not filled from entry 0 when the
                        // attribute is absent.
                        info.AlignDlg = UEXmlTools.GetStr(contentRoot, "alignDlg", false);
                        

                        info.AlignRect = UEXmlTools.GetIntArray(contentRoot, "alignRect", false);

                        info.AlignItemId = UEXmlTools.GetInt(contentRoot, "alignItem", false);
                        if (contentRoot.GetAttributeNode("alignItem") == null)
                        {
                            info.AlignItemId = HelpInfos[0].AlignItemId;
                        }

                        info.SkillBtnId = UEXmlTools.GetInt(contentRoot, "skillBtn", false);
                        if (contentRoot.GetAttributeNode("skillBtn") == null)
                        {
                            info.SkillBtnId = HelpInfos[0].SkillBtnId;
                        }
			
                        // These attribute names start with a capital letter, unlike the others,
                        // and XML names are matched case-sensitively.
                        info.DungeonId = UEXmlTools.GetInt(contentRoot, "DungeonId", false);
                        if (contentRoot.GetAttributeNode("DungeonId") == null)
                        {
                            info.DungeonId = HelpInfos[0].DungeonId;
                        }

                        info.DungeonButton = UEXmlTools.GetInt(contentRoot, "DungeonButton", false);
                        if (contentRoot.GetAttributeNode("DungeonButton") == null)
                        {
                            info.DungeonButton = HelpInfos[0].DungeonButton;
                        }

                        info.ActivityId = UEXmlTools.GetInt(contentRoot, "ActivityId", false);
                        if (contentRoot.GetAttributeNode("ActivityId") == null)
                        {
                            info.ActivityId = HelpInfos[0].ActivityId;
                        }
                    }
                    else
                    {
                        info.HintType = HelpInfos[0].HintType;
                        info.ModelID = HelpInfos[0].ModelID;
                        info.ModelNameID = HelpInfos[0].ModelNameID;
                        info.AudioID = HelpInfos[0].AudioID;
                        info.FrameType = HelpInfos[0].FrameType;
                        info.HintText = HelpInfos[0].HintText;
                        info.AlignImg = HelpInfos[0].AlignImg;
                        info.CellID = HelpInfos[0].CellID;
                        info.AlignDlg = HelpInfos[0].AlignDlg;
                        info.AlignRect = HelpInfos[0].AlignRect;
                        info.AlignItemId = HelpInfos[0].AlignItemId; 
                        info.SkillBtnId = HelpInfos[0].SkillBtnId;
                        info.DungeonId = HelpInfos[0].DungeonId;
                        info.DungeonButton = HelpInfos[0].DungeonButton;
                        info.ActivityId = HelpInfos[0].ActivityId;
                    }

                    // The close section follows the same pattern; GestureType is read from
                    // trigGesType and TrigCloseImg from trigObj.
                    XmlElement closeRoot = ele.SelectSingleNode("CloseTypeConf") as XmlElement;
                    if (closeRoot != null)
                    {
                        info.CloseType = UEXmlTools.GetInt(closeRoot, "hintCloseType", false);
                        if (closeRoot.GetAttributeNode("hintCloseType") == null)
                        {
                            info.CloseType = HelpInfos[0].CloseType;
                        }

                        info.TimeOutCnt = UEXmlTools.GetInt(closeRoot, "timeOutCnt", false);
                        if (closeRoot.GetAttributeNode("timeOutCnt") == null)
                        {
                            info.TimeOutCnt = HelpInfos[0].TimeOutCnt;
                        }


                        info.GestureType = UEXmlTools.GetInt(closeRoot, "trigGesType", false);
                        if (closeRoot.GetAttributeNode("trigGesType") == null)
                        {
                            info.GestureType = HelpInfos[0].GestureType;
                        }

                        info.ClickTime = UEXmlTools.GetInt(closeRoot, "clickTime", false);
                        if (closeRoot.GetAttributeNode("clickTime") == null)
                        {
                            info.ClickTime = HelpInfos[0].ClickTime;
                        }

                        info.TrigCloseImg = UEXmlTools.GetStr(closeRoot, "trigObj", false);
                       

                        info.TrigCell = UEXmlTools.GetInt(closeRoot, "trigCellID", false);
                        if (closeRoot.GetAttributeNode("trigCellID") == null)
                        {
                            info.TrigCell = HelpInfos[0].TrigCell;
                        }

                        info.TrigItemId = UEXmlTools.GetInt(closeRoot, "trigItemId", false);
                        if (closeRoot.GetAttributeNode("trigItemId") == null)
                        {
                            info.TrigItemId = HelpInfos[0].TrigItemId;
                        }
                    }
                    else
                    {
                        // Without CloseTypeConf, all seven close fields come from entry 0.
                        info.CloseType = HelpInfos[0].CloseType;
                        info.TimeOutCnt = HelpInfos[0].TimeOutCnt;
                        info.GestureType = HelpInfos[0].GestureType;
                        info.ClickTime = HelpInfos[0].ClickTime;
                        info.TrigCloseImg = HelpInfos[0].TrigCloseImg;
                        info.TrigCell = HelpInfos[0].TrigCell;
                        info.TrigItemId = HelpInfos[0].TrigItemId;
                    }

                    XmlElement nextHelpEle = ele.SelectSingleNode("NextHelp") as XmlElement;
                    if (nextHelpEle != null)
                    {
                        // Read without the false argument used for the optional attributes above;
                        // a hint without a NextHelp element takes entry 0's value.
                        info.NextHelp = UEXmlTools.GetInt(nextHelpEle, "nextHelp");
                    }
                    else
                    {
                        info.NextHelp = HelpInfos[0].NextHelp;
                    }

                    // Added before TrigTalk is read. Because HelpInfo is a class, setting TrigTalk
                    // afterwards still updates the stored entry. Add throws on a repeated HelpId.
                    HelpInfos.Add(info.HelpId, info);

                    // TrigTalk has no fallback: a hint without an Operation element keeps 0.
                    XmlElement operationEle = ele.SelectSingleNode("Operation") as XmlElement;
                    if (operationEle != null)
                    {
                        info.TrigTalk = UEXmlTools.GetUInt(operationEle, "trigTalk");
                    }

                }
            }
        }
    }

    /// <summary>
    /// Returns the hint with this ID, or logs an error and returns null when there is none;
    /// TryGetValue leaves info null on a miss.
    /// </summary>
    public HelpInfo GetHelpInfo(int helpId)
    {
        HelpInfo info = null;
        HelpInfos.TryGetValue(helpId, out info);

        if(info == null)
        {
            UELogMan.LogError("couldn't get the help info, id = " + helpId);
           
        }
        return info;
      
    }
}
