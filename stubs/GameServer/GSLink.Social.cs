// Stands in for the game server's social part: chat relayed between the players in the world,
// each role's friends, black list, foes and mails.
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

public partial class GSLink
{
    // The welcome mail's gift: enhance stones.
    private const int WELCOME_GIFT_TID = 5001;
    private const int WELCOME_GIFT_COUNT = 5;

    // The roles who hear a channel: the sender's team or league, else everyone in the world.
    private static List<GSLink> Hearers(GSServer server, GSRole from, byte channel)
    {
        List<long> roles = new List<long>();
        if (channel == (byte)UENetDef.ChatChannel.TEAM || channel == (byte)UENetDef.ChatChannel.LEAGUE)
        {
            roles.Add(from.id);
        }
        else
        {
            foreach (GSAccount account in server.Store.accounts)
            {
                roles.AddRange(account.roles.ConvertAll(r => r.id));
            }
        }
        List<GSLink> links = new List<GSLink>();
        foreach (long id in roles)
        {
            GSLink link = server.FindLink(id);
            if (link != null)
            {
                links.Add(link);
            }
        }
        return links;
    }

    // A line said by a role on a channel goes to those who hear it, the sender among them.
    public static void Relay(GSServer server, GSRole from, byte channel, Octets msg, Octets data)
    {
        WorldChat chat = new WorldChat();
        chat.channel = channel;
        chat.roleid = from.id;
        chat.name = UEDataUtil.MarshalString(from.name);
        chat.msg = msg;
        chat.data = data;
        foreach (GSLink link in Hearers(server, from, channel))
        {
            link.Send(chat);
        }
    }

    private void OnPublicChat(PublicChat p)
    {
        PublicChat_Re re = new PublicChat_Re();
        re.roleid = mRole.id;
        re.channel = p.channel;
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        Send(re);
        Relay(mServer, mRole, p.channel, p.msg, p.data);
    }

    // A private line goes to the named role, when he is in the world.
    private void OnPrivateChat(PrivateChat p)
    {
        GSRole dst = FindRole(mStore, p.dst_roleid, UEDataUtil.UnmarshalString(p.dst_name));
        GSLink link = dst == null ? null : mServer.FindLink(dst.id);
        if (link == null)
        {
            return;
        }
        p.src_roleid = mRole.id;
        p.src_name = UEDataUtil.MarshalString(mRole.name);
        p.dst_roleid = dst.id;
        link.Send(p);
    }

    // A role by his id or, when a name is given, by his name.
    public static GSRole FindRole(GSStore store, long id, string name)
    {
        foreach (GSAccount account in store.accounts)
        {
            GSRole role = account.roles.Find(r => r.id == id || (!string.IsNullOrEmpty(name) && r.name == name));
            if (role != null)
            {
                return role;
            }
        }
        return null;
    }

    private FriendInfo Friend(GSRole role)
    {
        FriendInfo info = new FriendInfo();
        info.roleid = role.id;
        info.name = UEDataUtil.MarshalString(role.name);
        info.level = (byte)role.level;
        info.prof = role.prof;
        info.gender = role.gender;
        info.world_tid = role.world_tid;
        info.line_id = 1;
        info.blonline = (sbyte)(mServer.FindLink(role.id) != null ? 1 : 0);
        info.bltwoway = (sbyte)(role.friends.Contains(mRole.id) ? 1 : 0);
        return info;
    }

    private void OnGetMailAndFriend(GetMailAndFriend p)
    {
        GetMailAndFriend_Re re = new GetMailAndFriend_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        re.friend_ver = p.friend_ver + 1;
        re.black_count = mRole.black_list.Count;
        re.unread_mail_count = Mails().FindAll(m => !m.read).Count;
        foreach (long id in mRole.friends)
        {
            GSRole friend = FindRole(mStore, id, null);
            if (friend != null)
            {
                re.friends.Add(Friend(friend));
            }
        }
        Send(re);
    }

