/*
 * Packs protocol 882: a long role id, a nested CoupleMember, uclient_sid and an int handle. The
 * nested member is cloned on copy and encoded in second position, so its own encoding sets where
 * the last two fields begin.
 */
using LANRAREL.Common;
using LANRAREL.Rpcdata;

namespace LANRAREL
{
public class SyncCoupleInfoToClient : Protocol
{
	public const int PROTOCOL_TYPE = 882;
	public long roleid;
	public CoupleMember member;
	public uint uclient_sid;
	public int handle;

	public SyncCoupleInfoToClient() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
        // member must be non-null before unmarshal, because it is passed without ref and cannot be
        // replaced.
        member = new CoupleMember();
		uclient_sid = 0;
		handle = 0;
	}
	public override object Clone()
	{
		SyncCoupleInfoToClient ret = new SyncCoupleInfoToClient();
		ret.roleid = roleid;
        // Casting the clone back to CoupleMember gives the copy a separate object from the
        // original's member.
        ret.member = (CoupleMember)member.Clone();
		ret.uclient_sid = uclient_sid;
		ret.handle = handle;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(member);
		os.marshal(uclient_sid);
		os.marshal(handle);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		// The nested member must consume exactly what its marshal produced, or uclient_sid and
		// handle are read from the wrong place.
		os.unmarshal(member);
		os.unmarshal(ref uclient_sid);
		os.unmarshal(ref handle);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// 409600 is 400 × 1024.
		return size <= 409600;
	}
}
}
