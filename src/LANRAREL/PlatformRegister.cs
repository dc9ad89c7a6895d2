/*
 * Protocol 701 gathers roleid, platform_type, tid, pool_id, team_id, cluster_id, a one-byte signed
 * random_register, uclient_sid and a member_list of PlatformMemberInfo entries. The constructor
 * zeroes the values and makes an empty list. Clone copies the values and clones the list. marshal
 * and unmarshal use the same nine-step order, with the list last.
 */
namespace LANRAREL {
	using System;
	public class PlatformRegister : Protocol {
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public long team_id;
	    public int cluster_id;
	    /// <summary>
	    /// Declared as sbyte, so it is marshalled through the sbyte overload rather than as an int.
	    /// </summary>
	    public sbyte random_register;
	    public uint uclient_sid;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo> member_list;
	    public const int PROTOCOL_TYPE = 701;
	    public PlatformRegister() : base(701) {
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				team_id = 0L;
				cluster_id = 0;
				random_register = 0;
				uclient_sid = 0u;
				member_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>();
	    }
	    public override Object Clone() {
				PlatformRegister proto = new PlatformRegister();
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.team_id = this.team_id;
				proto.cluster_id = this.cluster_id;
				proto.random_register = this.random_register;
				proto.uclient_sid = this.uclient_sid;
				proto.member_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>)this.member_list.Clone();
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(team_id);
				os.marshal(cluster_id);
				os.marshal(random_register);
				os.marshal(uclient_sid);
				os.marshal(member_list);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref team_id);
				os.unmarshal(ref cluster_id);
				os.unmarshal(ref random_register);
				os.unmarshal(ref uclient_sid);
				// member_list is the only field read without ref, so the call works on the list
				// already on this instance rather than assigning a new one.
				os.unmarshal(member_list);
				return os;
	    }
	    /// <summary>
	    /// Allows up to 40960, twenty times the 2048 that PlatformTeamInvite allows for its
	    /// member_list.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 40960;
	    }
	}
}
