/*
 * Carries a roleid, a uclient_sid and an Octets payload in league_announce as protocol 960. The
 * constructor gives zero or empty defaults, and Clone copies each field. marshal and unmarshal
 * write and read the three fields in one fixed order, each returning the stream it was given.
 */
namespace LANRAREL {
	using System;
	public class ModifyLeagueAnnounce : Protocol {
	    public long roleid;
	    public uint uclient_sid;
	    public LANRAREL.Common.Octets league_announce;
	    public const int PROTOCOL_TYPE = 960;
	    public ModifyLeagueAnnounce() : base(960) {
				roleid = 0L;
				uclient_sid = 0u;
				league_announce = new LANRAREL.Common.Octets();
	    }
	    public override Object Clone() {
				ModifyLeagueAnnounce proto = new ModifyLeagueAnnounce();
				proto.roleid = this.roleid;
				proto.uclient_sid = this.uclient_sid;
				// The Octets field goes through its own Clone and a cast rather than a plain
				// assignment.
				proto.league_announce = (LANRAREL.Common.Octets)this.league_announce.Clone();
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(uclient_sid);
				os.marshal(league_announce);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref uclient_sid);
				os.unmarshal(league_announce);
				return os;
	    }
	    /// <summary>
	    /// Accepts any size up to and including 2048; 2049 or more returns false.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 2048;
	    }
	}
}
