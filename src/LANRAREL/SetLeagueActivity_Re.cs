/*
 * Packs protocol 979: retcode, a role id, uclient_sid and the byte activity_type. It has no
 * line_id or map_id, unlike protocol 978.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SetLeagueActivity_Re : Protocol
{
	public const int PROTOCOL_TYPE = 979;
	public int retcode;
	public long roleid;
	public uint uclient_sid;
	public byte activity_type;

	public SetLeagueActivity_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		roleid = 0;
		uclient_sid = 0;
		activity_type = 0;
	}
	public override object Clone()
	{
		SetLeagueActivity_Re ret = new SetLeagueActivity_Re();
		ret.retcode = retcode;
		ret.roleid = roleid;
		ret.uclient_sid = uclient_sid;
		ret.activity_type = activity_type;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// retcode leads, followed by the same first three fields as protocol 978, in that order.
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(uclient_sid);
		os.marshal(activity_type);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref retcode);
		os.unmarshal(ref roleid);
		os.unmarshal(ref uclient_sid);
		// activity_type is a byte and is read last, as marshal wrote it.
		os.unmarshal(ref activity_type);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Same limit of 64 as protocol 978.
		return size <= 64;
	}
}
}
