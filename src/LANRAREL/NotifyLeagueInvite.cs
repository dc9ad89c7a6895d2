/*
 * Protocol 954 holding a target roleid and uclient_sid along with the inviter's id, name bytes,
 * three one-byte values for level, prof and gender, and a league id and name. The constructor
 * zeroes the numbers and creates empty Octets. Clone copies the value fields and clones both
 * Octets. marshal and unmarshal share one nine-field order.
 */
namespace LANRAREL {
	using System;
	public class NotifyLeagueInvite : Protocol {
	    public long roleid;
	    public uint uclient_sid;
	    public long inviter_id;
	    public LANRAREL.Common.Octets inviter_name;
	    public byte inviter_level;
	    public byte inviter_prof;
	    public byte inviter_gender;
	    public long league_id;
	    public LANRAREL.Common.Octets league_name;
	    public const int PROTOCOL_TYPE = 954;
	    public NotifyLeagueInvite() : base(954) {
				roleid = 0L;
				uclient_sid = 0u;
				inviter_id = 0L;
				inviter_name = new LANRAREL.Common.Octets();
				inviter_level = 0;
				inviter_prof = 0;
				inviter_gender = 0;
				league_id = 0L;
				league_name = new LANRAREL.Common.Octets();
	    }
	    public override Object Clone() {
				NotifyLeagueInvite proto = new NotifyLeagueInvite();
				proto.roleid = this.roleid;
				proto.uclient_sid = this.uclient_sid;
				proto.inviter_id = this.inviter_id;
				proto.inviter_name = (LANRAREL.Common.Octets)this.inviter_name.Clone();
				proto.inviter_level = this.inviter_level;
				proto.inviter_prof = this.inviter_prof;
				proto.inviter_gender = this.inviter_gender;
				proto.league_id = this.league_id;
				proto.league_name = (LANRAREL.Common.Octets)this.league_name.Clone();
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(uclient_sid);
				os.marshal(inviter_id);
				os.marshal(inviter_name);
				os.marshal(inviter_level);
				os.marshal(inviter_prof);
				os.marshal(inviter_gender);
				os.marshal(league_id);
				os.marshal(league_name);
				return os;
	    }
	    /// <summary>
	    /// Unmarshal must mirror marshal field for field. The two Octets are read without ref into
	    /// the existing objects, while the seven value fields use ref. Reordering any read shifts
	    /// every field after it.
	    /// </summary>
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref uclient_sid);
				os.unmarshal(ref inviter_id);
				os.unmarshal(inviter_name);
				os.unmarshal(ref inviter_level);
				os.unmarshal(ref inviter_prof);
				os.unmarshal(ref inviter_gender);
				os.unmarshal(ref league_id);
				os.unmarshal(league_name);
				return os;
	    }
	    /// <summary>
	    /// Sizes above 256 return false.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 256;
	    }
	}
}
