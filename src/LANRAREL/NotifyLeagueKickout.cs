/*
 * Protocol 959 with only roleid and uclient_sid. Clone copies both, and marshal and unmarshal
 * process roleid first and uclient_sid second, returning the stream they were given.
 */
namespace LANRAREL {
	using System;
	public class NotifyLeagueKickout : Protocol {
	    public long roleid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 959;
	    public NotifyLeagueKickout() : base(959) {
				roleid = 0L;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				NotifyLeagueKickout proto = new NotifyLeagueKickout();
				proto.roleid = this.roleid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Returns true for every size up to 128, negatives included; no lower bound is checked.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
