/*
 * Protocol 702 holds the fields of PlatformRegister (roleid, platform_type, tid, pool_id, team_id,
 * cluster_id, random_register, uclient_sid and member_list), preceded by a retcode and with an
 * extra err_role after team_id. Clone copies every value and clones member_list. marshal and
 * unmarshal share one eleven-step order.
 */
namespace LANRAREL {
	using System;
	public class PlatformRegister_Re : Protocol {
	    public int retcode;
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public long team_id;
	    /// <summary>
	    /// err_role is a long placed between team_id and cluster_id on the stream, so both methods
	    /// must keep it in that slot.
	    /// </summary>
	    public long err_role;
	    public int cluster_id;
	    public sbyte random_register;
	    public uint uclient_sid;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo> member_list;
	    public const int PROTOCOL_TYPE = 702;
	    public PlatformRegister_Re() : base(702) {
				retcode = 0;
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				team_id = 0L;
				err_role = 0L;
				cluster_id = 0;
				random_register = 0;
				uclient_sid = 0u;
				member_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>();
	    }
	    public override Object Clone() {
				PlatformRegister_Re proto = new PlatformRegister_Re();
				proto.retcode = this.retcode;
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.team_id = this.team_id;
				proto.err_role = this.err_role;
				proto.cluster_id = this.cluster_id;
				proto.random_register = this.random_register;
				proto.uclient_sid = this.uclient_sid;
				proto.member_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>)this.member_list.Clone();
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(retcode);
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(team_id);
				os.marshal(err_role);
				os.marshal(cluster_id);
				os.marshal(random_register);
				os.marshal(uclient_sid);
				os.marshal(member_list);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref retcode);
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref team_id);
				// Reading err_role here keeps cluster_id and the later fields aligned; dropping it
				// would shift every later read by one long.
				os.unmarshal(ref err_role);
				os.unmarshal(ref cluster_id);
				os.unmarshal(ref random_register);
				os.unmarshal(ref uclient_sid);
				os.unmarshal(member_list);
				return os;
	    }
	    /// <summary>
	    /// Same 40960 limit as PlatformRegister.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 40960;
	    }
	}
}
