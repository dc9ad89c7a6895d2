/*
 * Packs protocol 602: a retcode, the same two ids as protocol 601 in the same order, and
 * uclient_sid.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamApply_Re : Protocol
{
	public const int PROTOCOL_TYPE = 602;
	public int retcode;
	public long applyer_id;
	public long dest_role_id;
	public uint uclient_sid;

	public TeamApply_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		applyer_id = 0;
		dest_role_id = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		TeamApply_Re ret = new TeamApply_Re();
		ret.retcode = retcode;
		ret.applyer_id = applyer_id;
		ret.dest_role_id = dest_role_id;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// retcode comes first, ahead of the ids shared with protocol 601.
		os.marshal(retcode);
		os.marshal(applyer_id);
		os.marshal(dest_role_id);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref applyer_id);
		os.unmarshal(ref dest_role_id);
		// uclient_sid is read last, matching its place in marshal.
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Sizes up to 128 pass.
		return size <= 128;
	}
}
}
