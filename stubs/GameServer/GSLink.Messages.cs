// Stands in for the game server's friends' talk: the private lines kept between roles, those waiting
// for a role away told at his login, the recent contacts, a friend's login told to the roles who
// befriended him, and the report of a world line.
using System;
using System.Collections.Generic;
using System.Linq;
using LANRAREL;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // A private line is kept in the receiver's talk, read when he is in the world to get it.
    private void Keep(GSRole dst, PrivateChat p, bool read)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + mServer.Ahead * 1000L;
        dst.messages.Add(new GSMessage { sender = mRole.id, text = UEDataUtil.UnmarshalString(p.msg), time = now, read = read });
        mStore.Save();
    }

    private MessageInfo Message(GSMessage line, long opposite, MsgOrientation orientation)
    {
        MessageInfo info = new MessageInfo();
        info.timestamp = line.time;
        info.roleid = opposite;
        info.orientation = (byte)orientation;
        info.msg = UEDataUtil.MarshalString(line.text);
        return info;
    }

    // The role is told of each role whose lines wait for him.
    private void NotifyNewMessages()
    {
        foreach (long sender in mRole.messages.Where(m => !m.read).Select(m => m.sender).Distinct())
        {
            NotifyNewMessage notify = new NotifyNewMessage();
            notify.roleid = mRole.id;
            notify.opposite_roleid = sender;
            Send(notify);
        }
    }

    // The talk with the other role: the lines read by this one and those he sent, in their order.
    private void OnGetMessage(GetMessage p)
    {
        GetMessage_Re re = new GetMessage_Re();
        re.roleid = mRole.id;
        re.opposite_roleid = p.opposite_roleid;
        GSRole other = mStore.FindRole(p.opposite_roleid);
        if (other == null)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_NOT_EXIST;
            Send(re);
            return;
        }
        List<MessageInfo> lines = mRole.messages.Where(m => m.sender == other.id && m.read).Select(m => Message(m, other.id, MsgOrientation.IN))
            .Concat(other.messages.Where(m => m.sender == mRole.id).Select(m => Message(m, other.id, MsgOrientation.OUT)))
            .OrderBy(m => m.timestamp).ToList();
        lines.ForEach(m => re.messages.Add(m));
        Send(re);
    }

    // The other role's lines that waited for this one, read from now on.
    private void OnGetNewMessage(GetNewMessage p)
    {
        GetNewMessage_Re re = new GetNewMessage_Re();
        re.roleid = mRole.id;
        re.opposite_roleid = p.opposite_roleid;
        foreach (GSMessage line in mRole.messages.Where(m => m.sender == p.opposite_roleid && !m.read))
        {
            line.read = true;
            re.messages.Add(Message(line, p.opposite_roleid, MsgOrientation.IN));
        }
        mStore.Save();
        Send(re);
    }

    // The roles this one talked with, either way, who are not his friends.
    private void OnGetTempFriends()
    {
        GetTempFriends_Re re = new GetTempFriends_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        IEnumerable<long> talked = mRole.messages.Select(m => m.sender)
            .Concat(mStore.Roles().Where(r => r.messages.Exists(m => m.sender == mRole.id)).Select(r => r.id));
        foreach (GSRole role in mStore.FindRoles(talked.Distinct().Where(id => id != mRole.id && !mRole.friends.Contains(id))))
        {
            TempFriendInfo info = new TempFriendInfo();
            info.roleid = role.id;
            info.blonline = Online(role);
            info.level = (byte)role.level;
            info.prof = role.prof;
            info.name = UEDataUtil.MarshalString(role.name);
            info.gender = role.gender;
            info.line_id = FIRST_LINE;
            info.world_tid = role.world_tid;
            re.value.Add(info);
        }
        Send(re);
    }

    // The roles in the world who befriended this one are told that he came in.
    private void TellFriends()
    {
        FriendStatus notice = new FriendStatus();
        notice.status = (int)UENetDef.FRIEND_STATUS.FRIEND_ST_ONLINENOTICE;
        notice.roleid = mRole.id;
        notice.name = UEDataUtil.MarshalString(mRole.name);
        notice.level = (byte)mRole.level;
        notice.prof = mRole.prof;
        notice.gender = mRole.gender;
        foreach (GSLink link in mServer.InWorld())
        {
            if (link != this && link.Role.friends.Contains(mRole.id))
            {
                link.Send(notice);
            }
        }
    }

    // A reported role goes onto the reporter's black list, which his client then asks again.
    private void OnWorldChatReport(WorldChatReport p)
    {
        GSRole reported = mStore.FindRole(p.dst_roleid);
        WorldChatReport_Re re = new WorldChatReport_Re();
        re.src_roleid = mRole.id;
        re.dst_roleid = p.dst_roleid;
        if (reported == null || reported.id == mRole.id)
        {
            re.retcode = (int)(reported == null ? NET_ERROR.ERR_ROLE_NOT_EXIST : NET_ERROR.ERR_ROLE_FORBID);
            Send(re);
            return;
        }
        Move(reported.id, mRole.friends, mRole.black_list);
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        Send(re);
    }
}
