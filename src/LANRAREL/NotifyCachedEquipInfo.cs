/*
 * Protocol 2001 holding roleid, uclient_sid and an equipment vector of RoleItem entries. marshal
 * and unmarshal use the same layout: the long, then the uint, then the vector.
 */
namespace LANRAREL {
	using System;
	public class NotifyCachedEquipInfo : Protocol {
	    public long roleid;
	    public uint uclient_sid;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem> equipment;
	    public const int PROTOCOL_TYPE = 2001;
	    public NotifyCachedEquipInfo() : base(2001) {
				roleid = 0L;
				uclient_sid = 0u;
				equipment = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>();
	    }
	    public override Object Clone() {
				NotifyCachedEquipInfo proto = new NotifyCachedEquipInfo();
				proto.roleid = this.roleid;
				proto.uclient_sid = this.uclient_sid;
				proto.equipment = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RoleItem>)this.equipment.Clone();
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(uclient_sid);
				os.marshal(equipment);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref uclient_sid);
				// Passed without ref, so unmarshal works on the vector the constructor made; if
				// equipment were set to null before reading, this call would receive null.
				os.unmarshal(equipment);
				return os;
	    }
	    internal override bool SizePolicy(int size) {
				return size <= 409600;
	    }
	}
}
