// Stands in for the game server's mail box: one mail a role has, and what is attached to it.
using LANRAREL.Rpcdata;

public class GSMail
{
    public ushort id { get; set; }
    public long sender { get; set; }
    public string sender_name { get; set; }
    public string title { get; set; }
    public string context { get; set; }
    public int send_time { get; set; }
    public bool read { get; set; }
    // The item attached (0: none) and how many.
    public int attach_tid { get; set; }
    public int attach_count { get; set; }

    public MailHeader Header(long receiver)
    {
        MailHeader header = new MailHeader();
        header.id = id;
        header.sender = sender;
        header.receiver = receiver;
        header.title = UEDataUtil.MarshalString(title);
        header.send_time = send_time;
        header.attribute = (byte)(read ? UEMailMan.MAIL_ATTR_READ : 0);
        header.sender_name = UEDataUtil.MarshalString(sender_name);
        return header;
    }

    public Mail Full(long receiver)
    {
        Mail mail = new Mail();
        mail.header = Header(receiver);
        mail.context = UEDataUtil.MarshalString(context);
        if (attach_tid != 0)
        {
            RoleItem item = new RoleItem();
            item.id = attach_tid;
            item.total_count = attach_count;
            mail.attach_objs.Add(item);
        }
        return mail;
    }
}
