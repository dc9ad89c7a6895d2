/*
 * Protocol 708 with roleid, platform_type, an info_list of RegisterInfo entries and uclient_sid.
 * The list sits between the fixed fields, so uclient_sid is written and read only after the whole
 * list. Clone copies the values and clones the list.
 */
namespace LANRAREL {
	using System;
	public class PlatformRegisterInfo_Re : Protocol {
	    public long roleid;
	    public int platform_type;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RegisterInfo> info_list;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 708;
	    public PlatformRegisterInfo_Re() : base(708) {
				roleid = 0L;
				platform_type = 0;
				info_list = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RegisterInfo>();
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				PlatformRegisterInfo_Re proto = new PlatformRegisterInfo_Re();
				proto.roleid = this.roleid;
				proto.platform_type = this.platform_type;
				proto.info_list = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.RegisterInfo>)this.info_list.Clone();
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(roleid);
				os.marshal(platform_type);
				os.marshal(info_list);
				os.marshal(uclient_sid);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref roleid);
				os.unmarshal(ref platform_type);
				os.unmarshal(info_list);
				// uclient_sid is read last here, after info_list; moving it in only one of the two
				// methods would misread both fields.
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    internal override bool SizePolicy(int size) {
				return size <= 40960;
	    }
	}
}
