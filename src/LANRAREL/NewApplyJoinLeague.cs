/*
 * Protocol 951 carrying just roleid and uclient_sid. Clone copies both values, and marshal and
 * unmarshal write and read them in that order, returning the same stream so calls can be chained.
 */
namespace LANRAREL {
	using System;
	public class NewApplyJoinLeague : Protocol {
	    public long roleid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 951;
	    /// <summary>
	    /// The literal 951 passed to the base must match PROTOCOL_TYPE; the two are separate
	    /// literals and must be changed together.
	    /// </summary>
	    public NewApplyJoinLeague() : base(951) {
				roleid = 0L;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				NewApplyJoinLeague proto = new NewApplyJoinLeague();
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
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
