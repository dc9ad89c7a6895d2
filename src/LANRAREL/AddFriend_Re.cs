/*
 * Carries the result of an add-friend request: a return code, the requesting role, the client
 * session id and a nested friend record. It supports copying, a fixed-order encoding and decoding,
 * and a size check.
 */
using System;
using LANRAREL.Common;

namespace LANRAREL
{
    public class AddFriend_Re : Protocol
	{
		public int retcode;
		public Int64 src_roleid;
		public UInt32 uclient_sid;
		public LANRAREL.Rpcdata.FriendInfo friendinfo;
		
		public const int PROTOCOL_TYPE = 802;
		
		public AddFriend_Re() : base(802)
		{
			retcode = 0;
			src_roleid = 0;
			uclient_sid = 0;
			// friendinfo is created here so unmarshal has an object to fill, because that call
			// takes the object itself rather than a ref.
			friendinfo = new LANRAREL.Rpcdata.FriendInfo();
		}
		
		public override object Clone()
		{
			AddFriend_Re _b = new AddFriend_Re();
			_b.retcode = retcode;
			_b.src_roleid = src_roleid;
			_b.uclient_sid = uclient_sid;
			_b.friendinfo = (LANRAREL.Rpcdata.FriendInfo) friendinfo.Clone();
			return _b;
		}
		
		public override LANRAREL.Common.OctetsStream marshal(LANRAREL.Common.OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(src_roleid);
			os.marshal(uclient_sid);
			os.marshal(friendinfo);
			return os;
		}
		
		/// <summary>
		/// The order must mirror marshal: retcode first and the nested friendinfo last.
		/// </summary>
		public override LANRAREL.Common.OctetsStream unmarshal(LANRAREL.Common.OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(friendinfo);
			return os;
		}
		
		//with policy explicit declare, the size is limited to <= 256 now.
		internal override bool SizePolicy(int size)
		{
			// Any size of 256 or less passes, so 200 is accepted and 300 is rejected.
			return ((size < 0) || (size <= 256));
		}
	}
}
