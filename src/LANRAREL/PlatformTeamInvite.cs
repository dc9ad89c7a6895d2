/*
 * Protocol 709 carrying roleid, platform_type, tid, pool_id, wait_team_id, a timeout value, a
 * member_list of PlatformMemberInfo entries and uclient_sid. The constructor zeroes the values and
 * creates an empty list, and Clone copies the values and clones the list. marshal and unmarshal
 * walk the fields in declaration order, with the list before uclient_sid.
 */
namespace LANRAREL {
	using System;
	public class PlatformTeamInvite : Protocol {
	    public long roleid;
	    public int platform_type;
	    public int tid;
	    public int pool_id;
	    public long wait_team_id;
	    /// <summary>
	    /// timeout is a plain int with no unit given in this code; it is only stored, copied and
	    /// transported.
	    /// </summary>
	    public int timeout;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo> member_list;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 709;
	    public PlatformTeamInvite() : base(709) {
				roleid = 0L;
				platform_type = 0;
				tid = 0;
				pool_id = 0;
				wait_team_id = 0L;
				timeout = 0;
				member_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>();
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformTeamInvite proto = new PlatformTeamInvite();
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.tid = this.tid;
				proto.pool_id = this.pool_id;
				proto.wait_team_id = this.wait_team_id;
				proto.timeout = this.timeout;
				proto.member_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.PlatformMemberInfo>)this.member_list.Clone();
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(tid);
				os.marshal(pool_id);
				os.marshal(wait_team_id);
				os.marshal(timeout);
				os.marshal(member_list);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(ref tid);
				os.unmarshal(ref pool_id);
				os.unmarshal(ref wait_team_id);
				os.unmarshal(ref timeout);
				os.unmarshal(member_list);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Its cap of 2048 is far below the 40960 that PlatformRegister uses for the same kind of
	    /// member_list.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 2048;
	    }
	}
}
