/*
 * Carries a forbid notice for an account: the account id bytes, the client session id, a nested
 * forbid record and a disconnect flag. It supports copying, fixed-order encoding and decoding, and
 * a size limit.
 */
using LANRAREL.Common;

namespace LANRAREL
{
    public class AnnounceForbidInfo : Protocol
	{
		public Octets account_id;
		public uint uclient_sid;
		public LANRAREL.Rpcdata.RoleForbid forbid;
		public sbyte disconnect;
		
		public const int PROTOCOL_TYPE = 152;
		
		public AnnounceForbidInfo() : base(152)
		{
			// account_id and forbid are created here because unmarshal fills these objects in
			// place rather than assigning them through a ref.
			account_id = new Octets();
			uclient_sid = 0;
			forbid = new LANRAREL.Rpcdata.RoleForbid();
			disconnect = 0;
		}
		
		public override object Clone()
		{
			AnnounceForbidInfo _b = new AnnounceForbidInfo();
			// The two reference fields are cloned and cast back, while the value fields are plain
			// assignments.
			_b.account_id = (Octets) account_id.Clone();
			_b.uclient_sid = uclient_sid;
			_b.forbid = (LANRAREL.Rpcdata.RoleForbid) forbid.Clone();
			_b.disconnect = disconnect;
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(account_id);
			os.marshal(uclient_sid);
			os.marshal(forbid);
			os.marshal(disconnect);
			return os;
		}
		
		/// <summary>
		/// The order matches marshal, so the account id comes first and the disconnect byte last.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(account_id);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(forbid);
			os.unmarshal(ref disconnect);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 256 now.
		internal override bool SizePolicy(int size)
		{
			return ((size < 0) || (size <= 256));
		}
	}
}
