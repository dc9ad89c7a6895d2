/*
 * Packs protocol 978: a long role id, uclient_sid, a byte activity_type, and two uint ids, line_id
 * and map_id. Clone copies each as a value, and the encoding follows declaration order.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SetLeagueActivity : Protocol
{
	public const int PROTOCOL_TYPE = 978;
	public long roleid;
	public uint uclient_sid;
	public byte activity_type;
	/// <summary>
	/// line_id is a uint here, whereas protocol 8 uses an int for its line id. The two fields go
	/// through different overloads.
	/// </summary>
	public uint line_id;
	public uint map_id;

	public SetLeagueActivity() : base(PROTOCOL_TYPE)
	{
		roleid = 0;
		uclient_sid = 0;
		activity_type = 0;
		line_id = 0;
		map_id = 0;
	}
	public override object Clone()
	{
		SetLeagueActivity ret = new SetLeagueActivity();
		ret.roleid = roleid;
		ret.uclient_sid = uclient_sid;
		ret.activity_type = activity_type;
		ret.line_id = line_id;
		ret.map_id = map_id;
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(roleid);
		os.marshal(uclient_sid);
		os.marshal(activity_type);
		os.marshal(line_id);
		os.marshal(map_id);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref roleid);
		os.unmarshal(ref uclient_sid);
		os.unmarshal(ref activity_type);
		os.unmarshal(ref line_id);
		// map_id is read last, matching its place in marshal.
		os.unmarshal(ref map_id);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		// Sizes up to 64 pass.
		return size <= 64;
	}
}
}
