/*
 * Carries the result of a blacklist request: a return code, the client session id and a nested
 * blacklist record. It supports copying, fixed-order encoding and decoding, and a size limit twice
 * that of the request.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    // 将玩家加入黑名单  returncode answer
    public class AddToBlackList_Re : Protocol
	{
		public int retcode;
		public UInt32 uclient_sid;
		public LANRAREL.Rpcdata.BlackInfo blackinfo;
		
		public const int PROTOCOL_TYPE = 815;
		
		public AddToBlackList_Re() : base(815)
		{
			retcode = 0;
			uclient_sid = 0;
			// blackinfo is created up front because unmarshal fills this existing object rather
			// than assigning a new one.
			blackinfo = new LANRAREL.Rpcdata.BlackInfo();
		}
		
		public override object Clone()
		{
			AddToBlackList_Re _b = new AddToBlackList_Re();
			_b.retcode = retcode;
			_b.uclient_sid = uclient_sid;
			_b.blackinfo = (LANRAREL.Rpcdata.BlackInfo) blackinfo.Clone();
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(uclient_sid);
			os.marshal(blackinfo);
			return os;
		}
		
		/// <summary>
		/// The read order must match marshal so that blackinfo is decoded from the bytes after the
		/// two value fields.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(blackinfo);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 512 now.
		internal override bool SizePolicy(int size)
		{
			// With this limit a 400-byte message passes here, while the request type's 256 limit
			// would reject it.
			return ((size < 0) || (size <= 512));
		}
	}
}
