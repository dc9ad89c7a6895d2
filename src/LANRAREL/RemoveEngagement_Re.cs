/*
 * Packs a retcode, a role id and uclient_sid as protocol 878, with retcode first on the wire.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class RemoveEngagement_Re : Protocol
{
	public const int PROTOCOL_TYPE = 878;
	public int retcode;//resulttype
	public long roleid;
	public uint uclient_sid;

	public RemoveEngagement_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		roleid = 0;
		uclient_sid = 0;
	}
	public override object Clone()
	{
		RemoveEngagement_Re ret = new RemoveEngagement_Re();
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
	/// <summary>
	/// Reads retcode, roleid, then uclient_sid, matching marshal exactly. Swapping two reads would
	/// give every later field the wrong bytes.
	/// </summary>
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref roleid);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Accepts sizes up to 512, the same limit as protocol 877.
		return size <= 512;
	}
}
}
