/*
 * Carries the reply to a league-invitation answer with a return code, the role, the client session
 * id and the echoed agree byte. It supports copying, fixed-order encoding and decoding, and a size
 * limit.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    public class AgreeJoinLeague_Re : Protocol
	{
		/// <summary>
		/// Unlike the other replies, retcode here is unsigned, which decides which marshal and
		/// unmarshal overloads are chosen for it.
		/// </summary>
		public uint  retcode;
		public Int64 roleid;
		public UInt32 uclient_sid;
		public byte agree;
		
		public const int PROTOCOL_TYPE = 944;
		
		public AgreeJoinLeague_Re() : base(944)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			agree = 0;
		}
		
		public override object Clone()
		{
			AgreeJoinLeague_Re _b = new AgreeJoinLeague_Re();
			_b.retcode = retcode;
			_b.roleid = roleid;
			_b.uclient_sid = uclient_sid;
			_b.agree = agree;
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(agree);
			return os;
		}
		
		/// <summary>
		/// The read order mirrors marshal, starting with retcode, so both methods must change
		/// together.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref agree);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 128 now.
		internal override bool SizePolicy(int size)
		{
			return ((size < 0) || (size <= 128));
		}
	}
}
