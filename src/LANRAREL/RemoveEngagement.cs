/*
 * Packs a role id, an int flag and uclient_sid as protocol 877, written and read in that field
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class RemoveEngagement : Protocol
{
	public const int PROTOCOL_TYPE = 877;
	public long roleid;
	public int flag;
	public uint uclient_sid;

	public RemoveEngagement() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
		flag = 0;
		uclient_sid = 0;
	}
	/// <summary>
	/// Copies the three value fields into a fresh instance, whose constructor has already passed
	/// 877 to the base.
	/// </summary>
	public override object Clone()
	{
		RemoveEngagement ret = new RemoveEngagement();
		ret.roleid = roleid;
		ret.flag = flag;
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(flag);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		os.unmarshal(ref flag);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Returns true only for sizes up to 512 inclusive, so 512 passes and 513 is rejected.
		return size <= 512;
	}
}
}