    // By name from the chat window (dst_roleid -1), else by id.
    private void OnAddFriend(AddFriend p)
    {
        GSRole friend = FindRole(mStore, p.dst_roleid, p.dst_roleid > 0 ? null : UEDataUtil.UnmarshalString(p.name));
        AddFriend_Re re = new AddFriend_Re();
        re.src_roleid = mRole.id;
        if (friend == null || friend.id == mRole.id)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_FORBID;
            re.friendinfo = new FriendInfo();
            Send(re);
            return;
        }
        if (!mRole.friends.Contains(friend.id))
        {
            mRole.friends.Add(friend.id);
        }
        mRole.black_list.Remove(friend.id);
        mStore.Save();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.friendinfo = Friend(friend);
        Send(re);
    }

    private void OnDelFriend(DelFriend p)
    {
        mRole.friends.Remove(p.dst_roleid);
        mStore.Save();
        DelFriend_Re re = new DelFriend_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.src_roleid = mRole.id;
        re.dst_roleid = p.dst_roleid;
        Send(re);
    }

    private BlackInfo Black(GSRole role)
    {
        BlackInfo info = new BlackInfo();
        info.roleid = role.id;
        info.name = UEDataUtil.MarshalString(role.name);
        info.level = (byte)role.level;
        info.prof = role.prof;
        info.gender = role.gender;
        info.blonline = (sbyte)(mServer.FindLink(role.id) != null ? 1 : 0);
        return info;
    }

    // A black-listed role is no friend any more.
    private void OnAddToBlackList(AddToBlackList p)
    {
        GSRole black = FindRole(mStore, p.dst_roleid, null);
        if (black == null)
        {
            return;
        }
        if (!mRole.black_list.Contains(black.id))
        {
            mRole.black_list.Add(black.id);
        }
        mRole.friends.Remove(black.id);
        mStore.Save();
        AddToBlackList_Re re = new AddToBlackList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.blackinfo = Black(black);
        Send(re);
    }

    private void OnDelFromBlackList(DelFromBlackList p)
    {
        mRole.black_list.Remove(p.dst_roleid);
        mStore.Save();
        DelFromBlackList_Re re = new DelFromBlackList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        Send(re);
    }

    private void OnGetBlackList()
    {
        GetBlackList_Re re = new GetBlackList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.value = new RpcDataVector<BlackInfo>();
        foreach (long id in mRole.black_list)
        {
            GSRole black = FindRole(mStore, id, null);
            if (black != null)
            {
                re.value.Add(Black(black));
            }
        }
        Send(re);
    }

    private void OnGetEnemyList()
    {
        GetEnemyList_Re re = new GetEnemyList_Re();
        re.retcode = 0;
        re.value = new RpcDataVector<EnemyInfo>();
        foreach (long id in mRole.foes)
        {
            GSRole foe = FindRole(mStore, id, null);
            if (foe != null)
            {
                EnemyInfo info = new EnemyInfo();
                info.roleid = foe.id;
                info.name = UEDataUtil.MarshalString(foe.name);
                info.level = (byte)foe.level;
                info.prof = foe.prof;
                info.gender = foe.gender;
                info.blonline = (sbyte)(mServer.FindLink(foe.id) != null ? 1 : 0);
                info.world_tid = foe.world_tid;
                info.line_id = 1;
                re.value.Add(info);
            }
        }
        Send(re);
    }

    // A new role's box holds the welcome mail, with a gift attached.
    private List<GSMail> Mails()
    {
        if (mRole.next_mail_id == 0)
        {
            GSMail welcome = new GSMail();
            welcome.id = ++mRole.next_mail_id;
            welcome.sender_name = "System";
            welcome.title = "Welcome";
            welcome.context = "Welcome to the world! A gift for your first steps is attached.";
            welcome.send_time = Now();
            welcome.attach_tid = WELCOME_GIFT_TID;
            welcome.attach_count = WELCOME_GIFT_COUNT;
            mRole.mails.Add(welcome);
            mStore.Save();
        }
        return mRole.mails;
    }

    private void OnGetMailList()
    {
        GetMailList_Re re = new GetMailList_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        foreach (GSMail mail in Mails())
        {
            re.mail_list.Add(mail.Header(mRole.id));
        }
        Send(re);
    }

    private void OnGetMail(GetMail p)
    {
        GSMail mail = Mails().Find(m => m.id == p.mail_id);
        GetMail_Re re = new GetMail_Re();
        re.roleid = mRole.id;
        if (mail == null)
        {
            re.retcode = (int)NET_ERROR.ERR_ROLE_FORBID;
            Send(re);
            return;
        }
        mail.read = true;
        mStore.Save();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.mail = mail.Full(mRole.id);
        Send(re);
    }

    // The attachment goes into the pack, which the client is sent again.
    private bool TakeAttach(GSMail mail)
    {
        if (mail == null || mail.attach_tid == 0 || mWorld == null)
        {
            return false;
        }
        mWorld.GiveItem(mail.attach_tid, mail.attach_count);
        mail.attach_tid = 0;
        mail.attach_count = 0;
        return true;
    }

    private void OnGetMailAttach(GetMailAttach p)
    {
        GetMailAttach_Re re = new GetMailAttach_Re();
        re.mail_id = p.mail_id;
        re.new_receiver = mRole.id;
        re.retcode = TakeAttach(Mails().Find(m => m.id == p.mail_id)) ? (int)NET_ERROR.ERR_SUCCESS : (int)NET_ERROR.ERR_ROLE_FORBID;
        mStore.Save();
        Send(re);
    }

    // The mails whose attachments are taken are gone, as the client takes them off its list.
    private void OnGetAllMailAttach()
    {
        GetAllMailAttach_Re re = new GetAllMailAttach_Re();
        re.retcode = (int)NET_ERROR.ERR_SUCCESS;
        re.roleid = mRole.id;
        foreach (GSMail mail in Mails().FindAll(m => m.attach_tid != 0))
        {
            TakeAttach(mail);
            mRole.mails.Remove(mail);
            re.mail_ids.Add(mail.id);
        }
        mStore.Save();
        Send(re);
    }
}
