/*
 * Tracks UI notifications as UEMessageProperty values. Invites go into InvitePropertyList, and
 * PropertyList holds at most one entry per message type, each shown as a ball in DlgMessageCenter.
 * AddMessage routes a new message, ClickProperty runs its callback and then removes it, and Tick
 * expires stale invites and refreshes the open dialogs. Entries are structs, so the lists hold
 * copies and every lookup matches by sid rather than by reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class UEMessageCenterMan
{
    public enum MessageType
    {
        None = -1,

        Invite,
        LevelUp,
        Task,
        Mail,
        TeamMatch,
        Message,
        NEW_MAIL,
    }

    public enum InviteType
    {
        None = 0,
        FriendInvite,
        TeamInvite,
        TeamInviteSuggest,
        TeamApply,
        LeagueInvite,
        DuelInvite,
        MultiInvite,
        MultiReQuest,
    }

    public delegate void MessageDelegate(bool b, object obj);

    public class InviteInfo
    {
        public long Roleid;   
        public int Profession;
        public string Name;
        public int Level;
        public string Desc;
        public InviteType InvType;
        /// <summary>
        /// Compared against UETimeUtil.GetTime in Tick; an invite older than 30 units of that clock
        /// expires.
        /// </summary>
        public int time;
        public object obj;
    }

    //消息通知的结构体
    public struct UEMessageProperty
    {
        public int sid;   // id标示
        public string Str;
        public MessageType Type;   // 类型
        public MessageDelegate CallBack;

        public object obj;

        /// <summary>
        /// Resetting sid to -1 is what isNull tests, while AddMessage hands out IDs counting up
        /// from 0.
        /// </summary>
        public void clear()
        {
            sid = -1;
            Str = string.Empty;
            Type = MessageType.None;
            CallBack = null;
            obj = null;
        }
        public bool isNull()
        {
            return sid == -1;
        }
    }

    /// <summary>
    /// Static, so sids are shared across all instances; it advances even for an invite later
    /// dropped because of a blacklisted inviter.
    /// </summary>
    static int mPropertyID = 0;

    public List<UEMessageProperty> InvitePropertyList = new List<UEMessageProperty>();
    public List<UEMessageProperty> PropertyList = new List<UEMessageProperty>();

    public void AddMessage(string str, MessageType type, MessageDelegate callBack = null, object obj = null)
    {
        UEMessageProperty m = new UEMessageProperty();
        m.sid = mPropertyID++;
        m.Str = str;
        m.Type = type;
        m.CallBack = callBack;
        m.obj = obj;

        // Invites from a blacklisted Roleid are dropped; an obj that is not an InviteInfo skips
        // the blacklist check.
        if (type == MessageType.Invite)
        {
            UEMessageCenterMan.InviteInfo info = obj as UEMessageCenterMan.InviteInfo;
            if (info != null && UEGlobal.IsInBlackList(info.Roleid))
                return;

            InvitePropertyList.Add(m);
            // ContainType checks PropertyList, so this branch runs only while no invite ball
            // exists; otherwise the invite waits in the list under the existing ball. For example,
            // the first invite (count 1) opens DlgInviteMessage, and once the count passes 2 an
            // invite goes to an already open invite dialog or, failing that, becomes a ball.
            if (!ContainType(MessageType.Invite))
            {
                if (InvitePropertyList.Count > 2)
                {
                    DlgInviteMessage dlg = UEGlobal.GetUIMan().GetDialog<DlgInviteMessage>();
                    if (dlg != null)
                        dlg.AddMessage(m);
                    else
                        AddMessageBall(m);
                }
                else
                {
                    DlgInviteMessage dlg = UEGlobal.GetUIMan().OpenDialog<DlgInviteMessage>(false);
                    if (dlg != null)
                        dlg.AddMessage(m);
                }
            }
        }
        else
        {
            AddMessageBall(m);
        }
    }

    public void AddMessageBall(UEMessageProperty property)
    {
        // Only one entry per type is kept: a second Mail arriving while a Mail entry exists is
        // neither stored nor shown.
        if (!ContainType(property.Type))
        {
            PropertyList.Add(property);
            DlgMessageCenter dlg = UEGlobal.GetUIMan().OpenDialog<DlgMessageCenter>(false);
            if (dlg != null)
                dlg.AddMessage(property);
        }
    }

    public bool ContainType(MessageType msgType)
    {
        for (int i = 0; i < PropertyList.Count; i++)
        {
            if (msgType == PropertyList[i].Type)
                return true;
        }
        return false;
    }


    //删除一个item
    void RemoveProperty(UEMessageProperty property)
    {
        // Invites are removed by sid from the invite list, and the shared Invite ball goes only
        // when that list is empty.
        if (property.Type == MessageType.Invite)
        {
            for (int i = 0; i < InvitePropertyList.Count; i++)
            {
                UEMessageProperty p = InvitePropertyList[i];
                if (p.sid == property.sid)
                {
                    InvitePropertyList.RemoveAt(i);
                    break;
                }
            }
            //如果没有对方式消息了，删除基本组建
            if (InvitePropertyList.Count == 0)
            {
                for (int i = 0; i < PropertyList.Count; i++)
                {
                    UEMessageProperty p = PropertyList[i];
                    if (p.Type == MessageType.Invite)
                    {
                        PropertyList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < PropertyList.Count; i++)
            {
                if (PropertyList[i].sid == property.sid)
                {
                    PropertyList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    public bool HaveInviteProperty(int sid)
    {
        for (int i = 0; i < InvitePropertyList.Count; i++)
        {
            if (InvitePropertyList[i].sid == sid)
                return true;
        }
        return false;
    }

    public void ClearPropertyByType(MessageType type)
    {
        if (type == MessageType.Invite)
            InvitePropertyList.Clear();
        // One removal suffices, as AddMessageBall keeps at most one entry per type.
        for (int i = 0; i < PropertyList.Count; i++)
        {
            UEMessageProperty p = PropertyList[i];
            if (p.Type == type)
            {
                PropertyList.RemoveAt(i);
                break;
            }
        }
        DlgMessageCenter dlg = UEGlobal.GetUIMan().GetDialog<DlgMessageCenter>();
        if (dlg != null)
            dlg.UpdataMessage();
    }

    public void ClickProperty(UEMessageProperty property, bool isAgree = true)
    {
        // The callback runs before removal, so it still sees the entry in the lists.
        if (property.CallBack != null)
            property.CallBack(isAgree, property.obj);
        RemoveProperty(property);
    }

    //判断是否已经收到此消息 组队部分使用
    public bool HaveRepeatInvite(string str, long inviterId)
    {
        bool bFind = false;
        for (int i = 0; i < InvitePropertyList.Count; i++)
        {
            UEMessageProperty data = InvitePropertyList[i];
            // A repeat needs both the same text and the same inviter Roleid.
            if (data.Str == str)
            {
                UEMessageCenterMan.InviteInfo info = InvitePropertyList[i].obj as UEMessageCenterMan.InviteInfo;
                if (info != null && inviterId == info.Roleid)
                {
                    bFind = true;
                    break;
                }
            }
        }
        return bFind;
    }

    public void Tick(uint detailTime)
    {
        if(InvitePropertyList.Count == 0)
            return;

        int time = UETimeUtil.GetTime();
        
        for (int i = 0; i < InvitePropertyList.Count; i++)
        {
            UEMessageCenterMan.InviteInfo info = InvitePropertyList[i].obj as UEMessageCenterMan.InviteInfo;
            if (info != null)
            {
                // For example, at time 100 an invite stamped 69 gives d 31 and expires, while one
                // stamped 70 gives 30 and stays; invites whose obj is not an InviteInfo never
                // expire here.
                int d = time - info.time;
                if (d > 30)
                {
                    RemoveProperty(InvitePropertyList[i]);
                }
            }
        }

        //如果没有对方式消息了，删除
        if (InvitePropertyList.Count == 0)
        {
            // With no invites left, the list dialog closes and the center dialog, if shown,
            // redraws without the ball.
            UEGlobal.GetUIMan().CloseDialog<DlgMessageCenterList>();
            DlgMessageCenter msgDlg = UEGlobal.GetUIMan().GetDialog<DlgMessageCenter>();
            if (msgDlg != null && msgDlg.IsShow())
                msgDlg.UpdataMessage();
        }
        else
        {
            DlgMessageCenterList listDlg = UEGlobal.GetUIMan().GetDialog<DlgMessageCenterList>();
            if (listDlg != null && listDlg.IsShow())
                listDlg.UpdataInfo();
        }
    }
}
