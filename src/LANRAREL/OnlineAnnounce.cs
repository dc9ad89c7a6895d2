/*
 * Protocol 4 carrying an accountid as Octets, a uclient_sid and a cluster_id. Unlike most of these
 * messages it has no roleid. The Octets field comes first in both marshal and unmarshal.
 */
namespace LANRAREL {
	using System;
	public class OnlineAnnounce : Protocol {
	    public LANRAREL.Common.Octets accountid;
	    public uint uclient_sid;
	    public int cluster_id;
	    public const int PROTOCOL_TYPE = 4;
	    public OnlineAnnounce() : base(4) {
				accountid = new LANRAREL.Common.Octets();
				uclient_sid = 0u;
				cluster_id = 0;
	    }
	    public override Object Clone() {
				OnlineAnnounce proto = new OnlineAnnounce();
				proto.accountid = (LANRAREL.Common.Octets)this.accountid.Clone();
				proto.uclient_sid = this.uclient_sid;
				proto.cluster_id = this.cluster_id;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(accountid);
				os.marshal(uclient_sid);
				os.marshal(cluster_id);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				// accountid is read without ref, so the call works on the object the constructor
				// made and cannot swap in a new one.
				os.unmarshal(accountid);
				os.unmarshal(ref uclient_sid);
				os.unmarshal(ref cluster_id);
				return os;
	    }
	    internal override bool SizePolicy(int size) {
				return size <= 256;
	    }
	}
}
