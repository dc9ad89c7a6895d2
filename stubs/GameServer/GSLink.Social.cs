// Stands in for the game server's social part: chat relayed between the players in the world.
using System.Collections.Generic;
using LANRAREL;
using LANRAREL.Common;

public partial class GSLink
{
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
}
