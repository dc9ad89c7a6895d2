/*
 * Packs protocol 87: an int result, a long role id and uclient_sid, written and read in that
 * order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SetGameConfig_Re : Protocol
{
	public const int PROTOCOL_TYPE = 87;
	public int result;
	public long roleid;
	public uint uclient_sid;

	public SetGameConfig_Re() : base(PROTOCOL_TYPE)
	{
		result = 0;
		roleid = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		SetGameConfig_Re ret = new SetGameConfig_Re();
		ret.result = result;
		ret.roleid = roleid;
		ret.uclient_sid = uclient_sid;
		// All three fields are value types, so assigning them is a full copy.
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(result);
		os.marshal(roleid);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref result);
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
