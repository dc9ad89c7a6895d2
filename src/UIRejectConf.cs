/*
 * Loads UI dialog rejection rules from the Root element of a config document into dictionaries
 * keyed by dialog name. ParseData reads the sections in a fixed order: Debug settings,
 * ConstDlgList, MustRecoverDlgList, ExceptRejectList, then RejectList. ConstDlgList has to come
 * before ExceptRejectList, because its names are appended to every exception list. A missing
 * section is skipped and leaves its collections empty.
 */
using System.Collections.Generic;
using System.Xml;
using BelraVex;

public class UIRejectConf : UEXmlConfigBase
{
    public bool ShowDebug;
    public string DebugMsgAddReject;
    public string DebugMsgCannotRecover;
    public string DebugMsgForceRecover;
    public string DebugMsgSucceedToRecover;
    public string DebugRemoveRecoverMsg;
    public string DebugRejectBeginMsg;
    public string DebugRecoverBeginMsg;

    /// <summary>
    /// Each key is a main dialog, mapped to the dialogs it rejects, each with a needRecover flag.
    /// </summary>
    public Dictionary<string, List<UIRejectMan.UIRejectInfo>> RejectDic = new Dictionary<string, List<UIRejectMan.UIRejectInfo>>();
    public Dictionary<string, bool> ExceptRecoverDic = new Dictionary<string, bool>();
    public Dictionary<string, List<string>> ExceptRejectDic = new Dictionary<string, List<string>>();
    /// <summary>
    /// Inverse of RejectDic: each rejected dialog maps to the main dialogs that list it, with one
    /// entry per RejectInfo naming it.
    /// </summary>
    public Dictionary<string, List<string>> RejectReverseDic = new Dictionary<string, List<string>>();
    public List<string> MustRecoverDlgs = new List<string>();

    protected override void ParseData(XmlDocument document)
    {
        XmlElement root = document["Root"];
        // GetElementsByTagName searches all descendants, so only the first Debug element in
        // document order is used, wherever it sits.
        XmlNodeList debugList = root.GetElementsByTagName("Debug");
        if (debugList != null && debugList.Count > 0)
        {
            XmlNode debugNode = debugList[0];
            ShowDebug = UEXmlTools.GetBool((XmlElement)debugNode, "ShowDebug");
            DebugMsgAddReject = UEXmlTools.GetStr((XmlElement)debugNode, "AddRejectMsg");
            DebugMsgCannotRecover = UEXmlTools.GetStr((XmlElement)debugNode, "CannotRecoverMsg");
            DebugMsgForceRecover = UEXmlTools.GetStr((XmlElement)debugNode, "ForceRecoverMsg");
            DebugMsgSucceedToRecover = UEXmlTools.GetStr((XmlElement)debugNode, "SucceedToRecoverMsg");
            DebugRemoveRecoverMsg = UEXmlTools.GetStr((XmlElement)debugNode, "RemoveRecoverMsg");
            DebugRejectBeginMsg = UEXmlTools.GetStr((XmlElement)debugNode, "RejectBeginMsg");
            DebugRecoverBeginMsg = UEXmlTools.GetStr((XmlElement)debugNode, "RecoverBeginMsg");
        }

        List<string> constDlgList = new List<string>();
        XmlNodeList constDlgListNodeList = root.GetElementsByTagName("ConstDlgList");
        if (constDlgListNodeList != null && constDlgListNodeList.Count > 0)
        {
            XmlNode constDlgListNode = constDlgListNodeList[0];
            // Each child node is cast to XmlElement, so a non-element child such as an XML comment
            // throws InvalidCastException.
            foreach (XmlElement child in constDlgListNode)
            {
                constDlgList.Add(UEXmlTools.GetStr(child, "dlgName"));
            }
        }

        XmlNodeList mustRecoverList = root.GetElementsByTagName("MustRecoverDlgList");
        if (mustRecoverList != null && mustRecoverList.Count > 0)
        {
            XmlNode mustRecoverNode = mustRecoverList[0];
            foreach (XmlElement child in mustRecoverNode)
            {
                this.MustRecoverDlgs.Add(UEXmlTools.GetStr(child, "dlgName"));
            }
        }

        XmlNodeList exceptLmList = root.GetElementsByTagName("ExceptRejectList");
        if (exceptLmList != null && exceptLmList.Count > 0)
        {
            XmlNode lmNode = exceptLmList[0];
            foreach (XmlElement child in lmNode)
            {
                // A child without dlgName gives null here, and a null key makes the dictionary
                // calls below throw ArgumentNullException.
                string mainPanelName = UEXmlTools.GetStr(child, "dlgName");
                bool needRecoverAll = UEXmlTools.GetBool(child, "needRecoverAll");
                XmlNodeList exceptPanelList = child.GetElementsByTagName("ExceptRejectInfo");
                List<string> exceptPanels = new List<string>();
                foreach (XmlElement exceptPanel in exceptPanelList)
                {
                    exceptPanels.Add(UEXmlTools.GetStr(exceptPanel, "dlgName"));
                }
                // The constant dialogs go after the entry's own list, so every exception list
                // includes them; duplicates are not removed.
                exceptPanels.AddRange(constDlgList);
                // A repeated dlgName is logged and skipped, so the first entry wins;
                // ExceptRecoverDic is added only together with ExceptRejectDic, which keeps both
                // on the same keys.
                if (ExceptRejectDic.ContainsKey(mainPanelName))
                {
                    UELogMan.LogError(("ExceptRejectDic.ContainsKey(mainPanelName) : " + mainPanelName));
                    continue;
                }
                ExceptRejectDic.Add(mainPanelName, exceptPanels);
                ExceptRecoverDic.Add(mainPanelName, needRecoverAll);
            }
        }

        XmlNodeList lmList = root.GetElementsByTagName("RejectList");
        if (lmList != null && lmList.Count > 0)
        {
            XmlNode lmNode = lmList[0];
            foreach (XmlElement child in lmNode)
            {
                string mainDlgName = UEXmlTools.GetStr(child, "dlgName");
                // RejectInfo elements are found at any depth below this child.
                XmlNodeList exceptPanelList = child.GetElementsByTagName("RejectInfo");
                List<UIRejectMan.UIRejectInfo> rejectinfoList = new List<UIRejectMan.UIRejectInfo>();
                foreach (XmlElement exceptPanel in exceptPanelList)
                {
                    UIRejectMan.UIRejectInfo info = new UIRejectMan.UIRejectInfo();
                    info.rejectedDlgName = UEXmlTools.GetStr(exceptPanel, "dlgName");
                    info.needRecover = UEXmlTools.GetBool(exceptPanel, "needRecover");
                    rejectinfoList.Add(info);

                    List<string> rejectinfoDlgNameList;
                    // The reverse map is updated before the duplicate check below, so the entries
                    // of a repeated main dialog still reach RejectReverseDic even though its list
                    // is left out of RejectDic.
                    if (RejectReverseDic.TryGetValue(info.rejectedDlgName, out rejectinfoDlgNameList))
                    {
                        rejectinfoDlgNameList.Add(mainDlgName);
                    }
                    else
                    {
                        rejectinfoDlgNameList = new List<string>();
                        rejectinfoDlgNameList.Add(mainDlgName);
                        RejectReverseDic.Add(info.rejectedDlgName, rejectinfoDlgNameList);
                    }
                }
                if (RejectDic.ContainsKey(mainDlgName))
                {
                    UELogMan.LogError(("RejectDic.ContainsKey(mainDlgName) : " + mainDlgName));
                    continue;
                }
                RejectDic.Add(mainDlgName, rejectinfoList);
            }
        }
    }
}
