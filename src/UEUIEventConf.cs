/*
 * Reads a UI event config from two sections under Root. The first SendEventCmdSetting element
 * gives an on/off flag for each gesture, and the first Dialogs element maps dialog paths to dialog
 * ids. CanSendEvent and GetIDByPath answer lookups from these, returning false or -1 when the
 * matching section was absent.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

public class UEUIEventConf : UEXmlConfigBase
{
    public Dictionary<string, int> DlgConfDic;
    public bool[] CanSendEvents;

    protected override void ParseData(XmlDocument document)
    {
        XmlElement xRoot = document["Root"];

        XmlNodeList xSettingList = xRoot.GetElementsByTagName("SendEventCmdSetting");
        if (xSettingList != null && xSettingList.Count > 0)
        {
            XmlNode xSettingNode = xSettingList[0];
            // There is one slot per gesture enum value below Max, and the loop starts at Click, so
            // any values below Click stay false.
            CanSendEvents = new bool[(int)UIManager.UIGestureType.Max];

            for (UIManager.UIGestureType gestureType = UIManager.UIGestureType.Click; gestureType < UIManager.UIGestureType.Max; gestureType++)
            {
                // Only a value of exactly 1 enables the gesture; 0, 2 or any other number disables
                // it.
                CanSendEvents[(int)gestureType] = UEXmlTools.GetInt(xSettingNode as XmlElement, gestureType.ToString(), true) == 1;
            }
        }

        xSettingList = xRoot.GetElementsByTagName("Dialogs");
        if (xSettingList != null && xSettingList.Count > 0)
        {
            DlgConfDic = new Dictionary<string, int>();
            XmlNode xSettingNode = xSettingList[0];

            foreach (XmlElement xDlgElem in xSettingNode)
            {
                string path = UEXmlTools.GetStr(xDlgElem, "path", true);
                int id = UEXmlTools.GetInt(xDlgElem, "id", true);
                // A repeated path is logged and skipped, so the first id listed for it wins.
                if (DlgConfDic.ContainsKey(path))
                {
                    UELogMan.LogError("DlgConfDic.ContainsKey(path) : " + path);
                    continue;
                }
                DlgConfDic.Add(path, id);
            }
        }
    }

    public bool CanSendEvent(UIManager.UIGestureType eventType)
    {
        int index = (int)eventType;
        return (CanSendEvents != null &&
            index >= 0 && index < CanSendEvents.Length) && CanSendEvents[index];
    }

    public int GetIDByPath(string path)
    {
        if (string.IsNullOrEmpty(path) || DlgConfDic == null)
            return -1;

        string key;
        // Matches by suffix, so "UI/Bag/BagDlg" matches the key "BagDlg". If several keys are
        // suffixes, the one met first in dictionary enumeration order wins.
        foreach (var pair in DlgConfDic)
        {
            key = pair.Key;
            if (string.IsNullOrEmpty(key))
                continue;

            if (path.EndsWith(key))
                return pair.Value;
        }

        return -1;
    }
}
