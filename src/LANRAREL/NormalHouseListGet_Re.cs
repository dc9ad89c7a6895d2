/*
 * Protocol 1532 pairing world_id and uclient_sid with a vector of HouseItem records. The vector
 * starts empty and Clone copies it through its own Clone. marshal and unmarshal place the vector
 * after the two ints.
 */
namespace LANRAREL {
	using System;
	public class NormalHouseListGet_Re : Protocol {
	    public int world_id;
	    public int uclient_sid;
	    public LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.HouseItem> house_item_vector;
	    public const int PROTOCOL_TYPE = 1532;
	    public NormalHouseListGet_Re() : base(1532) {
				world_id = 0;
				uclient_sid = 0;
				house_item_vector = new LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.HouseItem>();
	    }
	    public override Object Clone() {
				NormalHouseListGet_Re proto = new NormalHouseListGet_Re();
				proto.world_id = this.world_id;
				proto.uclient_sid = this.uclient_sid;
				proto.house_item_vector = (LANRAREL.Common.RpcDataVector<LANRAREL.Rpcdata.HouseItem>)this.house_item_vector.Clone();
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(world_id);
				os.marshal(uclient_sid);
				os.marshal(house_item_vector);
				return os;
	    }
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref world_id);
				os.unmarshal(ref uclient_sid);
				// Passed without ref, so the call can only work on the vector object already on
				// this instance and never replaces it; the field must therefore not be null here.
				os.unmarshal(house_item_vector);
				return os;
	    }
	    /// <summary>
	    /// The 409600 ceiling is far above the 1024 allowed for the matching request, leaving room
	    /// for the vector.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 409600;
	    }
	}
}
