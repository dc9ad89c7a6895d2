/*
 * Packs protocol 614: retcode, a role id and uclient_sid, in that order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamInstanceReset_Re : Protocol
{
	public const int PROTOCOL_TYPE = 614;
	public int retcode;
	public long roleid;
	public uint uclient_sid;

	public TeamInstanceReset_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		roleid = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		TeamInstanceReset_Re ret = new TeamInstanceReset_Re();
		ret.retcode = retcode;
		ret.roleid = roleid;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		// Reads the fields in the order marshal wrote them: retcode, roleid, then uclient_sid.
		os.unmarshal(ref retcode);
		os.unmarshal(ref roleid);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Accepts sizes up to 128.
		return size <= 128;
	}
}
}
