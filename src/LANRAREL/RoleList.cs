/*
 * Packs a byte-string accountid, uclient_sid and an int handle as protocol 6, with accountid
 * written first.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class RoleList : Protocol
{
	public const int PROTOCOL_TYPE = 6;
	public Octets accountid;
	public uint uclient_sid;
	public int handle;

	public RoleList() : base(PROTOCOL_TYPE)
	{
		accountid = new Octets();
		uclient_sid = 0;
		handle = 0;
	}
	public override object Clone()
	{
		RoleList ret = new RoleList();
        // accountid is a reference type, so it is cloned rather than assigned.
        ret.accountid = (Octets)accountid.Clone();
		ret.uclient_sid = uclient_sid;
		ret.handle = handle;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
        os.marshal(accountid);
		os.marshal(uclient_sid);
		os.marshal(handle);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
        // accountid is read into the existing object, so it must still be the non-null instance
        // set in the constructor.
        os.unmarshal(accountid);
		os.unmarshal(ref uclient_sid);
		os.unmarshal(ref handle);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		return size <= 256;
	}
}
}
