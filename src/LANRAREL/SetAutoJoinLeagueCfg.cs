/*
 * Packs protocol 974: a long role id, uclient_sid, and two single-byte settings. Clone copies all
 * four as values, and the encoding follows declaration order with a size limit of 64.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SetAutoJoinLeagueCfg : Protocol
{
	public const int PROTOCOL_TYPE = 974;
	public long roleid;
	public uint uclient_sid;
	public byte auto_join_switch;     //自动加入开关
	public byte level_min;            //期望最低等级

	public SetAutoJoinLeagueCfg() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
		uclient_sid = 0;
		auto_join_switch = 0;
		level_min = 0;
	}
	public override object Clone()
	{
		SetAutoJoinLeagueCfg ret = new SetAutoJoinLeagueCfg();
		ret.roleid = roleid;
		ret.uclient_sid = uclient_sid;
		ret.auto_join_switch = auto_join_switch;
		ret.level_min = level_min;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(uclient_sid);
		// Both settings are bytes, so the byte overloads are used. Widening either field would
		// change the encoded length and layout.
		os.marshal(auto_join_switch);
		os.marshal(level_min);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		os.unmarshal(ref uclient_sid);
		os.unmarshal(ref auto_join_switch);
		// level_min is read last, matching its position in marshal.
		os.unmarshal(ref level_min);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Sizes up to 64 pass. 65 returns false.
		return size <= 64;
	}
}
}
