/*
 * Packs three byte strings, accountname, response and mac, as protocol 2. They are written and
 * read in that order, and SizePolicy caps the message at 256.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class Response : Protocol
{
	public const int PROTOCOL_TYPE = 2;

	public Octets accountname;
	public Octets response;
	public Octets mac;

	public Response() : base(PROTOCOL_TYPE)
	{
		accountname = new Octets();
		response = new Octets();
		mac = new Octets();
	}

	public override object Clone()
	{
		Response ret = new Response();
        // Each Octets field is cloned separately, so the copy does not share references with the
        // original.
        ret.accountname = (Octets)accountname.Clone();
        ret.response = (Octets)response.Clone();
        ret.mac = (Octets)mac.Clone();
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
        os.marshal(accountname);
        os.marshal(response);
        os.marshal(mac);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
        // The three Octets go in without ref and are read into the objects made in the
        // constructor, in the same order marshal wrote them.
        os.unmarshal(accountname);
        os.unmarshal(response);
        os.unmarshal(mac);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		return size <= 256;
	}
}
}
