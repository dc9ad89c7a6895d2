/*
 * Packs protocol 86: a long role id, a nested OctetsStreamLE game_config and uclient_sid. It
 * allows the largest payload in its pair, up to 1024000.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SetGameConfig : Protocol
{
	public const int PROTOCOL_TYPE = 86;
	public long roleid;
	public OctetsStreamLE game_config;
	public uint uclient_sid;

	public SetGameConfig() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
		game_config = new OctetsStreamLE();
		uclient_sid = 0;
	}
	public override object Clone()
	{
		SetGameConfig ret = new SetGameConfig();
		ret.roleid = roleid;
        // game_config is cloned and cast back to OctetsStreamLE, so the copy does not share the
        // same stream object.
        ret.game_config = (OctetsStreamLE)game_config.Clone();
		ret.uclient_sid = uclient_sid;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(game_config);
		os.marshal(uclient_sid);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		// game_config is read without ref into the stream created in the constructor, before
		// uclient_sid.
		os.unmarshal(game_config);
		os.unmarshal(ref uclient_sid);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
        // 1024000 is 1000 × 1024, far larger than the 128 used by protocol 87.
        return size <= 1024000;
	}
}
}
