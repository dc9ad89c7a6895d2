/*
 * Holds the host's mail headers and full mails, both keyed by the ushort mail id, and counts the
 * headers without the read bit as new. A new list replaces every header, a full mail sets the read
 * bit on its header and stores both, and the two requests go to the current session as protocols.
 */
using System.Collections.Generic;
using LANRAREL.Common;
using LANRAREL.Rpcdata;

/// <summary>
/// The host's mail box: the mail headers by id, the mails read in full, and how many are new.
/// </summary>
public class UEMailMan
{
    // A mail header's attribute bit that marks it read.
    public const byte MAIL_ATTR_READ = 0x01;

    private Dictionary<ushort, MailHeader> mHeaders = new Dictionary<ushort, MailHeader>();
    private Dictionary<ushort, Mail> mMails = new Dictionary<ushort, Mail>();

    public Dictionary<ushort, MailHeader> GetMailHeaders()
    {
        return mHeaders;
    }

    public Mail GetMail(ushort id)
    {
        Mail mail;
        mMails.TryGetValue(id, out mail);
        return mail;
    }

    public void AddMailList(RpcDataVector<MailHeader> list)
    {
        // Clearing first drops headers the new list no longer has, while full mails already kept
        // in mMails stay.
        mHeaders.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            mHeaders[list[i].id] = list[i];
        }
    }

    /// <summary>
    /// A mail read in full counts as read.
    /// </summary>
    public void AddMailDetail(Mail mail)
    {
        // A null mail or header is ignored, since the header's id is the key for both
        // dictionaries.
        if (mail == null || mail.header == null)
            return;
        // The bit is set on the same header object that goes into mHeaders, so GetNewMailNum
        // counts it as read.
        mail.header.attribute |= MAIL_ATTR_READ;
        mMails[mail.header.id] = mail;
        mHeaders[mail.header.id] = mail.header;
    }

    public void DeleteMail(ushort id)
    {
        mHeaders.Remove(id);
        mMails.Remove(id);
    }

    public int GetNewMailNum()
    {
        int num = 0;
        foreach (MailHeader header in mHeaders.Values)
        {
            // E.g. attribute 0x02 lacks the read bit and counts as new, while 0x03 has it and does
            // not.
            if ((header.attribute & MAIL_ATTR_READ) == 0)
                num++;
        }
        return num;
    }

    public void RequestMailList()
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        LANRAREL.GetMailList protocol = new LANRAREL.GetMailList();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        session.SendNetData(protocol);
    }

    public void RequestMailAttach(ushort id)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
            return;
        LANRAREL.GetMailAttach protocol = new LANRAREL.GetMailAttach();
        protocol.roleid = session.CharacterID;
        protocol.uclient_sid = 0;
        protocol.mail_id = id;
        session.SendNetData(protocol);
    }
}
