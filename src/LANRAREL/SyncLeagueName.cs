/*
 * Packs protocol 973: a long leagueid and a byte-string league_name, in that order, up to size
 * 256.
 */
using LANRAREL.Common;

namespace LANRAREL
{
public class SyncLeagueName : Protocol
{
	public const int PROTOCOL_TYPE = 973;
	public long leagueid;                    //联赛的帮派ID
	public Octets league_name;               //联赛的帮派名

	public SyncLeagueName() : base(PROTOCOL_TYPE)
	{
		leagueid = 0;
		league_name = new Octets();
	}
	public override object Clone()
	{
		SyncLeagueName ret = new SyncLeagueName();
		ret.leagueid = leagueid;
        // league_name is cloned rather than shared.
        ret.league_name = (Octets)league_name.Clone();
		return ret;
	}
	public override OctetsStream marshal(OctetsStream os)
	{
		os.marshal(leagueid);
		os.marshal(league_name);
		return os;
	}
	public override OctetsStream unmarshal(OctetsStream os)
	{
		os.unmarshal(ref leagueid);
		// league_name is filled in place without ref, after leagueid, mirroring marshal.
		os.unmarshal(league_name);
		return os;
	}
	internal override bool SizePolicy(int size)
	{
		return size <= 256;
	}
}
}
