/*
 * Protocol 961 with a retcode, a roleid and a uclient_sid, all zero by default. marshal and
 * unmarshal handle them in the same order with retcode first, so a stream written by one is read
 * back by the other.
 */
namespace LANRAREL {
	using System;
	public class ModifyLeagueAnnounce_Re : Protocol {
	    public uint retcode;
	    public long roleid;
	    public uint uclient_sid;
	    public const int PROTOCOL_TYPE = 961;
	    public ModifyLeagueAnnounce_Re() : base(961) {
				retcode = 0u;
				roleid = 0L;
				uclient_sid = 0u;
	    }
	    public override Object Clone() {
				ModifyLeagueAnnounce_Re proto = new ModifyLeagueAnnounce_Re();
				proto.retcode = this.retcode;
				proto.roleid = this.roleid;
				proto.uclient_sid = this.uclient_sid;
				return proto;
	    }
	    public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os) {
				os.marshal(retcode);
				os.marshal(roleid);
				os.marshal(uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Reads must follow the exact order of marshal; swapping two reads would put one field's
	    /// value into another.
	    /// </summary>
	    public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os) {
				os.unmarshal(ref retcode);
				os.unmarshal(ref roleid);
				os.unmarshal(ref uclient_sid);
				return os;
	    }
	    /// <summary>
	    /// Only sizes of 128 or less pass.
	    /// </summary>
	    internal override bool SizePolicy(int size) {
				return size <= 128;
	    }
	}
}
