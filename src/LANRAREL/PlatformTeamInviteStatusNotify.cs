/*
 * Protocol 711 with roleid, platform_type, tid, pool_id and wait_team_id, then two
 * PlatformMemberInfo vectors, accept_list and wait_list, and finally gate_sid and uclient_sid.
 * Both vectors start empty and are cloned separately by Clone. marshal and unmarshal give every
 * field the same slot.
 */
namespace LANRAREL {
	using System;
	public class PlatformTeamInviteStatusNotify : Protocol {
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public long wait_team_id;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo> accept_list;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo> wait_list;
	    public uint gate_sid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 711;
	    public PlatformTeamInviteStatusNotify() : base(711) {
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				wait_team_id = 0L;
				accept_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>();
				wait_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>();
				gate_sid = 0u;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformTeamInviteStatusNotify proto = new PlatformTeamInviteStatusNotify();
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.wait_team_id = this.wait_team_id;
				proto.accept_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>)this.accept_list.Clone();
				proto.wait_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>)this.wait_list.Clone();
				proto.gate_sid = this.gate_sid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(wait_team_id);
				os.marshal(accept_list);
				os.marshal(wait_list);
				os.marshal(gate_sid);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref wait_team_id);
				// accept_list comes before wait_list on the stream. Both have the same element
				// type, so exchanging their order in one method would not be caught and would swap
				// the lists.
				os.unmarshal(accept_list);
				os.unmarshal(wait_list);
				// The two uint fields are read only after both lists, so they sit after the lists
				// on the stream and must stay there in marshal too.
				os.unmarshal(ref gate_sid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Shares the 40960 limit with PlatformRegister and PlatformRegister_Re, here covering two
	    /// lists instead of one.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 40960;
	    }
	}
}
