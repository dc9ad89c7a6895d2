/*
 * Packs protocol 601 with two longs, applyer_id then dest_role_id, and carries no uclient_sid.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class TeamApply : Protocol
{
	public const int PROTOCOL_TYPE = 601;
	public long applyer_id;
	public long dest_role_id;

	public TeamApply() : base(PROTOCOL_TYPE)
	{
		applyer_id = 0;
		dest_role_id = 0;
	}
	public override object Clone()
	{
		TeamApply ret = new TeamApply();
		ret.applyer_id = applyer_id;
		ret.dest_role_id = dest_role_id;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// Both ids are longs, so only this order tells them apart on the wire.
		os.marshal(applyer_id);
		os.marshal(dest_role_id);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref applyer_id);
		os.unmarshal(ref dest_role_id);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Accepts sizes up to 128.
		return size <= 128;
	}
}
}
