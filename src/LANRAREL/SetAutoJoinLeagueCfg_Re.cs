/*
 * Packs protocol 975, which has the same four fields as protocol 974 preceded by an int retcode.
 * The order on the wire is retcode, roleid, uclient_sid, auto_join_switch, then level_min.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SetAutoJoinLeagueCfg_Re : Protocol
{
	public const int PROTOCOL_TYPE = 975;
	public int retcode;
	public long roleid;
	public uint uclient_sid;
	public byte auto_join_switch;     //自动加入开关
	public byte level_min;            //期望最低等级

	public SetAutoJoinLeagueCfg_Re() : base(PROTOCOL_TYPE)
	{
		retcode = 0;
		roleid = 0;
		uclient_sid = 0;
		auto_join_switch = 0;
		level_min = 0;
	}
	public override object Clone()
	{
		SetAutoJoinLeagueCfg_Re ret = new SetAutoJoinLeagueCfg_Re();
		ret.retcode = retcode;
		ret.roleid = roleid;
		ret.uclient_sid = uclient_sid;
		ret.auto_join_switch = auto_join_switch;
		ret.level_min = level_min;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		// retcode is written first, before the fields it shares with the request layout, and
		// unmarshal reads it first too.
		os.marshal(retcode);
		os.marshal(roleid);
		os.marshal(uclient_sid);
		os.marshal(auto_join_switch);
		os.marshal(level_min);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		// Reading must mirror marshal exactly. A missing or reordered read would shift the two
		// byte fields.
		os.unmarshal(ref retcode);
		os.unmarshal(ref roleid);
		os.unmarshal(ref uclient_sid);
		os.unmarshal(ref auto_join_switch);
		os.unmarshal(ref level_min);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Shares the limit of 64 with protocol 974.
		return size <= 64;
	}
}
}
